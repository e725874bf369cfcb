// Stand-in for the DevExpress WinForms suite: DevExpress.XtraEditors forms, base controls, labels, buttons and panels.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    [AttributeUsage(AttributeTargets.All)]
    public class DXCategoryAttribute : CategoryAttribute
    {
        public DXCategoryAttribute(string category) : base(category) { }
    }

    public static class CategoryName
    {
        public const string Appearance = "Appearance";
        public const string Behavior = "Behavior";
        public const string Properties = "Properties";
        public const string Data = "Data";
        public const string Events = "Events";
        public const string Layout = "Layout";
        public const string Format = "Format";
        public const string Options = "Options";
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum PopupFilterMode { Default, StartsWith, Contains }
    public enum FormBorderEffect { Default, None, Shadow, Glow }

    public class ListItemActionInfo
    {
        public ListItemActionInfo(object item, int index) { Item = item; Index = index; }
        public object Item { get; }
        public int Index { get; }
    }

    public class ShowDropDownControlEventArgs : EventArgs
    {
        public ShowDropDownControlEventArgs(object dropDownControl) { DropDownControl = dropDownControl; }
        public object DropDownControl { get; set; }
    }

    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelLineOrientation { Default, Horizontal, Vertical }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public class XtraForm : Form, ISkinProvider
    {
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; }
        /// <summary>
        /// AllowFormSkin and FormBorderEffect are only stored. The window keeps its standard
        /// Windows frame, unlike the DevExpress XtraForm, which can draw a skinned title bar and a
        /// shadow or glow border.
        /// </summary>
        public bool AllowFormSkin { get; set; } = true;
        public FormBorderEffect FormBorderEffect { get; set; }
        public bool CloseBox { get; set; } = true;

        public Size MinimumClientSize
        {
            get { return MinimumSize.IsEmpty ? Size.Empty : MinimumSize - (Size - ClientSize); }
            set { MinimumSize = value.IsEmpty ? Size.Empty : value + (Size - ClientSize); }
        }

        public Size MaximumClientSize
        {
            get { return MaximumSize.IsEmpty ? Size.Empty : MaximumSize - (Size - ClientSize); }
            set { MaximumSize = value.IsEmpty ? Size.Empty : value + (Size - ClientSize); }
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 0x0112, SC_CLOSE = 0xF060;
            // With CloseBox off, only the SC_CLOSE system command is swallowed, so Alt+F4 and the
            // close button do nothing while the button itself stays on the title bar; the
            // DevExpress XtraForm hides the button.
            if (!CloseBox && m.Msg == WM_SYSCOMMAND && ((int)m.WParam & 0xFFF0) == SC_CLOSE) return;
            base.WndProc(ref m);
        }
        string ISkinProvider.SkinName { get { return LookAndFeel.ActiveSkinName; } }
    }

    public class XtraUserControl : UserControl, ISkinProvider
    {
        public XtraUserControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; }
        string ISkinProvider.SkinName { get { return LookAndFeel.ActiveSkinName; } }

        private bool _loaded;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance
        {
            get
            {
                if (_appearance == null)
                {
                    _appearance = new AppearanceObject();
                    _appearance.Changed += (s, e) =>
                    {
                        if (_appearance.Options.UseBackColor) BackColor = _appearance.BackColor;
                        if (_appearance.Options.UseForeColor) ForeColor = _appearance.ForeColor;
                        if (_appearance.Options.UseFont) Font = _appearance.Font;
                    };
                }
                return _appearance;
            }
        }

        private AppearanceObject _appearance;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_loaded) return;
            _loaded = true;
            OnFirstLoad();
        }

        protected virtual void OnFirstLoad()
        {
        }
    }

    public class XtraScrollableControl : ScrollableControl, ISkinProvider, ISupportInitialize
    {
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }

        public XtraScrollableControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            AutoScroll = true;
            SetStyle(ControlStyles.ContainerControl, true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        string ISkinProvider.SkinName { get { return LookAndFeel.ActiveSkinName; } }

        protected void SetOffset(int deltaX, int deltaY)
        {
            var p = AutoScrollPosition;
            AutoScrollPosition = new Point(-p.X + deltaX, -p.Y + deltaY);
        }
    }

    public class BaseControl : Control, ISkinProvider, ISupportInitialize
    {
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }

        private BaseControlPainter _painter;
        private string _toolTip;
        private StyleController _styleController;

        public BaseControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            LookAndFeel.StyleChanged += (s, e) => LayoutChanged();
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; }

        public virtual StyleController StyleController
        {
            get { return _styleController; }
            set { _styleController = value; OnStyleControllerChanged(); }
        }

        public virtual string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; UpdateToolTip(); }
        }

        /// <summary>
        /// One WinForms ToolTip serves every BaseControl and each control's children, whereas
        /// DevExpress shows these hints through its own ToolTipController.
        /// </summary>
        internal static readonly ToolTip SharedToolTip = new ToolTip();

        protected bool IsDisposing { get; private set; }

        protected override void Dispose(bool disposing)
        {
            IsDisposing = true;
            base.Dispose(disposing);
        }

        public BaseControlPainter Painter
        {
            get { return _painter ?? (_painter = CreatePainter()); }
        }

        public virtual Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }

        public virtual void LayoutChanged()
        {
            _painter = null;
            Invalidate();
        }

        string ISkinProvider.SkinName { get { return LookAndFeel.ActiveSkinName; } }

        protected virtual BaseControlPainter CreatePainter()
        {
            return new BaseControlPainter();
        }

        protected virtual void OnPropertiesChanged()
        {
            LayoutChanged();
        }

        protected virtual void OnStyleControllerChanged()
        {
            if (_styleController == null) return;
            // Only the controller's LookAndFeel is copied. Its appearances and its border, button
            // and popup styles never reach the control, and its later PropertiesChanged events are
            // not handled, whereas DevExpress applies a StyleController's settings to the editors
            // linked to it.
            if (_styleController.LookAndFeel != null) LookAndFeel.Assign(_styleController.LookAndFeel);
            LayoutChanged();
        }

        protected void UpdateToolTip()
        {
            SharedToolTip.SetToolTip(this, _toolTip);
            foreach (Control c in Controls) SharedToolTip.SetToolTip(c, _toolTip);
        }
    }

    public class BaseStyleControl : BaseControl
    {
        private BaseStyleControlViewInfo _viewInfo;
        private BorderStyles _borderStyle = BorderStyles.Default;

        private readonly AppearanceObject _appearance;

        public BaseStyleControl()
        {
            _appearance = CreateAppearance();
            _appearance.Changed += (s, e) => OnAppearanceChanged();
        }

        protected virtual AppearanceObject CreateAppearance()
        {
            return new AppearanceObject();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance { get { return _appearance; } }

        public virtual BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; LayoutChanged(); }
        }

        public BaseStyleControlViewInfo ViewInfo
        {
            get { return _viewInfo ?? (_viewInfo = CreateViewInfo()); }
        }

        protected virtual BaseStyleControlViewInfo CreateViewInfo()
        {
            return new BaseStyleControlViewInfo(this);
        }

        public override void LayoutChanged()
        {
            _viewInfo = null;
            base.LayoutChanged();
        }

        protected virtual void OnAppearanceChanged()
        {
            if (Appearance.Options.UseFont) base.Font = Appearance.Font;
            if (Appearance.Options.UseForeColor) base.ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor) base.BackColor = Appearance.BackColor;
            Invalidate();
        }
    }

    public class LabelControlAppearanceObject : AppearanceObject
    {
        public ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleLeft;
        public Image DisabledImage { get; set; }
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }
        public ImageCollection ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public class LabelControl : BaseStyleControl
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private bool _allowHtmlString;
        private bool _hot;
        private bool _pressed;

        public event EventHandler SizeableChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new LabelControlAppearanceObject Appearance { get { return (LabelControlAppearanceObject)base.Appearance; } }

        protected override AppearanceObject CreateAppearance()
        {
            return new LabelControlAppearanceObject();
        }

        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public int IndentBetweenImageAndText { get; set; } = 3;
        public ImageCollection HtmlImages { get; set; }
        public bool AutoEllipsis { get; set; }

        protected void RaiseSizeableChanged()
        {
            AdjustSize();
            SizeableChanged?.Invoke(this, EventArgs.Empty);
        }

        protected Image CurrentImage
        {
            get
            {
                var a = Appearance;
                if (!Enabled && a.DisabledImage != null) return a.DisabledImage;
                if (_pressed && a.PressedImage != null) return a.PressedImage;
                if (_hot && a.HoverImage != null) return a.HoverImage;
                return a.Image ?? ImageCollection.GetImageListImage(a.ImageList, a.ImageIndex);
            }
        }

        protected override void OnMouseEnter(EventArgs e) { _hot = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hot = false; _pressed = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { _pressed = e.Button == MouseButtons.Left; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { _pressed = false; Invalidate(); base.OnMouseUp(e); }

        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            BackColor = Color.Transparent;
            base.AutoSize = true;
        }

        public event HyperlinkClickEventHandler HyperlinkClick;

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; base.AutoSize = RealAutoSizeMode != LabelAutoSizeMode.None; AdjustSize(); }
        }

        public virtual LabelAutoSizeMode RealAutoSizeMode
        {
            get { return autoSizeMode == LabelAutoSizeMode.Default ? LabelAutoSizeMode.Horizontal : autoSizeMode; }
        }

        public bool AllowHtmlString
        {
            get { return _allowHtmlString; }
            set { _allowHtmlString = value; Invalidate(); }
        }

        public Image ImageOptionsImage { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public bool LineVisible { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public Color LineColor { get; set; }
        public bool ShowLineShadow { get; set; }
        public bool UseMnemonic { get; set; } = true;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; if (!value) autoSizeMode = LabelAutoSizeMode.None; AdjustSize(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; AdjustSize(); Invalidate(); }
        }

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new LabelControlViewInfo(this);
        }

        protected override BaseControlPainter CreatePainter()
        {
            return new LabelControlPainter();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var text = DisplayText;
            var font = Font;
            var image = CurrentImage;
            var imageSize = image != null ? new Size(image.Width + (string.IsNullOrEmpty(text) ? 0 : IndentBetweenImageAndText), image.Height) : Size.Empty;
            Size textSize;
            if (RealAutoSizeMode == LabelAutoSizeMode.Vertical)
            {
                int width = proposedSize.Width > 0 && proposedSize.Width < int.MaxValue / 2 ? proposedSize.Width : Width;
                textSize = TextRenderer.MeasureText(text, font, new Size(Math.Max(1, width - Padding.Horizontal - imageSize.Width), int.MaxValue), TextFormatFlags.WordBreak);
                return ClampToMinMax(new Size(width, Math.Max(textSize.Height, imageSize.Height) + Padding.Vertical));
            }
            textSize = string.IsNullOrEmpty(text) ? new Size(0, font.Height) : TextRenderer.MeasureText(text, font);
            return ClampToMinMax(new Size(textSize.Width + imageSize.Width + Padding.Horizontal, Math.Max(textSize.Height, imageSize.Height) + Padding.Vertical));
        }

        /// <summary>A preferred size kept within MinimumSize and MaximumSize, as Control.GetPreferredSize keeps it.</summary>
        private Size ClampToMinMax(Size size)
        {
            if (MaximumSize.Width > 0) size.Width = Math.Min(size.Width, MaximumSize.Width);
            if (MaximumSize.Height > 0) size.Height = Math.Min(size.Height, MaximumSize.Height);
            return new Size(Math.Max(size.Width, MinimumSize.Width), Math.Max(size.Height, MinimumSize.Height));
        }

        public override Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }

        protected string DisplayText
        {
            // With AllowHtmlString on, every tag is removed and the remaining text is drawn plain;
            // DevExpress renders the markup itself, with bold, colors, sizes and clickable links.
            get { return AllowHtmlString ? StripHtml(Text) : Text ?? string.Empty; }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustSize();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            AdjustSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bounds = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
            var image = CurrentImage;
            if (image != null)
            {
                bool right = ImageAlignToText == ImageAlignToText.RightCenter || ImageAlignToText == ImageAlignToText.RightTop || ImageAlignToText == ImageAlignToText.RightBottom;
                int indent = string.IsNullOrEmpty(Text) ? 0 : IndentBetweenImageAndText;
                var imageRect = new Rectangle(right ? bounds.Right - image.Width : bounds.X, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                if (string.IsNullOrEmpty(Text))
                {
                    var a = Appearance.ImageAlign;
                    int x = a == ContentAlignment.TopLeft || a == ContentAlignment.MiddleLeft || a == ContentAlignment.BottomLeft ? bounds.X
                        : a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight ? bounds.Right - image.Width
                        : bounds.X + (bounds.Width - image.Width) / 2;
                    imageRect = new Rectangle(x, imageRect.Y, image.Width, image.Height);
                }
                e.Graphics.DrawImage(image, imageRect);
                bounds = right ? new Rectangle(bounds.X, bounds.Y, Math.Max(0, bounds.Width - image.Width - indent), bounds.Height)
                    : new Rectangle(bounds.X + image.Width + indent, bounds.Y, Math.Max(0, bounds.Width - image.Width - indent), bounds.Height);
            }
            var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter;
            var h = Appearance.TextOptions.HAlignment;
            if (h == HorzAlignment.Center) flags = (flags & ~TextFormatFlags.Left) | TextFormatFlags.HorizontalCenter;
            else if (h == HorzAlignment.Far) flags = (flags & ~TextFormatFlags.Left) | TextFormatFlags.Right;
            var v = Appearance.TextOptions.VAlignment;
            if (v == VertAlignment.Top) flags = (flags & ~TextFormatFlags.VerticalCenter) | TextFormatFlags.Top;
            else if (v == VertAlignment.Bottom) flags = (flags & ~TextFormatFlags.VerticalCenter) | TextFormatFlags.Bottom;
            if (RealAutoSizeMode == LabelAutoSizeMode.Vertical || Appearance.TextOptions.WordWrap == WordWrap.Wrap) flags |= TextFormatFlags.WordBreak;
            if (AutoEllipsis || Appearance.TextOptions.Trimming == Trimming.EllipsisCharacter || Appearance.TextOptions.Trimming == Trimming.EllipsisWord) flags |= TextFormatFlags.EndEllipsis;
            if (!UseMnemonic) flags |= TextFormatFlags.NoPrefix;
            var color = Enabled ? ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, DisplayText, Font, bounds, color, flags);
            // The line is always horizontal, through the middle of the text bounds, starts 4
            // pixels after the measured text and appears only when there is text. LineOrientation
            // and ShowLineShadow are not read, unlike DevExpress, which also draws vertical and
            // shadowed lines.
            if (LineVisible && !string.IsNullOrEmpty(Text))
            {
                var textWidth = TextRenderer.MeasureText(DisplayText, Font).Width;
                int y = bounds.Y + bounds.Height / 2;
                using (var pen = new Pen(LineColor.IsEmpty ? SystemColors.ControlDark : LineColor))
                    e.Graphics.DrawLine(pen, bounds.X + textWidth + 4, y, bounds.Right, y);
            }
        }

        /// <summary>
        /// HyperlinkClick fires for the first href in the text, and at most that one link, when the
        /// label is clicked anywhere; DevExpress raises it only when the click hits the link's
        /// text.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (AllowHtmlString && HyperlinkClick != null && Text != null)
            {
                int start = Text.IndexOf("<href", StringComparison.OrdinalIgnoreCase);
                if (start < 0) return;
                int gt = Text.IndexOf('>', start);
                int end = Text.IndexOf("</href>", StringComparison.OrdinalIgnoreCase);
                if (gt < 0 || end < gt) return;
                var link = Text.Substring(start + 5, gt - start - 5).Trim(' ', '=', '"');
                HyperlinkClick(this, new HyperlinkClickEventArgs { Link = link, Text = Text.Substring(gt + 1, end - gt - 1), MouseArgs = e });
            }
        }

        protected void AdjustSize()
        {
            if (AutoSize && RealAutoSizeMode != LabelAutoSizeMode.None)
            {
                var size = GetPreferredSize(new Size(Width, 0));
                if (RealAutoSizeMode == LabelAutoSizeMode.Vertical) Height = size.Height;
                else Size = size;
            }
        }

        internal static string StripHtml(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('<') < 0) return text ?? string.Empty;
            var sb = new System.Text.StringBuilder(text.Length);
            bool inTag = false;
            foreach (char c in text)
            {
                if (c == '<') inTag = true;
                else if (c == '>' && inTag) inTag = false;
                else if (!inTag) sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public class StyleController : Component, ISkinProvider
    {
        public StyleController() { LookAndFeel = new UserLookAndFeel(this); }
        public StyleController(IContainer container) : this() { container?.Add(this); }

        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDownHeader { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles ButtonsStyle { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }
        string ISkinProvider.SkinName { get { return LookAndFeel.ActiveSkinName; } }

        public event EventHandler PropertiesChanged;

        public void BeginInit() { }
        public void EndInit() { }

        public void Changed()
        {
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BaseButton : BaseStyleControl, IButtonControl
    {
        private bool _pressed;
        private bool _hot;

        public BaseButton()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
            TabStop = true;
        }

        public DialogResult DialogResult { get; set; }
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public virtual Image Image { get { return Appearance.Image; } set { Appearance.Image = value; Invalidate(); } }
        public object ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public ImageLocation ImageLocation { get; set; }
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public ButtonStyles ButtonStyle { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }

        public new BaseButtonViewInfo ViewInfo { get { return (BaseButtonViewInfo)base.ViewInfo; } }
        public Size ImageSize { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; } = -1;

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new BaseButtonViewInfo(this);
        }

        public void NotifyDefault(bool value) { }

        public void PerformClick()
        {
            if (CanSelect || Enabled) OnClick(EventArgs.Empty);
        }

        protected virtual Image CurrentImage
        {
            get
            {
                if (Appearance.Image != null) return Appearance.Image;
                return ImageCollection.GetImageListImage(ImageList, ImageIndex);
            }
        }

        protected bool IsPressed { get { return _pressed; } }
        protected bool IsHot { get { return _hot; } }

        protected override void OnClick(EventArgs e)
        {
            if (!Enabled) return;
            var form = FindForm();
            if (form != null && DialogResult != DialogResult.None) form.DialogResult = DialogResult;
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter) PerformClick();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) { _pressed = true; if (AllowFocus) Focus(); Invalidate(); }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e) { _hot = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hot = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var text = Text ?? string.Empty;
            var textSize = text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(text, Font);
            var image = CurrentImage;
            int w = textSize.Width + (image != null ? image.Width + (text.Length > 0 ? 4 : 0) : 0) + 16;
            int h = Math.Max(textSize.Height, image?.Height ?? 0) + 8;
            return new Size(Math.Max(w, 23), Math.Max(h, 23));
        }

        public override Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }

        protected virtual bool DrawChecked { get { return false; } }

        /// <summary>
        /// Painting uses the Windows ButtonRenderer and ControlPaint rather than DevExpress skins.
        /// AppearanceHovered, AppearancePressed, AppearanceDisabled, ImageLocation,
        /// ImageToTextAlignment and ImageToTextIndent have no effect, and the image always sits to
        /// the left of the centered content.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var r = ClientRectangle;
            var state = !Enabled ? ButtonState.Inactive : _pressed || DrawChecked ? ButtonState.Pushed : ButtonState.Normal;
            if (BackColor == Color.Transparent || ButtonStyle == ButtonStyles.NoBorder || BorderStyle == BorderStyles.NoBorder)
            {
                if (_hot && Enabled && BorderStyle != BorderStyles.NoBorder) ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                if (DrawChecked) ControlPaint.DrawBorder(e.Graphics, r, SystemColors.Highlight, ButtonBorderStyle.Solid);
            }
            else
            {
                ButtonRenderer.DrawButton(e.Graphics, r, state == ButtonState.Pushed ? System.Windows.Forms.VisualStyles.PushButtonState.Pressed : !Enabled ? System.Windows.Forms.VisualStyles.PushButtonState.Disabled : _hot ? System.Windows.Forms.VisualStyles.PushButtonState.Hot : System.Windows.Forms.VisualStyles.PushButtonState.Normal);
                if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty)
                {
                    var inner = r;
                    inner.Inflate(-2, -2);
                    using (var brush = new SolidBrush(Appearance.BackColor)) e.Graphics.FillRectangle(brush, inner);
                }
            }
            var image = CurrentImage;
            var text = Text ?? string.Empty;
            var textSize = text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(text, Font);
            int total = textSize.Width + (image != null ? image.Width + (text.Length > 0 ? 4 : 0) : 0);
            int x = r.X + Math.Max(2, (r.Width - total) / 2);
            if (image != null)
            {
                var ir = new Rectangle(x, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                if (Enabled) e.Graphics.DrawImage(image, ir);
                else ControlPaint.DrawImageDisabled(e.Graphics, image, ir.X, ir.Y, BackColor);
                x += image.Width + 4;
            }
            if (text.Length > 0)
            {
                var tr = new Rectangle(x, r.Y, Math.Max(0, r.Right - x - 2), r.Height);
                TextRenderer.DrawText(e.Graphics, text, Font, tr, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            if (Focused && ShowFocusRectangle != DefaultBoolean.False)
            {
                var fr = r;
                fr.Inflate(-3, -3);
                ControlPaint.DrawFocusRectangle(e.Graphics, fr);
            }
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    }

    public class SimpleButton : BaseButton
    {
        public SimpleButton()
        {
            Size = new Size(75, 23);
        }

        /// <summary>
        /// Each read makes a new wrapper that passes only Image and Location through to the button;
        /// DevExpress returns one persistent options object that also carries settings such as
        /// image lists and indices.
        /// </summary>
        public SimpleButtonImageOptions ImageOptions { get { return new SimpleButtonImageOptions(this); } }
        public bool AutoWidthInLayoutControl { get; set; }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; if (value) Size = CalcBestSize(); }
        }
    }

    public class SimpleButtonImageOptions
    {
        private readonly BaseButton _owner;
        internal SimpleButtonImageOptions(BaseButton owner) { _owner = owner; }
        public Image Image { get { return _owner.Image; } set { _owner.Image = value; } }
        public ImageLocation Location { get { return _owner.ImageLocation; } set { _owner.ImageLocation = value; } }
    }

    public class CheckButton : SimpleButton
    {
        private bool _checked;

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                Invalidate();
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }

        protected override bool DrawChecked { get { return _checked; } }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (_checked && GroupIndex >= 0 && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    var other = c as CheckButton;
                    if (other != null && other != this && other.GroupIndex == GroupIndex) other.Checked = false;
                }
            }
            CheckedChanged?.Invoke(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!Enabled) return;
            if (!_checked || GroupIndex < 0 || AllowAllUnchecked) Checked = !_checked;
            base.OnClick(e);
        }
    }

    public enum DropDownArrowStyle { Default, SplitButton, Show, Hide }

    public class DropDownButton : SimpleButton
    {
        private const int ArrowWidth = 16;

        public event EventHandler ArrowButtonClick;
        public event ShowDropDownControlEventHandler ShowDropDownControl;

        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool ActAsDropDown { get; set; } = true;
        public object MenuManager { get; set; }
        public bool IsOpened { get; private set; }

        /// <summary>
        /// Only an IDXDropDownControl or a ContextMenuStrip opens. The XtraBars PopupMenu here is
        /// neither, so assigning one shows nothing, whereas in DevExpress a PopupMenu is the usual
        /// drop-down. IsOpened is true only during the Show call and not while the menu stays open,
        /// unlike in DevExpress.
        /// </summary>
        public void ShowDropDown()
        {
            var args = new ShowDropDownControlEventArgs(DropDownControl);
            ShowDropDownControl?.Invoke(this, args);
            if (ShowDropDownControl != null && args.DropDownControl == null) return;
            var menu = DropDownControl as DevExpress.Utils.Menu.IDXDropDownControl;
            if (menu != null)
            {
                IsOpened = true;
                menu.Show(null, this, new Point(0, Height));
                IsOpened = false;
                return;
            }
            var strip = DropDownControl as ContextMenuStrip;
            if (strip != null) strip.Show(this, new Point(0, Height));
        }

        public void HideDropDown()
        {
            var menu = DropDownControl as DevExpress.Utils.Menu.IDXDropDownControl;
            menu?.Hide();
            IsOpened = false;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var size = base.GetPreferredSize(proposedSize);
            return DropDownArrowStyle == DropDownArrowStyle.Hide ? size : new Size(size.Width + ArrowWidth, size.Height);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left || !Enabled) return;
            bool onArrow = DropDownArrowStyle != DropDownArrowStyle.Hide && e.X >= Width - ArrowWidth;
            if (onArrow || (ActAsDropDown && DropDownArrowStyle == DropDownArrowStyle.Hide) || DropDownArrowStyle == DropDownArrowStyle.Show)
            {
                ArrowButtonClick?.Invoke(this, EventArgs.Empty);
                ShowDropDown();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            var p = PointToClient(Cursor.Position);
            bool onArrow = DropDownArrowStyle != DropDownArrowStyle.Hide && p.X >= Width - ArrowWidth;
            if (onArrow) return;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (DropDownArrowStyle == DropDownArrowStyle.Hide) return;
            int x = Width - ArrowWidth + 4, y = Height / 2 - 2;
            var pts = new[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 4) };
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText)) e.Graphics.FillPolygon(brush, pts);
            if (DropDownArrowStyle != DropDownArrowStyle.Show)
                e.Graphics.DrawLine(SystemPens.ControlDark, Width - ArrowWidth, 4, Width - ArrowWidth, Height - 4);
        }
    }

    public class PanelControl : Panel, IPanelControlOwner, ISkinProvider, ISupportInitialize
    {
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }

        private BorderStyles _borderStyle = BorderStyles.Default;
        private GroupObjectInfoArgs _viewInfo;
        private ObjectPainter _painter;

        public PanelControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            LookAndFeel.StyleChanged += (s, e) => OnChanged();
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnAppearanceChanged();
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance { get; }

        public Image ContentImage { get; set; }
        public ContentAlignment ContentImageAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool AllowTouchScroll { get; set; }
        public bool ShowCaption { get; set; }
        string ISkinProvider.SkinName { get { return LookAndFeel.ActiveSkinName; } }

        public new BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; OnChanged(); }
        }

        public GroupObjectInfoArgs ViewInfo
        {
            get
            {
                if (_viewInfo == null)
                {
                    _viewInfo = CreateViewInfoInstance();
                    CheckInfoCore(_viewInfo, false);
                }
                return _viewInfo;
            }
        }

        public ObjectPainter Painter
        {
            get { return _painter ?? (_painter = CreatePainter()); }
        }

        protected virtual GroupObjectInfoArgs CreateViewInfoInstance()
        {
            return new GroupObjectInfoArgs();
        }

        protected virtual ObjectPainter CreatePainter()
        {
            return new GroupObjectPainter(this);
        }

        protected virtual void CheckInfoCore(GroupObjectInfoArgs info, bool performLayout)
        {
            info.Bounds = ClientRectangle;
            info.Appearance = Appearance;
            info.ControlClientBounds = DisplayRectangle;
            info.ContentImage = ContentImage;
            info.ContentImageAlignment = ContentImageAlignment;
        }

        protected virtual void OnChanged()
        {
            _viewInfo = null;
            _painter = null;
            Invalidate();
        }

        protected virtual void OnAppearanceChanged()
        {
            if (Appearance.Options.UseBackColor) base.BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) base.ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseFont) base.Font = Appearance.Font;
            Invalidate();
        }

        protected virtual Size GetPreferredSizeCore(Size proposedSize)
        {
            return base.GetPreferredSize(proposedSize);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return GetPreferredSizeCore(proposedSize);
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                if (_borderStyle == BorderStyles.NoBorder) return r;
                r.Inflate(-1, -1);
                return r;
            }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            _viewInfo = null;
            base.OnResize(eventargs);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var info = ViewInfo;
            info.Bounds = ClientRectangle;
            if (ContentImage != null)
            {
                info.ContentImage = ContentImage;
                info.ContentImageAlignment = ContentImageAlignment;
                Rectangle r = Rectangle.Empty;
                var groupPainter = Painter as GroupObjectPainter;
                if (groupPainter != null) r = groupPainter.CalcContentImageRectangle(info);
                // When no GroupObjectPainter supplies a rectangle, the content image is drawn at
                // its own size from the top-left corner, whatever ContentImageAlignment says,
                // while DevExpress places the image by that alignment.
                if (r.IsEmpty) r = new Rectangle(Point.Empty, ContentImage.Size);
                e.Graphics.DrawImage(ContentImage, r);
            }
            // Every BorderStyle other than NoBorder draws the same 1-pixel rectangle, and
            // DisplayRectangle is inset by 1 to match; DevExpress varies the border with the style
            // and the skin.
            if (_borderStyle != BorderStyles.NoBorder && ClientSize.Width > 0 && ClientSize.Height > 0)
            {
                using (var pen = new Pen(Appearance.BorderColor.IsEmpty ? SystemColors.ControlDark : Appearance.BorderColor))
                    e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }

    public class GroupControl : PanelControl
    {
        /// <summary>
        /// The caption is always a 22-pixel strip along the top edge, and CaptionLocation is never
        /// read, unlike DevExpress, which can place the caption on any side.
        /// </summary>
        private const int CaptionHeight = 22;
        private bool _showCaption = true;

        public GroupControl()
        {
            AppearanceCaption = new AppearanceObject();
            AppearanceCaption.Changed += (s, e) => Invalidate();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceCaption { get; }
        public Locations CaptionLocation { get; set; }
        public Image CaptionImage { get; set; }

        public new bool ShowCaption
        {
            get { return _showCaption; }
            set { _showCaption = value; PerformLayout(); Invalidate(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                if (!_showCaption) return r;
                return new Rectangle(r.X, r.Y + CaptionHeight, r.Width, Math.Max(0, r.Height - CaptionHeight));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_showCaption) return;
            var r = new Rectangle(1, 1, Math.Max(0, Width - 2), CaptionHeight - 1);
            using (var brush = new SolidBrush(AppearanceCaption.Options.UseBackColor ? AppearanceCaption.BackColor : SystemColors.ControlLight))
                e.Graphics.FillRectangle(brush, r);
            int x = 6;
            if (CaptionImage != null)
            {
                e.Graphics.DrawImage(CaptionImage, x, r.Y + (r.Height - CaptionImage.Height) / 2);
                x += CaptionImage.Width + 4;
            }
            var font = AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font;
            var color = AppearanceCaption.Options.UseForeColor ? AppearanceCaption.ForeColor : ForeColor;
            TextRenderer.DrawText(e.Graphics, Text, font, new Rectangle(x, r.Y, r.Width - x, r.Height), color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class SplitGroupPanel : PanelControl
    {
        private int _minSize;

        internal SplitGroupPanel() { BorderStyle = BorderStyles.NoBorder; }

        internal Action<SplitGroupPanel> MinSizeChanged;

        public int MinSize
        {
            get { return _minSize; }
            set { _minSize = value; MinSizeChanged?.Invoke(this); }
        }
    }

    /// <summary>Raised while the splitter is dragged; CurrentPosition is where it would go, Cancel keeps it where it is.</summary>
    public class SplitMovingEventArgs : CancelEventArgs
    {
        public SplitMovingEventArgs(int currentPosition) { CurrentPosition = currentPosition; }
        public int CurrentPosition { get; private set; }
    }

    public delegate void SplitMovingEventHandler(object sender, SplitMovingEventArgs e);

    public class SplitContainerControl : BaseControl
    {
        private readonly SplitContainer _split;
        private SplitFixedPanel _fixedPanel = SplitFixedPanel.Panel1;
        private SplitContainerViewInfo _containerInfo;

        public SplitContainerControl()
        {
            // The control hosts a WinForms SplitContainer instead of drawing its own splitter, so
            // ShowSplitGlyph, AllowTouchScroll and BorderStyle are stored but have no visible
            // effect, unlike the skinned DevExpress splitter.
            SetStyle(ControlStyles.UserPaint, false);
            Panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            _split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = System.Windows.Forms.FixedPanel.Panel1 };
            _split.Panel1.Controls.Add(Panel1);
            _split.Panel2.Controls.Add(Panel2);
            _split.SplitterMoved += (s, e) => SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
            _split.SplitterMoving += (s, e) =>
            {
                var args = new SplitMovingEventArgs(_split.Orientation == Orientation.Vertical ? e.SplitX : e.SplitY);
                SplitterMoving?.Invoke(this, args);
                if (args.Cancel) e.Cancel = true;
            };
            Controls.Add(_split);
            Panel1.MinSizeChanged = p => { if (p.MinSize > 0) _split.Panel1MinSize = p.MinSize; };
            Panel2.MinSizeChanged = p => { if (p.MinSize > 0) _split.Panel2MinSize = p.MinSize; };
            Size = new Size(300, 200);
            ApplySplitterSize();
        }

        public event EventHandler SplitterPositionChanged;
        public event SplitMovingEventHandler SplitterMoving;
        public event EventHandler SplitGroupPanelCollapsed;

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public bool IsSplitterFixed { get { return _split.IsSplitterFixed; } set { _split.IsSplitterFixed = value; } }
        public bool ShowSplitGlyph { get; set; }
        public bool AllowTouchScroll { get; set; }
        public BorderStyles BorderStyle { get; set; }

        public SplitContainerViewInfo ContainerInfo
        {
            get { return _containerInfo ?? (_containerInfo = CreateContainerInfo()); }
        }

        public bool Horizontal
        {
            get { return _split.Orientation == Orientation.Vertical; }
            set { _split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; ApplySplitterSize(); }
        }

        public SplitFixedPanel FixedPanel
        {
            get { return _fixedPanel; }
            set
            {
                _fixedPanel = value;
                _split.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None;
            }
        }

        public int SplitterPosition
        {
            get { return _fixedPanel == SplitFixedPanel.Panel2 ? (Horizontal ? _split.Width : _split.Height) - _split.SplitterDistance - _split.SplitterWidth : _split.SplitterDistance; }
            set
            {
                int total = Horizontal ? _split.Width : _split.Height;
                int distance = _fixedPanel == SplitFixedPanel.Panel2 ? total - value - _split.SplitterWidth : value;
                try
                {
                    if (distance > 0 && distance < total) _split.SplitterDistance = distance;
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return _split.Panel1Collapsed ? SplitPanelVisibility.Panel2 : _split.Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; }
            set
            {
                _split.Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                _split.Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }

        public bool Collapsed
        {
            get { return PanelVisibility != SplitPanelVisibility.Both; }
            set
            {
                if (!value) PanelVisibility = SplitPanelVisibility.Both;
                else PanelVisibility = CollapsePanel == SplitCollapsePanel.Panel2 ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Panel2;
                SplitGroupPanelCollapsed?.Invoke(this, EventArgs.Empty);
            }
        }

        public SplitCollapsePanel CollapsePanel { get; set; }

        public int SplitterSize { get { return _split.SplitterWidth; } }

        protected virtual void OnPropertiesChanged()
        {
            ApplySplitterSize();
            Invalidate();
        }

        protected virtual SplitContainerViewInfo CreateContainerInfo()
        {
            return new SplitContainerViewInfo(this);
        }

        private void ApplySplitterSize()
        {
            _containerInfo = null;
            int size = ContainerInfo.SplitterSize;
            if (size > 0) _split.SplitterWidth = size;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplySplitterSize();
        }
    }

    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    public class SplitterControl : Splitter
    {
        public SplitterControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; }
        /// <summary>
        /// This is a plain WinForms Splitter, and neither LookAndFeel nor ShowSplitGlyph changes
        /// its look, unlike the skinned DevExpress SplitterControl, which draws its glyph.
        /// </summary>
        public bool ShowSplitGlyph { get; set; }
    }
}
