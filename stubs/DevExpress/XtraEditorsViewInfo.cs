// Stand-in for the DevExpress WinForms suite: DevExpress.XtraEditors view infos, painters and the editor registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>
    /// Models editor layout, painting and registration in a minimal form. View-info objects hold
    /// the bounds, client and content rectangles and the paint appearance; CalcViewInfo fills them
    /// from the owner control before painting, and Offset shifts them together. Painters read a
    /// ControlGraphicsInfoArgs whose ViewInfo is set only when the view info is an edit view info.
    /// The edit painter fills that content rectangle and then draws the display text.
    /// EditorRegistrationInfo.Default builds its registry on first access, mapping each editor name
    /// to its editor, repository item and view-info types and a painter, and creates those objects
    /// by reflection.
    /// </summary>
    public class BaseControlViewInfo
    {
        public BaseControlViewInfo() { }
        public BaseControlViewInfo(Control owner) { Owner = owner; }

        public Control Owner { get; }
        public Rectangle Bounds { get; set; }
        public Rectangle ClientRect { get; set; }
        public Rectangle ContentRect { get; set; }
        public ObjectState State { get; set; }
        public bool IsReady { get; set; }
        public bool Enabled { get; set; } = true;
        public bool AllowOverridedState { get; set; }
        public ObjectState OverridedState { get; set; }
        public GraphicsInfoState GInfo { get { return GraphicsInfo.Default; } }
        public virtual AppearanceObject PaintAppearance { get; } = new AppearanceObject();
        public AppearanceObject Appearance { get { return PaintAppearance; } }
        public TextOptions DefaultTextOptions { get; } = new TextOptions();

        public virtual void CalcViewInfo(Graphics g)
        {
            if (Owner != null) Bounds = Owner.ClientRectangle;
            CalcContentRect(Bounds);
            IsReady = true;
        }

        public virtual void Offset(int x, int y)
        {
            Bounds = new Rectangle(Bounds.X + x, Bounds.Y + y, Bounds.Width, Bounds.Height);
            ClientRect = new Rectangle(ClientRect.X + x, ClientRect.Y + y, ClientRect.Width, ClientRect.Height);
            ContentRect = new Rectangle(ContentRect.X + x, ContentRect.Y + y, ContentRect.Width, ContentRect.Height);
        }

        protected virtual void CalcContentRect(Rectangle bounds)
        {
            ClientRect = bounds;
            ContentRect = bounds;
        }

        protected virtual void UpdatePainters()
        {
        }

        public virtual object GetHtmlContext()
        {
            return null;
        }
    }

    public class BaseStyleControlViewInfo : BaseControlViewInfo
    {
        public BaseStyleControlViewInfo(BaseStyleControl owner) : base(owner)
        {
            OwnerControl = owner;
        }

        public BaseStyleControl OwnerControl { get; }
        public AppearanceObject Appearance { get { return OwnerControl?.Appearance; } }
        public BorderPainter BorderPainter { get; set; } = new BorderPainter();
    }

    public class BaseButtonViewInfo : BaseStyleControlViewInfo
    {
        public BaseButtonViewInfo(BaseButton owner) : base(owner) { }
        public ButtonObjectPainter ButtonPainter { get; } = new ButtonObjectPainter();
    }

    public class ButtonObjectPainter : ObjectPainter
    {
        public virtual int TextGlyphIndent { get { return 4; } }
    }

    public class LabelControlViewInfo : BaseStyleControlViewInfo
    {
        private LabelControlObjectPainter labelPainter = new LabelControlObjectPainter();

        public LabelControlViewInfo(BaseStyleControl owner) : base(owner)
        {
            UpdatePainters();
        }

        public new LabelControl OwnerControl { get { return base.OwnerControl as LabelControl; } }
        public LabelControlObjectPainter LabelPainter { get { return labelPainter; } }
        protected StringInfo StringInfo { get; set; }
        public string DisplayText { get { return OwnerControl?.Text; } }
        public Rectangle TextRect { get; set; }
        public Rectangle ImageRect { get; set; }
    }

    public class LabelInfoArgs : StyleObjectInfoArgs
    {
        public LabelInfoArgs() { }
        public LabelInfoArgs(LabelControlViewInfo viewInfo) { ViewInfo = viewInfo; }
        public LabelControlViewInfo ViewInfo { get; set; }
        public StringInfo StringInfo { get; set; }
        public Rectangle TextRect { get; set; }
        public string DisplayText { get; set; }
    }

    public class BaseEditViewInfo : BaseControlViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
            if (item != null) PaintAppearance.Assign(item.Appearance);
        }

        public RepositoryItem Item { get; }
        public BaseEdit OwnerEdit { get { return Item?.OwnerEdit; } }
        public object EditValue { get; set; }
        public virtual string DisplayText { get { return Item == null ? EditValue?.ToString() ?? string.Empty : Item.GetDisplayText(EditValue); } }
        public virtual bool AllowHtmlString { get { return Item != null && Item.AllowHtmlDraw == DefaultBoolean.True; } }
        public bool AllowDrawFocusRect { get; set; }
        public bool Focused { get; set; }
        public ErrorIconInfo ErrorIcon { get; set; }
        public string ErrorIconText { get; set; }
        public bool ShowErrorIcon { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public BorderPainter BorderPainter { get; set; } = new BorderPainter();
        public Rectangle BorderRect { get; set; }
        public bool IsInplace { get; set; }

        public virtual Size CalcBestFit(Graphics g)
        {
            var text = DisplayText ?? string.Empty;
            var size = Size.Ceiling(g.MeasureString(text.Length == 0 ? "W" : text, PaintAppearance.Font));
            return new Size(size.Width + 6, Math.Max(size.Height + 6, CalcMinHeight(g)));
        }

        public int CalcMinHeight(Graphics g)
        {
            return CalcMinHeightCore(g);
        }

        protected virtual int CalcMinHeightCore(Graphics g)
        {
            return PaintAppearance.Font.Height + 6;
        }

        public virtual void UpdateEditValue(object value)
        {
            EditValue = value;
        }
    }

    public class ErrorIconInfo
    {
        public Rectangle Bounds { get; set; }
        public Image Icon { get; set; }
    }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        protected Rectangle fMaskBoxRect;

        public TextEditViewInfo(RepositoryItem item) : base(item) { }

        public new RepositoryItemTextEdit Item { get { return base.Item as RepositoryItemTextEdit; } }
        protected StringInfo StringInfo { get; set; }
        public Rectangle MaskBoxRect { get { return fMaskBoxRect; } }
        public Rectangle ContextImageBounds { get; set; }

        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            var contextImageBounds = ContextImageBounds;
            fMaskBoxRect = CalcMaskBoxRect(ContentRect, ref contextImageBounds);
            ContextImageBounds = contextImageBounds;
        }

        protected virtual Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds)
        {
            var r = content;
            r.Inflate(-2, -2);
            return r;
        }

        public override void Offset(int x, int y)
        {
            base.Offset(x, y);
            fMaskBoxRect.Offset(x, y);
        }

        public override object GetHtmlContext()
        {
            return Item?.HtmlImages;
        }
    }

    public class ButtonEditViewInfo : TextEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }
        public new RepositoryItemButtonEdit Item { get { return base.Item as RepositoryItemButtonEdit; } }
        public List<EditorButtonObjectInfoArgs> LeftButtons { get; } = new List<EditorButtonObjectInfoArgs>();
        public List<EditorButtonObjectInfoArgs> RightButtons { get; } = new List<EditorButtonObjectInfoArgs>();
    }

    public class EditorButtonObjectInfoArgs : StyleObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject appearance) { Button = button; Appearance = appearance; }
        public EditorButton Button { get; }
    }

    public class PopupBaseEditViewInfo : ButtonEditViewInfo
    {
        public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class ComboBoxViewInfo : PopupBaseEditViewInfo
    {
        public ComboBoxViewInfo(RepositoryItem item) : base(item) { }
    }

    public class ImageComboBoxEditViewInfo : ComboBoxViewInfo
    {
        public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class LookUpEditViewInfo : PopupBaseEditViewInfo
    {
        public LookUpEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class GridLookUpEditBaseViewInfo : LookUpEditViewInfo
    {
        public GridLookUpEditBaseViewInfo(RepositoryItem item) : base(item) { }
    }

    public class DateEditViewInfo : PopupBaseEditViewInfo
    {
        public DateEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class MRUEditViewInfo : ComboBoxViewInfo
    {
        public MRUEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class BaseSpinEditViewInfo : ButtonEditViewInfo
    {
        public BaseSpinEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class ColorEditViewInfo : PopupBaseEditViewInfo
    {
        public ColorEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class MemoEditViewInfo : TextEditViewInfo
    {
        public MemoEditViewInfo(RepositoryItem item) : base(item) { }
        public new RepositoryItemMemoEdit Item { get { return base.Item as RepositoryItemMemoEdit; } }

        protected virtual Size CalcHtmlTextSize(GraphicsCache cache, string text, int maxWidth)
        {
            var info = StringPainter.Default.Calculate(new StringCalculateArgs(cache.Graphics, PaintAppearance, DefaultTextOptions, text, new Rectangle(0, 0, maxWidth, 0), null, GetHtmlContext()));
            return info.Bounds.Size;
        }

        public Size CalcTextSize(GraphicsCache cache, string text, int maxWidth)
        {
            return CalcHtmlTextSize(cache, text, maxWidth);
        }
    }

    public class BaseCheckObjectInfoArgs : CheckObjectInfoArgs
    {
        public string Caption { get; set; }
        public object HtmlContext { get; set; }
        public bool AllowHtmlString { get; set; }
        public Rectangle GlyphRect { get; set; }
        public Rectangle CaptionRect { get; set; }
    }

    public class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(RepositoryItem item) : base(item)
        {
            CheckInfo = new BaseCheckObjectInfoArgs();
        }

        public new RepositoryItemCheckEdit Item { get { return base.Item as RepositoryItemCheckEdit; } }
        public BaseCheckObjectInfoArgs CheckInfo { get; }

        public override void CalcViewInfo(Graphics g)
        {
            base.CalcViewInfo(g);
            UpdateCheckProperties(CheckInfo);
        }

        protected virtual void UpdateCheckProperties(BaseCheckObjectInfoArgs e)
        {
            e.Caption = Item?.Caption;
            e.CheckState = Item == null ? CheckState.Unchecked : Item.GetCheckState(EditValue);
            e.AllowHtmlString = AllowHtmlString;
            e.Bounds = ContentRect;
        }
    }

    public class PictureEditViewInfo : BaseEditViewInfo
    {
        public PictureEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class TrackBarViewInfo : BaseEditViewInfo
    {
        public TrackBarViewInfo(RepositoryItem item) : base(item) { }
    }

    public class ProgressBarViewInfo : BaseEditViewInfo
    {
        public ProgressBarViewInfo(RepositoryItem item) : base(item) { }
    }

    public class MarqueeProgressBarViewInfo : ProgressBarViewInfo
    {
        public MarqueeProgressBarViewInfo(RepositoryItem item) : base(item) { }
    }

}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.XtraEditors.ViewInfo;

    public class ControlGraphicsInfoArgs : ObjectInfoArgs
    {
        public ControlGraphicsInfoArgs() { }

        public ControlGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
            : base(cache, bounds, ObjectState.Normal)
        {
            ControlViewInfo = viewInfo;
            ViewInfo = viewInfo as BaseEditViewInfo;
        }

        public BaseEditViewInfo ViewInfo { get; set; }
        public BaseControlViewInfo ControlViewInfo { get; set; }
        public bool IsDrawOnGlass { get; set; }
    }

    public class BaseControlPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            DrawContent(info);
        }

        protected virtual void DrawContent(ControlGraphicsInfoArgs info)
        {
        }
    }

    public class BaseEditPainter : BaseControlPainter
    {
        protected virtual bool ShouldUpdateStringInfoAppearanceColors { get { return true; } }

        public override void Draw(ControlGraphicsInfoArgs info)
        {
            if (info.ViewInfo != null && info.Cache != null && !info.ViewInfo.ContentRect.IsEmpty)
                info.Graphics.FillRectangle(info.ViewInfo.PaintAppearance.GetBackBrush(info.Cache), info.ViewInfo.ContentRect);
            base.Draw(info);
        }

        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            if (info.ViewInfo == null) return;
            DrawString(info, info.ViewInfo.ContentRect, info.ViewInfo.DisplayText, info.ViewInfo.PaintAppearance);
        }

        protected virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
        {
            if (bounds.Width < 1 || bounds.Height < 1) return;
            appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache), appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }
    }

    public class TextEditPainter : BaseEditPainter { }
    public class ButtonEditPainter : TextEditPainter { }
    public class MemoEditPainter : TextEditPainter { }
    public class PopupBaseEditPainter : ButtonEditPainter { }
    public class CheckEditPainter : BaseEditPainter { }
    public class PictureEditPainter : BaseEditPainter { }
    public class TrackBarPainter : BaseEditPainter { }
    public class ProgressBarPainter : BaseEditPainter { }
    public class ImageComboBoxEditPainter : ButtonEditPainter { }

    public class LabelControlPainter : BaseControlPainter
    {
        /// <summary>
        /// The label painter draws nothing in this stub, unlike the DevExpress LabelControlPainter,
        /// which draws the label's text.
        /// </summary>
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
        }
    }

    public class LabelControlObjectPainter : ObjectPainter
    {
        protected virtual void DrawHtmlString(LabelInfoArgs le)
        {
            if (le.StringInfo == null) return;
            StringPainter.Default.UpdateLocation(le.StringInfo, le.TextRect);
            StringPainter.Default.DrawString(le.Cache, le.StringInfo);
        }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var le = e as LabelInfoArgs;
            if (le != null) DrawHtmlString(le);
        }
    }

    public class LabelControlWindowsXPObjectPainter : LabelControlObjectPainter { }

    public class LabelControlSkinObjectPainter : LabelControlObjectPainter
    {
        public LabelControlSkinObjectPainter(ISkinProvider provider) { Provider = provider; }
        public ISkinProvider Provider { get; }
    }

    public class SplitterInfo
    {
        public ObjectPainter Painter { get; set; } = new SimpleBorderPainter();
        public ObjectInfoArgs Info { get; set; } = new ObjectInfoArgs();
    }

    public class SplitContainerHelper
    {
        private readonly SplitContainerControl _container;
        internal SplitContainerHelper(SplitContainerControl container) { _container = container; }
        public int GetSize(Size size) { return _container.Horizontal ? size.Width : size.Height; }
    }

    public class SplitContainerViewInfo
    {
        public SplitContainerViewInfo(SplitContainerControl container)
        {
            Container = container;
            Helper = new SplitContainerHelper(container);
        }

        public SplitContainerControl Container { get; }
        public SplitterInfo Splitter { get; } = new SplitterInfo();
        public SplitContainerHelper Helper { get; }
        public GraphicsInfoState GInfo { get { return GraphicsInfo.Default; } }
        public int SplitterSize { get { return GetSplitterSize(); } }

        protected virtual int GetSplitterSize()
        {
            return 5;
        }
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    using DevExpress.XtraEditors.ViewInfo;

    public enum EditImageIndexes
    {
        TextEdit, ButtonEdit, ComboBoxEdit, CheckEdit, DateEdit, SpinEdit, MemoEdit, LookUpEdit, ImageComboBox, PictureEdit,
        TrackBarControl, ProgressBarControl, MRUEdit, GridLookUpEdit, TimeEdit, ColorEdit, HyperLinkEdit, MarqueeProgressBarControl, CalcEdit, PopupContainerEdit
    }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, EditImageIndexes.TextEdit, null)
        {
        }

        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, Image image)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, EditImageIndexes.TextEdit, null)
        {
            Image = image;
        }

        public Image Image { get; }

        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes imageIndex)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, imageIndex, null)
        {
        }

        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes imageIndex, Type accessibleType)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
            ImageIndex = imageIndex;
            AccessibleType = accessibleType;
        }

        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public EditImageIndexes ImageIndex { get; }
        public Type AccessibleType { get; }

        public virtual RepositoryItem CreateRepositoryItem()
        {
            return PropertiesType == null ? null : (RepositoryItem)Activator.CreateInstance(PropertiesType);
        }

        public virtual BaseEditViewInfo CreateViewInfo(RepositoryItem item)
        {
            return ViewInfoType == null ? new BaseEditViewInfo(item) : (BaseEditViewInfo)Activator.CreateInstance(ViewInfoType, item);
        }

        public virtual BaseEdit CreateEditor()
        {
            return EditorType == null ? null : (BaseEdit)Activator.CreateInstance(EditorType);
        }
    }

    public class EditorClassInfoCollection : CollectionBase
    {
        public EditorClassInfo this[int index] { get { return (EditorClassInfo)List[index]; } }

        public EditorClassInfo this[string name]
        {
            get
            {
                for (int i = List.Count - 1; i >= 0; i--)
                {
                    var info = (EditorClassInfo)List[i];
                    if (info.Name == name) return info;
                }
                return null;
            }
        }

        public int Add(EditorClassInfo info)
        {
            var existing = this[info.Name];
            if (existing != null) List.Remove(existing);
            return List.Add(info);
        }

        public bool Contains(string name) { return this[name] != null; }
    }

    public class EditorRegistrationInfo
    {
        private static EditorRegistrationInfo _default;

        public static EditorRegistrationInfo Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new EditorRegistrationInfo();
                    _default.RegisterDefaultEditors();
                }
                return _default;
            }
        }

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        public RepositoryItem CreateRepositoryItem(string editorName)
        {
            return Editors[editorName]?.CreateRepositoryItem();
        }

        /// <summary>
        /// Only these editors are registered in this stub. The DevExpress registry also holds
        /// editors such as CalcEdit, HyperLinkEdit and PopupContainerEdit. Their entries exist in
        /// EditImageIndexes but are not registered here, so looking up those names in Editors gives
        /// null.
        /// </summary>
        private void RegisterDefaultEditors()
        {
            Add("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo), new TextEditPainter(), EditImageIndexes.TextEdit);
            Add("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ButtonEdit);
            Add("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), typeof(MemoEditViewInfo), new MemoEditPainter(), EditImageIndexes.MemoEdit);
            Add("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox), typeof(ComboBoxViewInfo), new ButtonEditPainter(), EditImageIndexes.ComboBoxEdit);
            Add("ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox), typeof(ImageComboBoxEditViewInfo), new ImageComboBoxEditPainter(), EditImageIndexes.ImageComboBox);
            Add("MRUEdit", typeof(MRUEdit), typeof(RepositoryItemMRUEdit), typeof(MRUEditViewInfo), new ButtonEditPainter(), EditImageIndexes.MRUEdit);
            Add("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit), typeof(LookUpEditViewInfo), new ButtonEditPainter(), EditImageIndexes.LookUpEdit);
            Add("GridLookUpEdit", typeof(GridLookUpEdit), typeof(RepositoryItemGridLookUpEdit), typeof(GridLookUpEditBaseViewInfo), new ButtonEditPainter(), EditImageIndexes.GridLookUpEdit);
            Add("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), EditImageIndexes.CheckEdit);
            Add("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit), typeof(DateEditViewInfo), new ButtonEditPainter(), EditImageIndexes.DateEdit);
            Add("TimeEdit", typeof(TimeEdit), typeof(RepositoryItemTimeEdit), typeof(BaseSpinEditViewInfo), new ButtonEditPainter(), EditImageIndexes.TimeEdit);
            Add("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit), typeof(BaseSpinEditViewInfo), new ButtonEditPainter(), EditImageIndexes.SpinEdit);
            Add("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit), typeof(PictureEditViewInfo), new PictureEditPainter(), EditImageIndexes.PictureEdit);
            Add("TrackBarControl", typeof(TrackBarControl), typeof(RepositoryItemTrackBar), typeof(TrackBarViewInfo), new TrackBarPainter(), EditImageIndexes.TrackBarControl);
            Add("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar), typeof(ProgressBarViewInfo), new ProgressBarPainter(), EditImageIndexes.ProgressBarControl);
            Add("MarqueeProgressBarControl", typeof(MarqueeProgressBarControl), typeof(RepositoryItemMarqueeProgressBar), typeof(MarqueeProgressBarViewInfo), new ProgressBarPainter(), EditImageIndexes.MarqueeProgressBarControl);
            Add("ColorEdit", typeof(ColorEdit), typeof(RepositoryItemColorEdit), typeof(ColorEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ColorEdit);
        }

        private void Add(string name, Type editor, Type item, Type viewInfo, BaseEditPainter painter, EditImageIndexes image)
        {
            Editors.Add(new EditorClassInfo(name, editor, item, viewInfo, painter, true, image));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; }
    }
}
