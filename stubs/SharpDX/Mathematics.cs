// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the math types (vectors, colors, rectangles, sizes, 3x2 matrix).
using System;

namespace SharpDX
{
    public struct Vector2 : IEquatable<Vector2>
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        public bool Equals(Vector2 other)
        {
            return X == other.X && Y == other.Y;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2 && Equals((Vector2)obj);
        }

        public override int GetHashCode()
        {
            return (X.GetHashCode() * 397) ^ Y.GetHashCode();
        }
    }

    /// <summary>
    /// Only the components are stored: unlike the SharpDX type, no arithmetic operators, equality
    /// members or IEquatable are defined, so == does not compile and Equals uses the default
    /// ValueType comparison.
    /// </summary>
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// Like Vector3 here, this has none of the operators or equality members of the SharpDX type.
    /// </summary>
    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }

    public struct Size2 : IEquatable<Size2>
    {
        public int Width;
        public int Height;

        public Size2(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(Size2 other)
        {
            return Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is Size2 && Equals((Size2)obj);
        }

        public override int GetHashCode()
        {
            return (Width * 397) ^ Height;
        }
    }

    public struct Size2F : IEquatable<Size2F>
    {
        public float Width;
        public float Height;

        public Size2F(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(Size2F other)
        {
            return Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is Size2F && Equals((Size2F)obj);
        }

        public override int GetHashCode()
        {
            return (Width.GetHashCode() * 397) ^ Height.GetHashCode();
        }
    }

    /// <summary>Integer rectangle given by its left, top, width and height.</summary>
    public struct Rectangle : IEquatable<Rectangle>
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public static readonly Rectangle Empty = new Rectangle();

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left { get { return X; } }
        public int Top { get { return Y; } }
        public int Right { get { return X + Width; } }
        public int Bottom { get { return Y + Height; } }

        public bool IsEmpty
        {
            get { return Equals(Empty); }
        }

        /// <summary>True when the rectangles overlap by more than an edge.</summary>
        public bool Intersects(Rectangle value)
        {
            return value.X < Right && X < value.Right && value.Y < Bottom && Y < value.Bottom;
        }

        /// <summary>The overlap of the rectangles, or Empty when they do not overlap.</summary>
        public static Rectangle Intersect(Rectangle value1, Rectangle value2)
        {
            if (!value1.Intersects(value2))
                return Empty;
            int left = Math.Max(value1.Left, value2.Left);
            int top = Math.Max(value1.Top, value2.Top);
            int right = Math.Min(value1.Right, value2.Right);
            int bottom = Math.Min(value1.Bottom, value2.Bottom);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>The smallest rectangle that contains both.</summary>
        public static Rectangle Union(Rectangle value1, Rectangle value2)
        {
            int left = Math.Min(value1.Left, value2.Left);
            int top = Math.Min(value1.Top, value2.Top);
            int right = Math.Max(value1.Right, value2.Right);
            int bottom = Math.Max(value1.Bottom, value2.Bottom);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        public bool Equals(Rectangle other)
        {
            return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is Rectangle && Equals((Rectangle)obj);
        }

        public override int GetHashCode()
        {
            return ((X * 397 ^ Y) * 397 ^ Width) * 397 ^ Height;
        }
    }

    /// <summary>Float rectangle given by its left, top, width and height.</summary>
    public struct RectangleF : IEquatable<RectangleF>
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;

        /// <summary>A rectangle that covers the whole float range.</summary>
        public static readonly RectangleF Infinite = new RectangleF(float.NegativeInfinity, float.NegativeInfinity,
            float.PositiveInfinity, float.PositiveInfinity);

        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float Left { get { return X; } }
        public float Top { get { return Y; } }
        public float Right { get { return X + Width; } }
        public float Bottom { get { return Y + Height; } }

        public Vector2 Location
        {
            get { return new Vector2(X, Y); }
        }

        /// <summary>True when the point lies inside or on the edge.</summary>
        public bool Contains(Vector2 point)
        {
            return point.X >= X && point.X <= Right && point.Y >= Y && point.Y <= Bottom;
        }

        /// <summary>Grows the rectangle by the given amounts on each side (shrinks it for negative amounts).</summary>
        public void Inflate(float horizontalAmount, float verticalAmount)
        {
            X -= horizontalAmount;
            Y -= verticalAmount;
            Width += horizontalAmount * 2;
            Height += verticalAmount * 2;
        }

        public static RectangleF Union(RectangleF value1, RectangleF value2)
        {
            float left = Math.Min(value1.Left, value2.Left);
            float top = Math.Min(value1.Top, value2.Top);
            float right = Math.Max(value1.Right, value2.Right);
            float bottom = Math.Max(value1.Bottom, value2.Bottom);
            return new RectangleF(left, top, right - left, bottom - top);
        }

        public bool Equals(RectangleF other)
        {
            return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is RectangleF && Equals((RectangleF)obj);
        }

        public override int GetHashCode()
        {
            return ((X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Width.GetHashCode()) * 397 ^ Height.GetHashCode();
        }
    }

    /// <summary>
    /// Row-vector 3x2 affine matrix as Direct2D uses it: a point (x, y) maps to
    /// (x*M11 + y*M21 + M31, x*M12 + y*M22 + M32).
    /// </summary>
    public struct Matrix3x2 : IEquatable<Matrix3x2>
    {
        public float M11;
        public float M12;
        public float M21;
        public float M22;
        public float M31;
        public float M32;

        public static readonly Matrix3x2 Identity = new Matrix3x2(1, 0, 0, 1, 0, 0);

        public Matrix3x2(float m11, float m12, float m21, float m22, float m31, float m32)
        {
            M11 = m11;
            M12 = m12;
            M21 = m21;
            M22 = m22;
            M31 = m31;
            M32 = m32;
        }

        public Vector2 TranslationVector
        {
            get { return new Vector2(M31, M32); }
            set
            {
                M31 = value.X;
                M32 = value.Y;
            }
        }

        /// <summary>
        /// Matrices are composed only through this static method in the stub; SharpDX also defines
        /// the * operator for the same product.
        /// </summary>
        public static Matrix3x2 Multiply(Matrix3x2 left, Matrix3x2 right)
        {
            return new Matrix3x2(
                left.M11 * right.M11 + left.M12 * right.M21,
                left.M11 * right.M12 + left.M12 * right.M22,
                left.M21 * right.M11 + left.M22 * right.M21,
                left.M21 * right.M12 + left.M22 * right.M22,
                left.M31 * right.M11 + left.M32 * right.M21 + right.M31,
                left.M31 * right.M12 + left.M32 * right.M22 + right.M32);
        }

        /// <summary>Rotation by the angle in radians about the origin; positive angles turn +X toward +Y.</summary>
        public static Matrix3x2 Rotation(float angle)
        {
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            return new Matrix3x2(cos, sin, -sin, cos, 0, 0);
        }

        /// <summary>Rotation by the angle in radians about the given center.</summary>
        public static Matrix3x2 Rotation(float angle, Vector2 center)
        {
            return Multiply(Multiply(Translation(new Vector2(-center.X, -center.Y)), Rotation(angle)), Translation(center));
        }

        public static Matrix3x2 Translation(Vector2 value)
        {
            return new Matrix3x2(1, 0, 0, 1, value.X, value.Y);
        }

        public static Vector2 TransformPoint(Matrix3x2 matrix, Vector2 point)
        {
            return new Vector2(
                point.X * matrix.M11 + point.Y * matrix.M21 + matrix.M31,
                point.X * matrix.M12 + point.Y * matrix.M22 + matrix.M32);
        }

        public bool Equals(Matrix3x2 other)
        {
            return M11 == other.M11 && M12 == other.M12 && M21 == other.M21 && M22 == other.M22 &&
                   M31 == other.M31 && M32 == other.M32;
        }

        public override bool Equals(object obj)
        {
            return obj is Matrix3x2 && Equals((Matrix3x2)obj);
        }

        public override int GetHashCode()
        {
            int hash = M11.GetHashCode();
            hash = hash * 397 ^ M12.GetHashCode();
            hash = hash * 397 ^ M21.GetHashCode();
            hash = hash * 397 ^ M22.GetHashCode();
            hash = hash * 397 ^ M31.GetHashCode();
            return hash * 397 ^ M32.GetHashCode();
        }
    }
}
