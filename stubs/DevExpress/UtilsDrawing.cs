// Stand-in for the DevExpress WinForms suite: DevExpress.Utils.Drawing (graphics cache, object painters and their arguments).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace DevExpress.Utils.Drawing
{
    [Flags]
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    public interface IHeightAdaptable
    {
        int CalcHeight(GraphicsCache cache, int width);
    }

    public class GraphicsCache : IDisposable
    {
        private readonly Dictionary<Color, SolidBrush> _brushes = new Dictionary<Color, SolidBrush>();
        private readonly Dictionary<(Color, int), Pen> _pens = new Dictionary<(Color, int), Pen>();

        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
            Paint = new XPaint();
        }

        public GraphicsCache(System.Windows.Forms.PaintEventArgs e) : this(e.Graphics)
        {
        }

        public Graphics Graphics { get; set; }
        public XPaint Paint { get; set; }

        public SolidBrush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!_brushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                _brushes[color] = brush;
            }
            return brush;
        }

        public Pen GetPen(Color color)
        {
            return GetPen(color, 1);
        }

        public Pen GetPen(Color color, int width)
        {
            Pen pen;
            if (!_pens.TryGetValue((color, width), out pen))
            {
                pen = new Pen(color, width);
                _pens[(color, width)] = pen;
            }
            return pen;
        }

        /// <summary>
        /// Unlike the library, which keeps fonts in the cache, this stub builds a new Font on every
        /// call whose style differs. That font is not tracked, and Dispose does not free it.
        /// </summary>
        public Font GetFont(Font font, FontStyle style)
        {
            return font.Style == style ? font : new Font(font, style);
        }

        public void FillRectangle(Brush brush, Rectangle rect) { Graphics.FillRectangle(brush, rect); }
        public void FillRectangle(Color color, Rectangle rect) { Graphics.FillRectangle(GetSolidBrush(color), rect); }
        public void DrawRectangle(Pen pen, Rectangle rect) { Graphics.DrawRectangle(pen, rect); }
        public void DrawImage(Image image, Rectangle rect) { Graphics.DrawImage(image, rect); }
        public void DrawImage(Image image, Point point) { Graphics.DrawImage(image, point); }
        public void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format) { Graphics.DrawString(text, font, brush, rect, format); }
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int maxWidth) { return Graphics.MeasureString(text, font, maxWidth, format); }

        public void Dispose()
        {
            foreach (var b in _brushes.Values) b.Dispose();
            foreach (var p in _pens.Values) p.Dispose();
            _brushes.Clear();
            _pens.Clear();
        }
    }

    public class XPaint
    {
        public virtual void DrawString(GraphicsCache cache, string text, Font font, Brush foreBrush, Rectangle bounds, StringFormat format)
        {
            cache.Graphics.DrawString(text ?? string.Empty, font, foreBrush, bounds, format);
        }

        public virtual void DrawMultiColorString(GraphicsCache cache, Rectangle bounds, string text, string matchedText, AppearanceObject appearance, StringFormat format, Color matchForeColor, Color matchBackColor, bool invert, int matchIndex)
        {
            text = text ?? string.Empty;
            if (string.IsNullOrEmpty(matchedText) || matchIndex < 0 || matchIndex >= text.Length)
            {
                DrawString(cache, text, appearance.Font, cache.GetSolidBrush(appearance.ForeColor), bounds, format);
                return;
            }
            int len = Math.Min(matchedText.Length, text.Length - matchIndex);
            var before = text.Substring(0, matchIndex);
            var match = text.Substring(matchIndex, len);
            var g = cache.Graphics;
            float x = bounds.X;
            var plain = cache.GetSolidBrush(appearance.ForeColor);
            g.DrawString(before, appearance.Font, plain, x, bounds.Y, format);
            x += g.MeasureString(before, appearance.Font, PointF.Empty, StringFormat.GenericTypographic).Width;
            var size = g.MeasureString(match, appearance.Font, PointF.Empty, StringFormat.GenericTypographic);
            g.FillRectangle(cache.GetSolidBrush(matchBackColor), x, bounds.Y, size.Width, bounds.Height);
            g.DrawString(match, appearance.Font, cache.GetSolidBrush(matchForeColor), x, bounds.Y, format);
            x += size.Width;
            g.DrawString(text.Substring(matchIndex + len), appearance.Font, plain, x, bounds.Y, format);
        }

        public virtual void FillRectangle(Graphics g, Brush brush, Rectangle r)
        {
            g.FillRectangle(brush, r);
        }

        public virtual void DrawRectangle(Graphics g, Brush brush, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            g.FillRectangle(brush, r.X, r.Y, r.Width, 1);
            g.FillRectangle(brush, r.X, r.Bottom - 1, r.Width, 1);
            g.FillRectangle(brush, r.X, r.Y, 1, r.Height);
            g.FillRectangle(brush, r.Right - 1, r.Y, 1, r.Height);
        }

        public virtual void DrawImage(Graphics g, Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit, ImageAttributes attributes)
        {
            g.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, unit, attributes);
        }

        public virtual void DrawImage(Graphics g, Image image, Rectangle destRect, Rectangle srcRect, bool enabled)
        {
            if (enabled) g.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
            else g.DrawImage(image, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, DisabledAttributes());
        }

        private static ImageAttributes DisabledAttributes()
        {
            var matrix = new ColorMatrix(new[]
            {
                new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
                new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
                new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
                new float[] { 0, 0, 0, 0.5f, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix);
            return attributes;
        }

        public virtual void DrawImage(Graphics g, Image image, Rectangle destRect)
        {
            g.DrawImage(image, destRect);
        }
    }

    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }

        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
        public bool RightToLeft { get; set; }

        public virtual void OffsetContent(int x, int y)
        {
            Bounds = new Rectangle(Bounds.X + x, Bounds.Y + y, Bounds.Width, Bounds.Height);
        }

        public void Assign(ObjectInfoArgs info)
        {
            if (info == null) return;
            Cache = info.Cache;
            Bounds = info.Bounds;
            State = info.State;
        }
    }

    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public StyleObjectInfoArgs() { }
        public StyleObjectInfoArgs(GraphicsCache cache) : base(cache) { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : this(cache, bounds, appearance, ObjectState.Normal) { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state) : base(cache, bounds, state)
        {
            Appearance = appearance;
        }
        public AppearanceObject Appearance { get; set; }
        public AppearanceObject BackAppearance { get; set; }
    }

    public class CheckObjectInfoArgs : StyleObjectInfoArgs
    {
        public System.Windows.Forms.CheckState CheckState { get; set; }
        public Image GlyphImage { get; set; }
    }

    public class BorderObjectInfoArgs : StyleObjectInfoArgs
    {
        public BorderObjectInfoArgs() { }
        public BorderObjectInfoArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds) : base(cache, bounds, appearance) { }
        public BorderObjectInfoArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, ObjectState state) : base(cache, bounds, appearance, state) { }
    }

    public class GroupObjectInfoArgs : StyleObjectInfoArgs
    {
        public GroupObjectInfoArgs() { }
        public string Caption { get; set; }
        public Rectangle CaptionBounds { get; set; }
        public Rectangle ControlClientBounds { get; set; }
        public Rectangle TextBounds { get; set; }
        public Rectangle ButtonBounds { get; set; }
        public Image CaptionImage { get; set; }
        public bool Expanded { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public AppearanceObject AppearanceCaption { get; set; } = new AppearanceObject();
        public Image ContentImage { get; set; }
        public ContentAlignment ContentImageAlignment { get; set; } = ContentAlignment.MiddleCenter;
    }

    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e)
        {
        }

        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
        {
            return e.Bounds;
        }

        public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
        {
            return new Rectangle(e.Bounds.Location, Size.Empty);
        }

        public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client)
        {
            return client;
        }

        public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e)
        {
            return e.Bounds;
        }

        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return;
            var old = e.Cache;
            e.Cache = cache;
            try { painter.DrawObject(e); }
            finally { e.Cache = old; }
        }

        public static Rectangle CalcObjectMinBounds(Graphics g, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null) return Rectangle.Empty;
            using (var cache = new GraphicsCache(g))
            {
                var old = e.Cache;
                e.Cache = cache;
                try { return painter.CalcObjectMinBounds(e); }
                finally { e.Cache = old; }
            }
        }

        public static Rectangle GetObjectClientRectangle(Graphics g, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null) return e.Bounds;
            return painter.GetObjectClientRectangle(e);
        }

        public static void DrawTextOnGlass(Graphics g, AppearanceObject appearance, string text, Rectangle bounds)
        {
            using (var brush = new SolidBrush(appearance.GetForeColor()))
                g.DrawString(text ?? string.Empty, appearance.Font, brush, bounds, appearance.GetStringFormat());
        }
    }

    public class BorderPainter : ObjectPainter
    {
        public static Rectangle GetObjectClientRectangle(BorderPainter painter, ObjectInfoArgs e)
        {
            return painter == null ? e.Bounds : painter.GetObjectClientRectangle(e);
        }
    }

    public class SimpleBorderPainter : BorderPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var r = e.Bounds;
            if (r.Width <= 0 || r.Height <= 0) return;
            // The stub draws the border with the fixed system ControlDark pen whatever the
            // appearance or state, unlike the library, whose border painters take the border color
            // from the appearance and look-and-feel.
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
        }

        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
        {
            var r = e.Bounds;
            r.Inflate(-1, -1);
            return r;
        }
    }

    public interface IPanelControlOwner
    {
    }

    public class GroupObjectPainter : ObjectPainter
    {
        public GroupObjectPainter(IPanelControlOwner owner) { Owner = owner; }

        public IPanelControlOwner Owner { get; }

        public virtual Rectangle CalcContentImageRectangle(GroupObjectInfoArgs info)
        {
            var control = Owner as System.Windows.Forms.Control;
            var image = info.ContentImage;
            if (image == null) return Rectangle.Empty;
            var client = info.ControlClientBounds.IsEmpty ? info.Bounds : info.ControlClientBounds;
            int x, y;
            switch (info.ContentImageAlignment)
            {
                case ContentAlignment.TopLeft: case ContentAlignment.MiddleLeft: case ContentAlignment.BottomLeft: x = client.X; break;
                case ContentAlignment.TopRight: case ContentAlignment.MiddleRight: case ContentAlignment.BottomRight: x = client.Right - image.Width; break;
                default: x = client.X + (client.Width - image.Width) / 2; break;
            }
            switch (info.ContentImageAlignment)
            {
                case ContentAlignment.TopLeft: case ContentAlignment.TopCenter: case ContentAlignment.TopRight: y = client.Y; break;
                case ContentAlignment.BottomLeft: case ContentAlignment.BottomCenter: case ContentAlignment.BottomRight: y = client.Bottom - image.Height; break;
                default: y = client.Y + (client.Height - image.Height) / 2; break;
            }
            return new Rectangle(x, y, image.Width, image.Height);
        }
    }

    public class FlatGroupObjectPainter : GroupObjectPainter
    {
        public FlatGroupObjectPainter(IPanelControlOwner owner) : base(owner) { }
    }

    public class WindowsXPGroupObjectPainter : GroupObjectPainter
    {
        public WindowsXPGroupObjectPainter(IPanelControlOwner owner) : base(owner) { }
    }

    /// <summary>
    /// Provider and element name are only stored, and this stub paints no skin because DrawObject
    /// stays the empty base method; the library's skin painter draws the group panel from the named
    /// skin element.
    /// </summary>
    public class SkinGroupObjectPainter : GroupObjectPainter
    {
        public SkinGroupObjectPainter(IPanelControlOwner owner, DevExpress.Skins.ISkinProvider provider) : this(owner, provider, "GroupPanel") { }
        public SkinGroupObjectPainter(IPanelControlOwner owner, DevExpress.Skins.ISkinProvider provider, string groupPanelSkinElementName) : base(owner)
        {
            Provider = provider;
            ElementName = groupPanelSkinElementName;
        }
        public DevExpress.Skins.ISkinProvider Provider { get; }
        public string ElementName { get; }
    }

    public static class GraphicsInfo
    {
        public static GraphicsInfoState Default { get; } = new GraphicsInfoState();
    }

    public class GraphicsInfoState
    {
        private Bitmap _bitmap;
        private Graphics _graphics;

        public Graphics AddGraphics(Graphics g)
        {
            if (g != null) return g;
            if (_graphics == null)
            {
                _bitmap = new Bitmap(1, 1);
                _graphics = Graphics.FromImage(_bitmap);
            }
            return _graphics;
        }

        /// <summary>
        /// Empty in this stub, so the 1x1 bitmap graphics made by AddGraphics(null) is kept for the
        /// life of the process; in the library, each AddGraphics call is matched by a
        /// ReleaseGraphics call.
        /// </summary>
        public void ReleaseGraphics()
        {
        }

        public Graphics Graphics { get { return AddGraphics(null); } }
    }

    public static class ImageColorizer
    {
        public static ImageAttributes GetColoredAttributes(Color color)
        {
            var matrix = new ColorMatrix(new[]
            {
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { color.R / 255f, color.G / 255f, color.B / 255f, 0, 1 }
            });
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix);
            return attributes;
        }

        public static Image GetColoredImage(Image image, Color color)
        {
            if (image == null) return null;
            var result = new Bitmap(image.Width, image.Height);
            using (var g = Graphics.FromImage(result))
            using (var attributes = GetColoredAttributes(color))
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            return result;
        }

        public static ImageAttributes GetColoredAttributes(Color color, int alpha)
        {
            return GetColoredAttributes(Color.FromArgb(alpha, color));
        }
    }
}

namespace DevExpress.Utils.Drawing.Helpers
{
    public static class NativeVista
    {
        public static bool IsVista { get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; } }
    }
}
