// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the Direct2D enumerations, descriptions and result codes.
using System;

namespace SharpDX.Direct2D1
{
    public enum AntialiasMode
    {
        PerPrimitive = 0,
        Aliased = 1
    }

    public enum BitmapInterpolationMode
    {
        NearestNeighbor = 0,
        Linear = 1
    }

    public enum FactoryType
    {
        SingleThreaded = 0,
        MultiThreaded = 1
    }

    public enum DebugLevel
    {
        None = 0,
        Error = 1,
        Warning = 2,
        Information = 3
    }

    [Flags]
    public enum PresentOptions
    {
        None = 0,
        RetainContents = 1,
        Immediately = 2
    }

    public enum AlphaMode
    {
        Unknown = 0,
        Premultiplied = 1,
        Straight = 2,
        Ignore = 3
    }

    public enum FigureBegin
    {
        Filled = 0,
        Hollow = 1
    }

    public enum FigureEnd
    {
        Open = 0,
        Closed = 1
    }

    public enum ArcSize
    {
        Small = 0,
        Large = 1
    }

    public enum SweepDirection
    {
        CounterClockwise = 0,
        Clockwise = 1
    }

    public enum DashStyle
    {
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4,
        Custom = 5
    }

    public struct PixelFormat
    {
        public PixelFormat(SharpDX.DXGI.Format format, AlphaMode alphaMode)
        {
            Format = format;
            AlphaMode = alphaMode;
        }

        public SharpDX.DXGI.Format Format;

        public AlphaMode AlphaMode;
    }

    /// <summary>
    /// Only the pixel format is kept, while Direct2D's render target properties also carry the
    /// type, DPI, usage and minimum feature level.
    /// </summary>
    public struct RenderTargetProperties
    {
        public RenderTargetProperties(PixelFormat pixelFormat)
            : this()
        {
            PixelFormat = pixelFormat;
        }

        public PixelFormat PixelFormat;
    }

    public struct HwndRenderTargetProperties
    {
        public IntPtr Hwnd;

        public Size2 PixelSize;

        public PresentOptions PresentOptions;
    }

    /// <summary>
    /// There is no DpiX or DpiY here, unlike SharpDX's BitmapProperties.
    /// </summary>
    public class BitmapProperties
    {
        public PixelFormat PixelFormat;
    }

    public struct BrushProperties
    {
        public float Opacity;
    }

    /// <summary>
    /// Only the dash style is kept, while Direct2D's stroke properties also carry caps, line join,
    /// miter limit and dash offset.
    /// </summary>
    public struct StrokeStyleProperties
    {
        public DashStyle DashStyle;
    }

    public struct Ellipse
    {
        public Ellipse(Vector2 center, float radiusX, float radiusY)
        {
            Point = center;
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public Vector2 Point;

        public float RadiusX;

        public float RadiusY;
    }

    public struct ArcSegment
    {
        /// <summary>End point of the arc.</summary>
        public Vector2 Point;

        /// <summary>X and Y radii of the arc.</summary>
        public Size2F Size;

        /// <summary>Rotation of the ellipse's X axis, in degrees.</summary>
        public float RotationAngle;

        public SweepDirection SweepDirection;

        public ArcSize ArcSize;
    }

    public static class ResultCode
    {
        /// <summary>The render target lost its device and has to be created again.</summary>
        public static readonly ResultDescriptor RecreateTarget =
            new ResultDescriptor(unchecked((int)0x8899000C), "D2DERR_RECREATE_TARGET",
                "There has been a presentation error that may be recoverable. The caller needs to recreate, rerender the entire frame, and reattempt present.");

        /// <summary>A drawing call came outside BeginDraw/EndDraw.</summary>
        public static readonly ResultDescriptor WrongState =
            new ResultDescriptor(unchecked((int)0x88990001), "D2DERR_WRONG_STATE",
                "The object was not in the correct state to process the method.");
    }
}
