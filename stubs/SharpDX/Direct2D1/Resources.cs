// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the Direct2D factory and resources (brushes, stroke styles, path geometry, bitmaps, state blocks).
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SharpDX.Direct2D1
{
    public class Factory : ComObject
    {
        internal class Native
        {
            public FactoryType FactoryType;
        }

        public Factory(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        /// <summary>
        /// debugLevel is ignored here and the factory type is only stored, while Direct2D uses the
        /// debug level for debug-layer messages.
        /// </summary>
        public Factory(FactoryType factoryType, DebugLevel debugLevel)
            : base(new Native { FactoryType = factoryType })
        {
        }
    }

    public class Resource : ComObject
    {
        public Resource(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal Resource(object native)
            : base(native)
        {
        }
    }

    public class Brush : Resource
    {
        internal class Native
        {
            public Color4 Color;
            public float Opacity;

            /// <summary>The GDI+ color: the brush color with its alpha scaled by the brush opacity.</summary>
            public System.Drawing.Color ToGdiColor()
            {
                return System.Drawing.Color.FromArgb(
                    SharpDX.Color.ToByte(Color.Alpha * Opacity),
                    SharpDX.Color.ToByte(Color.Red),
                    SharpDX.Color.ToByte(Color.Green),
                    SharpDX.Color.ToByte(Color.Blue));
            }
        }

        public Brush(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal Brush(Native native)
            : base(native)
        {
        }
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public SolidColorBrush(RenderTarget renderTarget, Color4 color)
            : this(renderTarget, color, new BrushProperties { Opacity = 1 })
        {
        }

        /// <summary>
        /// The render target is ignored, so this brush belongs to no target and can be drawn with
        /// any, unlike a Direct2D device resource.
        /// </summary>
        public SolidColorBrush(RenderTarget renderTarget, Color4 color, BrushProperties? brushProperties)
            : base(new Native { Color = color, Opacity = brushProperties.HasValue ? brushProperties.Value.Opacity : 1 })
        {
        }
    }

    public class StrokeStyle : Resource
    {
        internal class Native
        {
            public StrokeStyleProperties Properties;
        }

        public StrokeStyle(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public StrokeStyle(Factory factory, StrokeStyleProperties properties)
            : base(new Native { Properties = properties })
        {
        }

        internal DashStyle DashStyle
        {
            get { return NativeAs<Native>().Properties.DashStyle; }
        }
    }

    public class Geometry : Resource
    {
        /// <summary>One figure of a path: its outline as points, whether it is closed and filled.</summary>
        internal class Figure
        {
            public readonly List<Vector2> Points = new List<Vector2>();
            public bool Closed;
            public bool Filled;
        }

        internal class Native
        {
            public readonly List<Figure> Figures = new List<Figure>();
            public bool IsClosed;

            /// <summary>The figures as a GDI+ path; with filledOnly, hollow figures are left out.</summary>
            public GraphicsPath ToGraphicsPath(bool filledOnly)
            {
                var path = new GraphicsPath(FillMode.Alternate);
                foreach (var figure in Figures)
                {
                    if (figure.Points.Count < 2 || (filledOnly && !figure.Filled))
                        continue;
                    var points = new System.Drawing.PointF[figure.Points.Count];
                    for (int i = 0; i < points.Length; i++)
                        points[i] = new System.Drawing.PointF(figure.Points[i].X, figure.Points[i].Y);
                    path.StartFigure();
                    path.AddLines(points);
                    if (figure.Closed)
                        path.CloseFigure();
                }
                return path;
            }
        }

        public Geometry(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal Geometry(Native native)
            : base(native)
        {
        }
    }

    public class PathGeometry : Geometry
    {
        public PathGeometry(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public PathGeometry(Factory factory)
            : base(new Native())
        {
        }

        /// <summary>Opens the sink that writes the figures; a path can be opened once.</summary>
        public GeometrySink Open()
        {
            var native = NativeAs<Native>();
            if (native.IsClosed || native.Figures.Count > 0)
                throw new SharpDXException(ResultCode.WrongState);
            return new GeometrySink(native);
        }
    }

    public class GeometrySink : ComObject
    {
        internal class Native
        {
            public Geometry.Native Path;
            public Geometry.Figure Current;
        }

        /// <summary>Segments per full turn when an arc is flattened into lines.</summary>
        private const int ArcSegmentsPerTurn = 96;

        public GeometrySink(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal GeometrySink(Geometry.Native path)
            : base(new Native { Path = path })
        {
        }

        private Native Sink
        {
            get
            {
                var native = NativeAs<Native>();
                if (native.Path.IsClosed)
                    throw new SharpDXException(ResultCode.WrongState);
                return native;
            }
        }

        public void BeginFigure(Vector2 startPoint, FigureBegin figureBegin)
        {
            var sink = Sink;
            if (sink.Current != null)
                throw new SharpDXException(ResultCode.WrongState);
            sink.Current = new Geometry.Figure { Filled = figureBegin == FigureBegin.Filled };
            sink.Current.Points.Add(startPoint);
        }

        public void AddLine(Vector2 point)
        {
            CurrentFigure().Points.Add(point);
        }

        /// <summary>
        /// Adds an elliptical arc from the current point to the segment's point, flattened into
        /// lines. The center is found as for SVG arcs: radii too small to reach the end point are
        /// scaled up; equal end points add nothing.
        /// </summary>
        public void AddArc(ArcSegment arc)
        {
            var figure = CurrentFigure();
            var start = figure.Points[figure.Points.Count - 1];
            var end = arc.Point;

            if (start.Equals(end))
                return;

            double rx = Math.Abs(arc.Size.Width);
            double ry = Math.Abs(arc.Size.Height);
            if (rx == 0 || ry == 0)
            {
                figure.Points.Add(end);
                return;
            }

            double phi = arc.RotationAngle * Math.PI / 180.0;
            double cosPhi = Math.Cos(phi);
            double sinPhi = Math.Sin(phi);

            double dx = (start.X - end.X) / 2.0;
            double dy = (start.Y - end.Y) / 2.0;
            double x1 = cosPhi * dx + sinPhi * dy;
            double y1 = -sinPhi * dx + cosPhi * dy;

            double lambda = x1 * x1 / (rx * rx) + y1 * y1 / (ry * ry);
            if (lambda > 1)
            {
                rx *= Math.Sqrt(lambda);
                ry *= Math.Sqrt(lambda);
            }

            bool large = arc.ArcSize == ArcSize.Large;
            bool clockwise = arc.SweepDirection == SweepDirection.Clockwise;

            double numerator = rx * rx * ry * ry - rx * rx * y1 * y1 - ry * ry * x1 * x1;
            double denominator = rx * rx * y1 * y1 + ry * ry * x1 * x1;
            double coefficient = Math.Sqrt(Math.Max(0, numerator / denominator));
            if (large == clockwise)
                coefficient = -coefficient;

            double cx1 = coefficient * rx * y1 / ry;
            double cy1 = -coefficient * ry * x1 / rx;

            double cx = cosPhi * cx1 - sinPhi * cy1 + (start.X + end.X) / 2.0;
            double cy = sinPhi * cx1 + cosPhi * cy1 + (start.Y + end.Y) / 2.0;

            double theta1 = Math.Atan2((y1 - cy1) / ry, (x1 - cx1) / rx);
            double theta2 = Math.Atan2((-y1 - cy1) / ry, (-x1 - cx1) / rx);
            double delta = theta2 - theta1;
            if (clockwise && delta < 0)
                delta += 2 * Math.PI;
            else if (!clockwise && delta > 0)
                delta -= 2 * Math.PI;

            // The arc is stored as straight lines where Direct2D keeps a true curve: a quarter
            // turn (delta of π/2) gives ceil(0.25 × 96) = 24 segments, so 23 points in between
            // plus the end point.
            int segments = Math.Max(1, (int)Math.Ceiling(Math.Abs(delta) / (2 * Math.PI) * ArcSegmentsPerTurn));
            for (int i = 1; i < segments; i++)
            {
                double theta = theta1 + delta * i / segments;
                double ex = rx * Math.Cos(theta);
                double ey = ry * Math.Sin(theta);
                figure.Points.Add(new Vector2((float)(cosPhi * ex - sinPhi * ey + cx), (float)(sinPhi * ex + cosPhi * ey + cy)));
            }
            figure.Points.Add(end);
        }

        public void EndFigure(FigureEnd figureEnd)
        {
            var sink = Sink;
            var figure = CurrentFigure();
            figure.Closed = figureEnd == FigureEnd.Closed;
            sink.Path.Figures.Add(figure);
            sink.Current = null;
        }

        public void Close()
        {
            var sink = Sink;
            if (sink.Current != null)
                throw new SharpDXException(ResultCode.WrongState);
            sink.Path.IsClosed = true;
        }

        private Geometry.Figure CurrentFigure()
        {
            var figure = Sink.Current;
            if (figure == null)
                throw new SharpDXException(ResultCode.WrongState);
            return figure;
        }
    }

    public class Image : Resource
    {
        public Image(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal Image(object native)
            : base(native)
        {
        }
    }

    /// <summary>A bitmap held as a GDI+ bitmap in 32-bit premultiplied BGRA.</summary>
    public class Bitmap : Image
    {
        internal class Native : IDisposable
        {
            public System.Drawing.Bitmap Image;

            public void Dispose()
            {
                Image.Dispose();
            }
        }

        public Bitmap(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        /// <summary>
        /// The render target and bitmapProperties are ignored, so the image is always 32-bit
        /// premultiplied ARGB, and a width or height below 1 becomes 1.
        /// </summary>
        public Bitmap(RenderTarget renderTarget, Size2 size, BitmapProperties bitmapProperties)
            : base(new Native { Image = new System.Drawing.Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), System.Drawing.Imaging.PixelFormat.Format32bppPArgb) })
        {
        }

        internal System.Drawing.Bitmap GdiImage
        {
            get { return NativeAs<Native>().Image; }
        }

        /// <summary>Size in device-independent pixels (96 per inch, so equal to the pixel size).</summary>
        public Size2F Size
        {
            get
            {
                var image = GdiImage;
                return new Size2F(image.Width, image.Height);
            }
        }

        /// <summary>Copies rows of 32-bit premultiplied BGRA pixels, pitch bytes apart, into the bitmap.</summary>
        public void CopyFromMemory(IntPtr pointer, int pitch)
        {
            var image = GdiImage;
            var area = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
            var data = image.LockBits(area, ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            try
            {
                var row = new byte[image.Width * 4];
                for (int y = 0; y < image.Height; y++)
                {
                    Marshal.Copy(pointer + y * pitch, row, 0, row.Length);
                    Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                }
            }
            finally
            {
                image.UnlockBits(data);
            }
        }
    }

    /// <summary>Holds the transform and antialias mode saved from a render target.</summary>
    public class DrawingStateBlock : Resource
    {
        internal class Native
        {
            public Matrix3x2 Transform = Matrix3x2.Identity;
            public AntialiasMode AntialiasMode;
        }

        public DrawingStateBlock(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public DrawingStateBlock(Factory factory)
            : base(new Native())
        {
        }

        internal Native State
        {
            get { return NativeAs<Native>(); }
        }
    }
}
