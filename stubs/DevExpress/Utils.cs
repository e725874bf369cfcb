// Stand-in for the DevExpress WinForms suite: DevExpress.Utils (appearances, text options, image collections, tool tips).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HKeyPrefix { Default, None, Show, Hide }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum Locations { Default, Left, Top, Right, Bottom }

    public class TextOptions
    {
        public static readonly TextOptions DefaultOptions = new TextOptions();
        public static readonly TextOptions DefaultOptionsCenteredWithEllipsis = new TextOptions { HAlignment = HorzAlignment.Center, VAlignment = VertAlignment.Center, Trimming = Trimming.EllipsisCharacter };
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }

        public void Assign(TextOptions source)
        {
            if (source == null) return;
            HAlignment = source.HAlignment;
            VAlignment = source.VAlignment;
            WordWrap = source.WordWrap;
            Trimming = source.Trimming;
            HotkeyPrefix = source.HotkeyPrefix;
        }

        public void Reset()
        {
            Assign(DefaultOptions);
        }

        public StringFormat GetStringFormat()
        {
            return GetStringFormat(DefaultOptions);
        }

        /// <summary>
        /// This stub never reads HotkeyPrefix, so the returned format keeps its default hotkey
        /// handling, whereas DevExpress carries HotkeyPrefix over to the StringFormat.
        /// </summary>
        public StringFormat GetStringFormat(TextOptions defaultOptions)
        {
            defaultOptions = defaultOptions ?? DefaultOptions;
            var format = new StringFormat();
            HorzAlignment h = HAlignment == HorzAlignment.Default ? defaultOptions.HAlignment : HAlignment;
            VertAlignment v = VAlignment == VertAlignment.Default ? defaultOptions.VAlignment : VAlignment;
            WordWrap w = WordWrap == WordWrap.Default ? defaultOptions.WordWrap : WordWrap;
            Trimming t = Trimming == Trimming.Default ? defaultOptions.Trimming : Trimming;
            format.Alignment = h == HorzAlignment.Center ? StringAlignment.Center : h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = v == VertAlignment.Top ? StringAlignment.Near : v == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (w != WordWrap.Wrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            switch (t)
            {
                case Trimming.None: format.Trimming = StringTrimming.None; break;
                case Trimming.Word: format.Trimming = StringTrimming.Word; break;
                case Trimming.EllipsisCharacter: format.Trimming = StringTrimming.EllipsisCharacter; break;
                case Trimming.EllipsisWord: format.Trimming = StringTrimming.EllipsisWord; break;
                case Trimming.EllipsisPath: format.Trimming = StringTrimming.EllipsisPath; break;
                default: format.Trimming = StringTrimming.Character; break;
            }
            return format;
        }

        public static ContentAlignment ToContentAlignment(HorzAlignment h, VertAlignment v)
        {
            int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
            int row = v == VertAlignment.Top ? 0 : v == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }

        public void Assign(AppearanceOptions source)
        {
            if (source == null) return;
            UseFont = source.UseFont;
            UseForeColor = source.UseForeColor;
            UseBackColor = source.UseBackColor;
            UseBorderColor = source.UseBorderColor;
            UseTextOptions = source.UseTextOptions;
            UseImage = source.UseImage;
        }
    }

    public class AppearanceObject : IDisposable
    {
        private Font _font;
        private Color _foreColor;
        private Color _backColor;
        private Color _backColor2;
        private Color _borderColor;
        private Image _image;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public AppearanceObject(AppearanceObject source) : this()
        {
            Assign(source);
        }

        public static Font DefaultFont { get; set; } = Control.DefaultFont;
        public static AppearanceObject ControlAppearance { get; } = new AppearanceObject();

        public event EventHandler Changed;
        public event EventHandler PaintChanged;
        public event EventHandler SizeChanged;

        public string Name { get; set; }
        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }
        public LinearGradientMode GradientMode { get; set; }
        /// <summary>
        /// In this stub, FontSizeDelta and FontStyleDelta are only stored and copied by Assign; the
        /// Font getter does not apply them. DevExpress enlarges or restyles the effective font by
        /// these deltas.
        /// </summary>
        public int FontSizeDelta { get; set; }
        public FontStyle FontStyleDelta { get; set; }

        public Font Font
        {
            get { return _font ?? DefaultFont; }
            set { if (Equals(_font, value)) return; _font = value; Options.UseFont = value != null; OnChanged(true); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { if (Equals(_foreColor, value)) return; _foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(false); }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { if (Equals(_backColor, value)) return; _backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(false); }
        }

        public Color BackColor2
        {
            get { return _backColor2; }
            set { if (Equals(_backColor2, value)) return; _backColor2 = value; OnChanged(false); }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { if (Equals(_borderColor, value)) return; _borderColor = value; Options.UseBorderColor = !value.IsEmpty; OnChanged(false); }
        }

        public Image Image
        {
            get { return _image; }
            set { if (Equals(_image, value)) return; _image = value; Options.UseImage = value != null; OnChanged(false); }
        }

        public Color GetForeColor()
        {
            return _foreColor.IsEmpty ? SystemColors.ControlText : _foreColor;
        }

        public Color GetBackColor()
        {
            return _backColor.IsEmpty ? SystemColors.Control : _backColor;
        }

        public Font GetFont()
        {
            return Font;
        }

        public Brush GetForeBrush(GraphicsCache cache)
        {
            return cache.GetSolidBrush(GetForeColor());
        }

        public Brush GetBackBrush(GraphicsCache cache)
        {
            return cache.GetSolidBrush(GetBackColor());
        }

        /// <summary>
        /// This overload ignores the rectangle, BackColor2 and GradientMode and returns the same
        /// solid brush as the one-argument overload. DevExpress returns a gradient brush over the
        /// rectangle when a second back colour is set.
        /// </summary>
        public Brush GetBackBrush(GraphicsCache cache, Rectangle rect)
        {
            return GetBackBrush(cache);
        }

        public TextOptions GetTextOptions()
        {
            return TextOptions;
        }

        public StringFormat GetStringFormat()
        {
            return TextOptions.GetStringFormat();
        }

        public StringFormat GetStringFormat(TextOptions defaultOptions)
        {
            return TextOptions.GetStringFormat(defaultOptions);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            DrawString(cache, text, bounds, GetForeBrush(cache), GetStringFormat());
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush foreBrush)
        {
            DrawString(cache, text, bounds, foreBrush, GetStringFormat());
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
        {
            DrawString(cache, text, bounds, GetForeBrush(cache), format);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush foreBrush, StringFormat format)
        {
            cache.Graphics.DrawString(text ?? string.Empty, Font, foreBrush, bounds, format);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Font font, Brush foreBrush, StringFormat format)
        {
            cache.Graphics.DrawString(text ?? string.Empty, font ?? Font, foreBrush, bounds, format);
        }

        public void DrawBackground(Graphics graphics, GraphicsCache cache, Rectangle bounds)
        {
            graphics.FillRectangle(GetBackBrush(cache), bounds);
        }

        public void DrawBackground(GraphicsCache cache, Rectangle bounds)
        {
            cache.Graphics.FillRectangle(GetBackBrush(cache), bounds);
        }

        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            DrawBackground(cache, bounds);
        }

        public SizeF CalcTextSize(Graphics g, string text, int width)
        {
            return g.MeasureString(text ?? string.Empty, Font, width <= 0 ? int.MaxValue : width, GetStringFormat());
        }

        public SizeF CalcTextSize(Graphics g, StringFormat format, string text, int width)
        {
            return g.MeasureString(text ?? string.Empty, Font, width <= 0 ? int.MaxValue : width, format);
        }

        public SizeF CalcTextSize(GraphicsCache cache, string text, int width)
        {
            return CalcTextSize(cache.Graphics, text, width);
        }

        public Size CalcDefaultTextSize(Graphics g)
        {
            return Size.Ceiling(g.MeasureString("Wg", Font));
        }

        public Size CalcDefaultTextSize()
        {
            return TextRenderer.MeasureText("Wg", Font);
        }

        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            _font = source._font;
            _foreColor = source._foreColor;
            _backColor = source._backColor;
            _backColor2 = source._backColor2;
            _borderColor = source._borderColor;
            _image = source._image;
            GradientMode = source.GradientMode;
            FontSizeDelta = source.FontSizeDelta;
            FontStyleDelta = source.FontStyleDelta;
            Options.Assign(source.Options);
            TextOptions.Assign(source.TextOptions);
            OnChanged(true);
        }

        public void Combine(AppearanceObject source)
        {
            if (source == null) return;
            if (!Options.UseFont && source.Options.UseFont) Font = source.Font;
            if (!Options.UseForeColor && source.Options.UseForeColor) ForeColor = source.ForeColor;
            if (!Options.UseBackColor && source.Options.UseBackColor) BackColor = source.BackColor;
            if (!Options.UseTextOptions && source.Options.UseTextOptions) TextOptions.Assign(source.TextOptions);
        }

        public void Reset()
        {
            Assign(new AppearanceObject());
        }

        public AppearanceObject Clone()
        {
            return new AppearanceObject(this);
        }

        public void Dispose()
        {
        }

        protected void OnChanged(bool size)
        {
            Changed?.Invoke(this, EventArgs.Empty);
            PaintChanged?.Invoke(this, EventArgs.Empty);
            if (size) SizeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum ImageAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Tile, Stretch, ZoomInside, ZoomOutside }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;
        public IFormatProvider Format { get; set; }

        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (!string.IsNullOrEmpty(FormatString))
            {
                try
                {
                    if (FormatString.Contains("{")) return string.Format(Format, FormatString, value);
                    if (value is IFormattable formattable) return formattable.ToString(FormatString, Format);
                }
                catch (FormatException)
                {
                }
            }
            return Format != null && value is IFormattable f ? f.ToString(null, Format) : value.ToString();
        }

        public void Assign(FormatInfo info)
        {
            if (info == null) return;
            FormatType = info.FormatType;
            FormatString = info.FormatString;
            Format = info.Format;
        }
    }

    public class ImageCollection : Component, IList
    {
        private readonly List<Image> _images = new List<Image>();
        private readonly List<string> _keys = new List<string>();

        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollection Images { get { return this; } }
        public int Count { get { return _images.Count; } }

        public Image this[int index] { get { return index >= 0 && index < _images.Count ? _images[index] : null; } }
        public Image this[string key] { get { int i = _keys.IndexOf(key); return i < 0 ? null : _images[i]; } }

        public int Add(Image image) { return Add(image, string.Empty); }
        public int Add(Image image, string key) { _images.Add(image); _keys.Add(key ?? string.Empty); return _images.Count - 1; }
        public void AddImage(Image image, string name) { Add(image, name); }
        public void SetKeyName(int index, string name) { while (_keys.Count <= index) _keys.Add(string.Empty); _keys[index] = name; }
        public int IndexOf(string key) { return _keys.IndexOf(key); }
        public void Clear() { _images.Clear(); _keys.Clear(); }
        public void RemoveAt(int index) { _images.RemoveAt(index); _keys.RemoveAt(index); }
        public IEnumerator GetEnumerator() { return _images.GetEnumerator(); }

        public static Image GetImageListImage(object images, int index)
        {
            if (images is ImageCollection c) return c[index];
            if (images is ImageList l) return index >= 0 && index < l.Images.Count ? l.Images[index] : null;
            return null;
        }

        object IList.this[int index] { get { return this[index]; } set { _images[index] = (Image)value; } }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        int IList.Add(object value) { return Add((Image)value); }
        bool IList.Contains(object value) { return _images.Contains(value as Image); }
        int IList.IndexOf(object value) { return _images.IndexOf(value as Image); }
        void IList.Insert(int index, object value) { _images.Insert(index, (Image)value); _keys.Insert(index, string.Empty); }
        void IList.Remove(object value) { int i = _images.IndexOf(value as Image); if (i >= 0) RemoveAt(i); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)_images).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
    }


    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public bool IsHMouseWheel { get; set; }

        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

}
