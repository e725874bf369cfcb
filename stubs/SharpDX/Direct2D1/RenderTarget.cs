// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the render targets, drawing through System.Drawing into a back buffer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SharpDX.Direct2D1
{
    /// <summary>
    /// What a render target draws on: a GDI+ back buffer, the drawing state and, between
    /// BeginDraw and EndDraw, the Graphics that draws into the buffer.
    /// </summary>
    internal class Surface : IDisposable
    {
        public IntPtr FactoryPointer;
        public System.Drawing.Bitmap Buffer;
        public Size2 PixelSize;
        public Graphics Graphics;
        public Matrix3x2 Transform = Matrix3x2.Identity;
        public AntialiasMode AntialiasMode = AntialiasMode.PerPrimitive;

        /// <summary>Device-space clip rectangles pushed by PushAxisAlignedClip, innermost on top.</summary>
        public readonly Stack<System.Drawing.RectangleF> Clips = new Stack<System.Drawing.RectangleF>();

        public Surface(Factory factory)
        {
            FactoryPointer = factory.NativePointer;
            factory.AddReference();
        }

        public virtual void Present()
        {
        }

        public virtual void Dispose()
        {
            if (Graphics != null)
            {
                Graphics.Dispose();
                Graphics = null;
            }
            NativeObjects.Release(FactoryPointer);
        }
    }

    public class RenderTarget : Resource
    {
        public RenderTarget(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal RenderTarget(Surface surface)
            : base(surface)
        {
        }

        internal Surface Surface
        {
            get { return NativeAs<Surface>(); }
        }

        /// <summary>The factory that made this target; the caller owns the returned reference.</summary>
        public Factory Factory
        {
            get
            {
                var factory = new Factory(Surface.FactoryPointer);
                factory.AddReference();
                return factory;
            }
        }

        public Matrix3x2 Transform
        {
            get { return Surface.Transform; }
            set { Surface.Transform = value; }
        }

        public AntialiasMode AntialiasMode
        {
            get { return Surface.AntialiasMode; }
            set { Surface.AntialiasMode = value; }
        }

        /// <summary>Size in device-independent pixels (96 per inch, so equal to the pixel size).</summary>
        public Size2F Size
        {
            get
            {
                var size = Surface.PixelSize;
                return new Size2F(size.Width, size.Height);
            }
        }

        public void BeginDraw()
        {
            var surface = Surface;
            // A second BeginDraw throws at once here, whereas Direct2D puts the target into an
            // error state that EndDraw reports as WrongState.
            if (surface.Graphics != null)
                throw new SharpDXException(ResultCode.WrongState);
            surface.Clips.Clear();
            surface.Graphics = Graphics.FromImage(surface.Buffer);
            surface.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        }

        /// <summary>Ends drawing and presents the buffer; clips still pushed are dropped.</summary>
        public void EndDraw()
        {
            // EndDraw here fails only with WrongState and never reports RecreateTarget, which
            // Direct2D can return when the device is lost.
            var surface = Surface;
            if (surface.Graphics == null)
                throw new SharpDXException(ResultCode.WrongState);
            surface.Graphics.Dispose();
            surface.Graphics = null;
            surface.Clips.Clear();
            surface.Present();
        }

        /// <summary>Fills the clip area with the color (transparent black for null), ignoring the transform.</summary>
        public void Clear(Color4? clearColor)
        {
            var g = Drawing();
            g.ResetTransform();
            if (clearColor.HasValue)
            {
                var color = clearColor.Value;
                g.Clear(System.Drawing.Color.FromArgb(SharpDX.Color.ToByte(color.Alpha), SharpDX.Color.ToByte(color.Red),
                    SharpDX.Color.ToByte(color.Green), SharpDX.Color.ToByte(color.Blue)));
            }
            else
            {
                g.Clear(System.Drawing.Color.FromArgb(0, 0, 0, 0));
            }
        }

        public void DrawLine(Vector2 point0, Vector2 point1, Brush brush)
        {
            DrawLine(point0, point1, brush, 1.0f, null);
        }

        public void DrawLine(Vector2 point0, Vector2 point1, Brush brush, float strokeWidth, StrokeStyle strokeStyle)
        {
            var g = Drawing();
            using (var pen = CreatePen(brush, strokeWidth, strokeStyle))
                g.DrawLine(pen, point0.X, point0.Y, point1.X, point1.Y);
        }

        public void DrawRectangle(RectangleF rect, Brush brush, float strokeWidth)
        {
            var g = Drawing();
            using (var pen = CreatePen(brush, strokeWidth, null))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void FillRectangle(RectangleF rect, Brush brush)
        {
            var g = Drawing();
            using (var gdiBrush = CreateBrush(brush))
                g.FillRectangle(gdiBrush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void DrawEllipse(Ellipse ellipse, Brush brush, float strokeWidth)
        {
            var g = Drawing();
            using (var pen = CreatePen(brush, strokeWidth, null))
                g.DrawEllipse(pen, ellipse.Point.X - ellipse.RadiusX, ellipse.Point.Y - ellipse.RadiusY,
                    ellipse.RadiusX * 2, ellipse.RadiusY * 2);
        }

        public void FillEllipse(Ellipse ellipse, Brush brush)
        {
            var g = Drawing();
            using (var gdiBrush = CreateBrush(brush))
                g.FillEllipse(gdiBrush, ellipse.Point.X - ellipse.RadiusX, ellipse.Point.Y - ellipse.RadiusY,
                    ellipse.RadiusX * 2, ellipse.RadiusY * 2);
        }

        /// <summary>Fills the filled figures of the geometry.</summary>
        public void FillGeometry(Geometry geometry, Brush brush)
        {
            var g = Drawing();
            using (var path = geometry.NativeAs<Geometry.Native>().ToGraphicsPath(true))
            using (var gdiBrush = CreateBrush(brush))
                g.FillPath(gdiBrush, path);
        }

        /// <summary>Draws the bitmap at its own size with its top-left corner at the origin.</summary>
        public void DrawBitmap(Bitmap bitmap, float opacity, BitmapInterpolationMode interpolationMode)
        {
            var size = bitmap.Size;
            DrawBitmap(bitmap, new RectangleF(0, 0, size.Width, size.Height), opacity, interpolationMode);
        }

        /// <summary>Draws the whole bitmap stretched into the destination rectangle.</summary>
        public void DrawBitmap(Bitmap bitmap, RectangleF destinationRectangle, float opacity,
            BitmapInterpolationMode interpolationMode)
        {
            var g = Drawing();
            var image = bitmap.GdiImage;
            g.InterpolationMode = interpolationMode == BitmapInterpolationMode.NearestNeighbor
                ? InterpolationMode.NearestNeighbor
                : InterpolationMode.Bilinear;
            g.PixelOffsetMode = PixelOffsetMode.Half;

            // The destination is placed through the transform (GDI+ on Mono ignores the world
            // transform for parallelogram destinations), so the image is drawn at its own size.
            using (var placement = g.Transform)
            {
                placement.Translate(destinationRectangle.Left, destinationRectangle.Top);
                placement.Scale(destinationRectangle.Width / image.Width, destinationRectangle.Height / image.Height);
                g.Transform = placement;
            }

            using (var attributes = new ImageAttributes())
            {
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                if (opacity < 1)
                {
                    var matrix = new ColorMatrix { Matrix33 = Math.Max(0, opacity) };
                    attributes.SetColorMatrix(matrix);
                }
                g.DrawImage(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width,
                    image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>Draws the text laid out in the rectangle with the format's font and alignment.</summary>
        public void DrawText(string text, SharpDX.DirectWrite.TextFormat textFormat, RectangleF layoutRect, Brush defaultForegroundBrush)
        {
            if (string.IsNullOrEmpty(text))
                return;
            // Text goes through GDI+ DrawString, so glyph shapes, line breaks and measurements can
            // differ from DirectWrite's.
            var g = Drawing();
            var format = textFormat.Format;
            using (var font = format.CreateFont())
            using (var stringFormat = format.CreateStringFormat())
            using (var gdiBrush = CreateBrush(defaultForegroundBrush))
                g.DrawString(text, font, gdiBrush,
                    new System.Drawing.RectangleF(layoutRect.X, layoutRect.Y, layoutRect.Width, layoutRect.Height), stringFormat);
        }

        /// <summary>Draws the text layout with its layout box placed at the origin point.</summary>
        public void DrawTextLayout(Vector2 origin, SharpDX.DirectWrite.TextLayout textLayout, Brush defaultForegroundBrush)
        {
            var layout = textLayout.Layout;
            DrawText(layout.Text, textLayout, new RectangleF(origin.X, origin.Y, layout.MaxWidth, layout.MaxHeight),
                defaultForegroundBrush);
        }

        /// <summary>
        /// Narrows the clip to the rectangle as it lies on the target after the current transform
        /// (its axis-aligned bounds), until the matching PopAxisAlignedClip.
        /// </summary>
        public void PushAxisAlignedClip(RectangleF clipRect, AntialiasMode antialiasMode)
        {
            // The antialiasMode argument is ignored, while Direct2D uses it to decide whether the
            // clip edges are antialiased.
            var surface = Surface;
            var g = Drawing();
            var corners = new[]
            {
                Matrix3x2.TransformPoint(surface.Transform, new Vector2(clipRect.Left, clipRect.Top)),
                Matrix3x2.TransformPoint(surface.Transform, new Vector2(clipRect.Right, clipRect.Top)),
                Matrix3x2.TransformPoint(surface.Transform, new Vector2(clipRect.Left, clipRect.Bottom)),
                Matrix3x2.TransformPoint(surface.Transform, new Vector2(clipRect.Right, clipRect.Bottom))
            };
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            foreach (var corner in corners)
            {
                left = Math.Min(left, corner.X);
                top = Math.Min(top, corner.Y);
                right = Math.Max(right, corner.X);
                bottom = Math.Max(bottom, corner.Y);
            }
            var rect = System.Drawing.RectangleF.FromLTRB(left, top, right, bottom);
            if (surface.Clips.Count > 0)
                rect = System.Drawing.RectangleF.Intersect(rect, surface.Clips.Peek());
            surface.Clips.Push(rect);
            ApplyClip(surface, g);
        }

        public void PopAxisAlignedClip()
        {
            var surface = Surface;
            var g = Drawing();
            if (surface.Clips.Count == 0)
                throw new SharpDXException(ResultCode.WrongState);
            surface.Clips.Pop();
            ApplyClip(surface, g);
        }

        public void SaveDrawingState(DrawingStateBlock drawingStateBlock)
        {
            // Only the transform and antialias mode are saved, while Direct2D's state block also
            // keeps the text antialias mode, the tags and the text rendering parameters.
            var surface = Surface;
            var state = drawingStateBlock.State;
            state.Transform = surface.Transform;
            state.AntialiasMode = surface.AntialiasMode;
        }

        public void RestoreDrawingState(DrawingStateBlock drawingStateBlock)
        {
            var surface = Surface;
            var state = drawingStateBlock.State;
            surface.Transform = state.Transform;
            surface.AntialiasMode = state.AntialiasMode;
        }

        private static void ApplyClip(Surface surface, Graphics g)
        {
            g.ResetTransform();
            if (surface.Clips.Count == 0)
                g.ResetClip();
            else
                g.SetClip(surface.Clips.Peek());
        }

        /// <summary>The open Graphics with the current transform and antialias mode applied.</summary>
        private Graphics Drawing()
        {
            var surface = Surface;
            var g = surface.Graphics;
            // Any drawing call outside BeginDraw/EndDraw throws WrongState at once, whereas
            // Direct2D reports it later from EndDraw.
            if (g == null)
                throw new SharpDXException(ResultCode.WrongState);
            var m = surface.Transform;
            g.Transform = new Matrix(m.M11, m.M12, m.M21, m.M22, m.M31, m.M32);
            g.SmoothingMode = surface.AntialiasMode == AntialiasMode.Aliased ? SmoothingMode.None : SmoothingMode.AntiAlias;
            g.PixelOffsetMode = PixelOffsetMode.Default;
            return g;
        }

        private static System.Drawing.Brush CreateBrush(Brush brush)
        {
            // Every brush becomes one solid GDI+ color, and a brush whose object is not a
            // Brush.Native fails with NoInterface, so only solid color brushes draw.
            return new SolidBrush(brush.NativeAs<Brush.Native>().ToGdiColor());
        }

        private static Pen CreatePen(Brush brush, float strokeWidth, StrokeStyle strokeStyle)
        {
            var pen = new Pen(brush.NativeAs<Brush.Native>().ToGdiColor(), strokeWidth);
            if (strokeStyle != null)
            {
                // Only the dash style is mapped, and Custom falls through to a solid pen where
                // Direct2D would draw custom dashes.
                switch (strokeStyle.DashStyle)
                {
                    case DashStyle.Dash:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case DashStyle.Dot:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    case DashStyle.DashDot:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                    case DashStyle.DashDotDot:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;
                }
            }
            return pen;
        }
    }

    /// <summary>
    /// Draws into a back buffer the size of the window and, at EndDraw, shows the frame on the
    /// window's control (on the control's own thread).
    /// </summary>
    public class WindowRenderTarget : RenderTarget
    {
        private class WindowSurface : Surface
        {
            private readonly object _frameLock = new object();
            private System.Drawing.Bitmap _lastFrame;
            public Control Control;

            public WindowSurface(Factory factory, Control control)
                : base(factory)
            {
                Control = control;
                Control.Paint += Control_Paint;
            }

            public void SetSize(Size2 size)
            {
                var old = Buffer;
                PixelSize = size;
                Buffer = new System.Drawing.Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                if (old != null)
                    old.Dispose();
            }

            /// <summary>
            /// Keeps a copy of the frame and draws it on the control's thread; the copy is drawn
            /// again when the control paints.
            /// </summary>
            public override void Present()
            {
                var control = Control;
                var frame = (System.Drawing.Bitmap)Buffer.Clone();
                System.Drawing.Bitmap old;
                lock (_frameLock)
                {
                    old = _lastFrame;
                    _lastFrame = frame;
                }
                if (old != null)
                    old.Dispose();

                if (control.IsDisposed || !control.IsHandleCreated)
                    return;
                try
                {
                    // The frame is shown asynchronously, after EndDraw has returned, unlike
                    // Direct2D, which presents a window target inside EndDraw.
                    control.BeginInvoke(new Action(() =>
                    {
                        if (control.IsDisposed || !control.IsHandleCreated)
                            return;
                        using (var g = control.CreateGraphics())
                            DrawLastFrame(g);
                    }));
                }
                catch (InvalidOperationException)
                {
                }
            }

            private void Control_Paint(object sender, PaintEventArgs e)
            {
                DrawLastFrame(e.Graphics);
            }

            private void DrawLastFrame(Graphics g)
            {
                lock (_frameLock)
                {
                    if (_lastFrame != null)
                        g.DrawImageUnscaled(_lastFrame, 0, 0);
                }
            }

            public override void Dispose()
            {
                base.Dispose();
                Control.Paint -= Control_Paint;
                if (Buffer != null)
                    Buffer.Dispose();
                lock (_frameLock)
                {
                    if (_lastFrame != null)
                        _lastFrame.Dispose();
                    _lastFrame = null;
                }
            }
        }

        public WindowRenderTarget(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        /// <summary>
        /// renderTargetProperties is ignored, so the buffer is always 32-bit premultiplied ARGB at
        /// 96 DPI, whatever pixel format is asked for.
        /// </summary>
        public WindowRenderTarget(Factory factory, RenderTargetProperties renderTargetProperties,
            HwndRenderTargetProperties hwndProperties)
            : base(CreateSurface(factory, hwndProperties))
        {
        }

        private static Surface CreateSurface(Factory factory, HwndRenderTargetProperties hwndProperties)
        {
            // Only the handle of a Windows Forms control in this process is found here, so any
            // other window handle fails with InvalidArgument, though Direct2D accepts any window.
            var control = Control.FromHandle(hwndProperties.Hwnd);
            if (control == null)
                throw new SharpDXException(CommonResults.InvalidArgument);
            // hwndProperties.PresentOptions is ignored, and frames are always copied and shown
            // later through the control's message loop.
            var surface = new WindowSurface(factory, control);
            surface.SetSize(hwndProperties.PixelSize);
            return surface;
        }

        /// <summary>Gives the back buffer the new pixel size; its content starts blank.</summary>
        public void Resize(Size2 pixelSize)
        {
            var surface = (WindowSurface)Surface;
            if (surface.Graphics != null)
                throw new SharpDXException(ResultCode.WrongState);
            surface.SetSize(pixelSize);
        }
    }

    /// <summary>Draws straight into the pixels of an imaging (WIC) bitmap.</summary>
    public class WicRenderTarget : RenderTarget
    {
        private class BitmapSurface : Surface
        {
            public IntPtr BitmapPointer;

            public BitmapSurface(Factory factory)
                : base(factory)
            {
            }

            public override void Dispose()
            {
                base.Dispose();
                NativeObjects.Release(BitmapPointer);
            }
        }

        public WicRenderTarget(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        /// <summary>
        /// renderTargetProperties is ignored, and the target draws directly into the WIC bitmap's
        /// own GDI+ image in its existing pixel format.
        /// </summary>
        public WicRenderTarget(Factory factory, SharpDX.WIC.Bitmap wicBitmap, RenderTargetProperties renderTargetProperties)
            : base(CreateSurface(factory, wicBitmap))
        {
        }

        private static Surface CreateSurface(Factory factory, SharpDX.WIC.Bitmap wicBitmap)
        {
            var image = wicBitmap.GdiImage;
            wicBitmap.AddReference();
            return new BitmapSurface(factory)
            {
                BitmapPointer = wicBitmap.NativePointer,
                Buffer = image,
                PixelSize = new Size2(image.Width, image.Height)
            };
        }
    }
}
