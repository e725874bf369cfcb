// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the color types (Color, Color3, Color4, ColorBGRA).
using System;

namespace SharpDX
{
    /// <summary>32-bit color with byte channels; its packed RGBA form has red in the lowest byte.</summary>
    public struct Color : IEquatable<Color>
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public static readonly Color Black = new Color(0, 0, 0, 255);
        public static readonly Color White = new Color(255, 255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0, 255);
        public static readonly Color Green = new Color(0, 128, 0, 255);
        public static readonly Color Blue = new Color(0, 0, 255, 255);
        public static readonly Color Yellow = new Color(255, 255, 0, 255);

        public Color(byte red, byte green, byte blue, byte alpha)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public Color(float red, float green, float blue)
            : this(ToByte(red), ToByte(green), ToByte(blue), 255)
        {
        }

        /// <summary>Unpacks red from bits 0-7, green from 8-15, blue from 16-23 and alpha from 24-31.</summary>
        public Color(int rgba)
        {
            R = (byte)(rgba & 0xFF);
            G = (byte)((rgba >> 8) & 0xFF);
            B = (byte)((rgba >> 16) & 0xFF);
            A = (byte)((rgba >> 24) & 0xFF);
        }

        public Color(Vector4 value)
            : this(ToByte(value.X), ToByte(value.Y), ToByte(value.Z), ToByte(value.W))
        {
        }

        public Color(Vector3 value, float alpha)
            : this(ToByte(value.X), ToByte(value.Y), ToByte(value.Z), ToByte(alpha))
        {
        }

        /// <summary>
        /// This stub rounds, so 0.5 gives 128. SharpDX truncates the product, so 0.5 gives 127.
        /// </summary>
        internal static byte ToByte(float component)
        {
            var value = (int)Math.Round(component * 255.0f);
            return (byte)(value < 0 ? 0 : value > 255 ? 255 : value);
        }

        public int ToRgba()
        {
            return R | (G << 8) | (B << 16) | (A << 24);
        }

        public static bool operator ==(Color left, Color right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Color left, Color right)
        {
            return !left.Equals(right);
        }

        public Vector4 ToVector4()
        {
            return new Vector4(R / 255.0f, G / 255.0f, B / 255.0f, A / 255.0f);
        }

        public Color3 ToColor3()
        {
            return new Color3(R / 255.0f, G / 255.0f, B / 255.0f);
        }

        public float GetBrightness()
        {
            float r = R / 255.0f, g = G / 255.0f, b = B / 255.0f;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            return (max + min) / 2;
        }

        public float GetHue()
        {
            if (R == G && G == B)
                return 0;

            float r = R / 255.0f, g = G / 255.0f, b = B / 255.0f;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            float delta = max - min;
            float hue;

            if (r == max)
                hue = (g - b) / delta;
            else if (g == max)
                hue = 2 + (b - r) / delta;
            else
                hue = 4 + (r - g) / delta;

            hue *= 60;
            if (hue < 0)
                hue += 360;
            return hue;
        }

        public float GetSaturation()
        {
            float r = R / 255.0f, g = G / 255.0f, b = B / 255.0f;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            if (max == min)
                return 0;
            float l = (max + min) / 2;
            return l <= 0.5f ? (max - min) / (max + min) : (max - min) / (2 - max - min);
        }

        public static implicit operator Color4(Color value)
        {
            return new Color4(value.R / 255.0f, value.G / 255.0f, value.B / 255.0f, value.A / 255.0f);
        }

        public bool Equals(Color other)
        {
            return R == other.R && G == other.G && B == other.B && A == other.A;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && Equals((Color)obj);
        }

        public override int GetHashCode()
        {
            return ToRgba();
        }

        public override string ToString()
        {
            return string.Format("A:{0} R:{1} G:{2} B:{3}", A, R, G, B);
        }
    }

    public struct Color3
    {
        public float Red;
        public float Green;
        public float Blue;

        public Color3(float red, float green, float blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public static explicit operator Vector3(Color3 value)
        {
            return new Vector3(value.Red, value.Green, value.Blue);
        }
    }

    /// <summary>Color with float channels in the 0..1 range.</summary>
    public struct Color4 : IEquatable<Color4>
    {
        public float Red;
        public float Green;
        public float Blue;
        public float Alpha;

        public static readonly Color4 Black = new Color4(0, 0, 0, 1);
        public static readonly Color4 White = new Color4(1, 1, 1, 1);

        public Color4(float red, float green, float blue, float alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public Color4(Vector4 value)
            : this(value.X, value.Y, value.Z, value.W)
        {
        }

        public Color4(Color3 value, float alpha)
            : this(value.Red, value.Green, value.Blue, alpha)
        {
        }

        /// <summary>Unpacks red from bits 0-7, green from 8-15, blue from 16-23 and alpha from 24-31.</summary>
        public Color4(uint rgba)
            : this((rgba & 0xFF) / 255.0f, ((rgba >> 8) & 0xFF) / 255.0f, ((rgba >> 16) & 0xFF) / 255.0f,
                ((rgba >> 24) & 0xFF) / 255.0f)
        {
        }

        public Color4(int rgba)
            : this(unchecked((uint)rgba))
        {
        }

        public bool Equals(Color4 other)
        {
            return Red == other.Red && Green == other.Green && Blue == other.Blue && Alpha == other.Alpha;
        }

        public override bool Equals(object obj)
        {
            return obj is Color4 && Equals((Color4)obj);
        }

        public override int GetHashCode()
        {
            return ((Red.GetHashCode() * 397 ^ Green.GetHashCode()) * 397 ^ Blue.GetHashCode()) * 397 ^ Alpha.GetHashCode();
        }
    }

    /// <summary>32-bit color stored in blue, green, red, alpha byte order.</summary>
    public struct ColorBGRA
    {
        public byte B;
        public byte G;
        public byte R;
        public byte A;

        public ColorBGRA(byte red, byte green, byte blue, byte alpha)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        /// <summary>Reads red from bits 0-7, green from 8-15, blue from 16-23 and alpha from 24-31.</summary>
        public static ColorBGRA FromRgba(uint color)
        {
            return new ColorBGRA((byte)(color & 0xFF), (byte)((color >> 8) & 0xFF), (byte)((color >> 16) & 0xFF),
                (byte)((color >> 24) & 0xFF));
        }

        public Color3 ToColor3()
        {
            return new Color3(R / 255.0f, G / 255.0f, B / 255.0f);
        }

        public Vector4 ToVector4()
        {
            return new Vector4(R / 255.0f, G / 255.0f, B / 255.0f, A / 255.0f);
        }
    }
}
