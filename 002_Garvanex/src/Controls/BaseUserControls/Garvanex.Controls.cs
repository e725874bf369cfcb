/*
 * Defines composite WinForms controls that pair a check box or caption with a description label,
 * plus a custom label that can open hyperlinks and a label variant that swaps in its own skin
 * painter for drawing text. The composite controls mostly pass their public properties straight
 * through to child editors built in InitializeComponent, so designer values land directly on those
 * children. CheckedControl1 also ties a panel's enabled state to the check box once the control
 * has loaded. GarvanexLabel reaches into the base label's private state through reflection to
 * change auto-size handling. GarvanexGlyphSkinnedLabel replaces the label painter after the base
 * painters are set up.
 */
namespace Garvanex.Controls.BaseUserControls {
    /// <summary>
    /// Check box with an indented description panel under it. When IsPanelAutoDisabled is on, the
    /// panel is enabled only while the box is checked.
    /// </summary>
    public class CheckedControl1 : DevExpress.XtraEditors.XtraUserControl {
        /// <summary>
        /// Only read by UpdateUi. When false, the panel keeps whatever Enabled value it last had.
        /// </summary>
        private bool _isPanelAutoDisabled;
        private System.ComponentModel.IContainer components;
        protected Garvanex.Controls.Controls.GarvanexCheckEdit _checkEdit;
        protected System.Windows.Forms.Panel _panel;
        protected Garvanex.Controls.Controls.GarvanexLabel _descriptionLabel;
        public CheckedControl1() {
            InitializeComponent();
            // The check-state handler is attached in Load rather than here, so panel syncing
            // starts only once the control has loaded.
            this.Load += new System.EventHandler(CheckedControl1_Load);
        }
        [System.ComponentModel.Localizable(true)]
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public string Caption {
            get {
                return _checkEdit.Text;
            }
            set {
                _checkEdit.Text = value;
            }
        }
        public DevExpress.XtraEditors.LabelControl DescriptionLabel {
            get {
                return _descriptionLabel;
            }
        }
        public DevExpress.XtraEditors.CheckEdit CheckEdit {
            get {
                return _checkEdit;
            }
        }
        [System.ComponentModel.Localizable(true)]
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public string Description {
            get {
                return _descriptionLabel.Text;
            }
            set {
                _descriptionLabel.Text = value;
            }
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public bool IsDescriptionVisible {
            get {
                return _descriptionLabel.Visible;
            }
            set {
                _descriptionLabel.Visible = value;
            }
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public bool IsPanelAutoDisabled {
            get {
                return _isPanelAutoDisabled;
            }
            set {
                // UpdateUi runs only on a real change. Turning the flag off does not re-enable a
                // panel that was disabled earlier.
                if (_isPanelAutoDisabled != value) {
                    _isPanelAutoDisabled = value;
                    UpdateUi();
                }
            }
        }
        /// <summary>
        /// The UpdateUi call after subscribing catches up on any check state set before load, such
        /// as a designer-set Checked value.
        /// </summary>
        private void CheckedControl1_Load(object sender, System.EventArgs e) {
            _checkEdit.CheckStateChanged += new System.EventHandler(_checkEdit_CheckStateChanged);
            UpdateUi();
        }
        private void _checkEdit_CheckStateChanged(object sender, System.EventArgs e) {
            UpdateUi();
        }
        /// <summary>
        /// Does nothing while the flag is off. With the flag on, an unchecked box gives
        /// _panel.Enabled = false, which also disables the description inside it.
        /// </summary>
        private void UpdateUi() {
            if (_isPanelAutoDisabled) {
                _panel.Enabled = CheckEdit.Checked;
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            _panel = new System.Windows.Forms.Panel();
            _descriptionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            _checkEdit = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            _panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_checkEdit.Properties).BeginInit();
            base.SuspendLayout();
            _panel.AutoSize = true;
            _panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _panel.Controls.Add(_descriptionLabel);
            _panel.Dock = System.Windows.Forms.DockStyle.Top;
            _panel.Location = new System.Drawing.Point(0, 30);
            _panel.Margin = new System.Windows.Forms.Padding(0);
            _panel.Name = "_panel";
            _panel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            _panel.Size = new System.Drawing.Size(445, 15);
            _panel.TabIndex = 12;
            _descriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            _descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            _descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            _descriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            _descriptionLabel.Location = new System.Drawing.Point(20, 0);
            _descriptionLabel.Margin = new System.Windows.Forms.Padding(0);
            _descriptionLabel.Name = "_descriptionLabel";
            _descriptionLabel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            _descriptionLabel.Size = new System.Drawing.Size(425, 15);
            _descriptionLabel.TabIndex = 12;
            _descriptionLabel.Text = "Description";
            _checkEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            _checkEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            _checkEdit.Dock = System.Windows.Forms.DockStyle.Top;
            _checkEdit.Location = new System.Drawing.Point(0, 0);
            _checkEdit.Margin = new System.Windows.Forms.Padding(0);
            _checkEdit.MinimumSize = new System.Drawing.Size(0, 30);
            _checkEdit.Name = "_checkEdit";
            _checkEdit.Properties.AutoHeight = false;
            _checkEdit.Properties.AutoWidth = true;
            _checkEdit.Properties.Caption = "Check";
            _checkEdit.Properties.FullFocusRect = true;
            _checkEdit.Size = new System.Drawing.Size(59, 30);
            _checkEdit.TabIndex = 9;
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            base.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            base.Controls.Add(_panel);
            base.Controls.Add(_checkEdit);
            base.Margin = new System.Windows.Forms.Padding(0);
            base.Name = "CheckedControl1";
            base.Size = new System.Drawing.Size(445, 86);
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_checkEdit.Properties).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
    public class DetailedCheckbox : DevExpress.XtraEditors.XtraUserControl {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _checkEdit;
        private Garvanex.Controls.Controls.GarvanexLabel _descriptionLabel;
        public DetailedCheckbox() {
            InitializeComponent();
            // Double-buffered, whole-control painting reduces flicker when the transparent
            // background set in InitializeComponent is redrawn.
            base.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        [System.ComponentModel.Localizable(true)]
        public string Description {
            get {
                return _descriptionLabel.Text;
            }
            set {
                _descriptionLabel.Text = value;
            }
        }
        [System.ComponentModel.Localizable(true)]
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public string Caption {
            get {
                return _checkEdit.Text;
            }
            set {
                _checkEdit.Text = value;
            }
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public bool Checked {
            get {
                return _checkEdit.Checked;
            }
            set {
                _checkEdit.Checked = value;
            }
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public bool IsDescriptionVisible {
            get {
                return _descriptionLabel.Visible;
            }
            set {
                _descriptionLabel.Visible = value;
            }
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        public DevExpress.XtraEditors.Controls.CheckStyles CheckStyle {
            get {
                return _checkEdit.Properties.CheckStyle;
            }
            set {
                _checkEdit.Properties.CheckStyle = value;
            }
        }
        public Garvanex.Controls.Controls.GarvanexCheckEdit CheckEdit {
            get {
                return _checkEdit;
            }
        }
        public DevExpress.XtraEditors.LabelControl DescriptionLabel {
            get {
                return _descriptionLabel;
            }
        }
        /// <summary>
        /// Content serialization makes the designer write out the inner editor's property values
        /// rather than treat the object as a single reference.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [DevExpress.XtraEditors.DXCategoryAttribute("Properties")]
        public Garvanex.Controls.Controls.GarvanexRepositoryItemCheckEdit CheckEditProperties {
            get {
                return _checkEdit.Properties;
            }
        }
        /// <summary>
        /// DefaultValue(true) matches the check edit's initial Enabled state, so the designer
        /// writes this property only when it is set to false.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool CheckEditEnabled {
            get {
                return _checkEdit.Enabled;
            }
            set {
                _checkEdit.Enabled = value;
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            _descriptionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            _checkEdit = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            ((System.ComponentModel.ISupportInitialize)_checkEdit.Properties).BeginInit();
            base.SuspendLayout();
            _descriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            _descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            _descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            _descriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            _descriptionLabel.Location = new System.Drawing.Point(0, 30);
            _descriptionLabel.Margin = new System.Windows.Forms.Padding(0);
            _descriptionLabel.Name = "_descriptionLabel";
            _descriptionLabel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            _descriptionLabel.Size = new System.Drawing.Size(170, 15);
            _descriptionLabel.TabIndex = 10;
            _descriptionLabel.Text = "Description";
            _checkEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            _checkEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            _checkEdit.Dock = System.Windows.Forms.DockStyle.Top;
            _checkEdit.Location = new System.Drawing.Point(0, 0);
            _checkEdit.Margin = new System.Windows.Forms.Padding(0);
            _checkEdit.MinimumSize = new System.Drawing.Size(0, 30);
            _checkEdit.Name = "_checkEdit";
            _checkEdit.Properties.AutoHeight = false;
            _checkEdit.Properties.AutoWidth = true;
            _checkEdit.Properties.Caption = "Caption";
            _checkEdit.Properties.FullFocusRect = true;
            _checkEdit.Size = new System.Drawing.Size(74, 30);
            _checkEdit.TabIndex = 7;
            base.Appearance.BackColor = System.Drawing.Color.Transparent;
            base.Appearance.Options.UseBackColor = true;
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            base.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            base.Controls.Add(_descriptionLabel);
            base.Controls.Add(_checkEdit);
            base.Name = "DetailedCheckbox";
            base.Size = new System.Drawing.Size(170, 102);
            ((System.ComponentModel.ISupportInitialize)_checkEdit.Properties).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
    /// <summary>
    /// Base user control that puts a caption label on the left edge. Content added later fills the
    /// space to its right.
    /// </summary>
    public class LabelledControlBase : DevExpress.XtraEditors.XtraUserControl {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Controls.GarvanexLabel _captionLabel;
        public LabelledControlBase() {
            InitializeComponent();
        }
        public DevExpress.XtraEditors.LabelControl CaptionLabel {
            get {
                return _captionLabel;
            }
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        [System.ComponentModel.Localizable(true)]
        public string Caption {
            get {
                return _captionLabel.Text;
            }
            set {
                _captionLabel.Text = value;
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The caption auto-sizes horizontally with 10 pixels of right padding and a 30-pixel
        /// minimum height. Its width follows the text while leaving a gap before the neighbouring
        /// content.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            _captionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            base.SuspendLayout();
            _captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            _captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            _captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            _captionLabel.Dock = System.Windows.Forms.DockStyle.Left;
            _captionLabel.Location = new System.Drawing.Point(0, 0);
            _captionLabel.Margin = new System.Windows.Forms.Padding(0);
            _captionLabel.MinimumSize = new System.Drawing.Size(0, 30);
            _captionLabel.Name = "_captionLabel";
            _captionLabel.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            _captionLabel.Size = new System.Drawing.Size(58, 30);
            _captionLabel.TabIndex = 2;
            _captionLabel.Text = "Caption";
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            base.Controls.Add(_captionLabel);
            base.Margin = new System.Windows.Forms.Padding(0);
            base.Name = "LabelledControlBase";
            base.Size = new System.Drawing.Size(637, 58);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
namespace Garvanex.Controls.Controls {
    /// <summary>
    /// LabelControl with the project's style properties, optional hyperlink launching, and
    /// auto-size handling. In that handling, Vertical mode wraps to the docked width.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class GarvanexLabel : DevExpress.XtraEditors.LabelControl, IGarvanexBaseControl {
        /// <summary>
        /// Holds the exact delegate that was subscribed, so it can be removed later. A null value
        /// means hyperlink opening is off.
        /// </summary>
        private DevExpress.Utils.HyperlinkClickEventHandler _autoOpenHyperlinkClickEventHandler;
        public GarvanexLabel() {
            this.GarvanexControlProperties = new GarvanexBaseControlProperties(this){ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default, UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default};
        }
        [System.ComponentModel.Description("When the property is set, application will try to launch the hyperlink clicked.")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Behavior")]
        public bool OpenHyperlinks {
            // Reports whether the handler is attached, not a stored flag.
            get {
                return _autoOpenHyperlinkClickEventHandler != null;
            }
            set {
                if (value) {
                    // Setting true twice subscribes only once, because the second call finds the
                    // handler already stored.
                    if (_autoOpenHyperlinkClickEventHandler == null) {
                        _autoOpenHyperlinkClickEventHandler = new DevExpress.Utils.HyperlinkClickEventHandler(GarvanexLabel_HyperlinkClick);
                        base.HyperlinkClick += _autoOpenHyperlinkClickEventHandler;
                        return;
                    }
                } else if (_autoOpenHyperlinkClickEventHandler != null) {
                    base.HyperlinkClick -= _autoOpenHyperlinkClickEventHandler;
                    _autoOpenHyperlinkClickEventHandler = null;
                }
            }
        }
        [System.ComponentModel.Category("Layout")]
        [DevExpress.Utils.Design.SmartTagPropertyAttribute("Auto Size Mode", "", DevExpress.Utils.Design.SmartTagActionType.RefreshBoundsAfterExecute)]
        [System.ComponentModel.DefaultValue(DevExpress.XtraEditors.LabelAutoSizeMode.Default)]
        [System.ComponentModel.Localizable(true)]
        public new DevExpress.XtraEditors.LabelAutoSizeMode AutoSizeMode {
            get {
                return base.AutoSizeMode;
            }
            set {
                // Writes the base class's private autoSizeMode field directly instead of going
                // through the base setter. The follow-up steps then derive AutoSize from it and
                // trigger relayout, so None turns AutoSize off and any other mode turns it on.
                AutoSizeModeFieldInfo.SetValue(this, value);
                this.AutoSize = base.AutoSizeMode != DevExpress.XtraEditors.LabelAutoSizeMode.None;
                this.LayoutChanged();
                this.RaiseSizeableChanged();
            }
        }
        [System.ComponentModel.Browsable(false)]
        public override DevExpress.XtraEditors.LabelAutoSizeMode RealAutoSizeMode {
            get {
                // Default resolves to Horizontal. Everything else, including None, is returned as
                // set.
                if (AutoSizeMode != DevExpress.XtraEditors.LabelAutoSizeMode.Default) {
                    return AutoSizeMode;
                }
                return DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            }
        }
        public System.Drawing.Size ProposedSize {
            get;
            private set;
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties {
            get;
            private set;
        }
        /// <summary>
        /// Launches the clicked link with the shell. Any failure to start it is swallowed, so a bad
        /// link does nothing visible.
        /// </summary>
        private void GarvanexLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e) {
            try {
                System.Diagnostics.Process.Start(e.Link);
            } catch (System.Exception) {
            }
        }
        /// <summary>
        /// With vertical auto-size and Fill, Top or Bottom docking, the proposed width is pinned to
        /// the current width. The text then wraps and only the height grows. For example, a label
        /// docked Top at 425 pixels wide keeps 425 and gets taller as text is added. The result is
        /// also stored in ProposedSize.
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize) {
            if (RealAutoSizeMode == DevExpress.XtraEditors.LabelAutoSizeMode.Vertical) {
                if (this.Dock == System.Windows.Forms.DockStyle.Fill || this.Dock == System.Windows.Forms.DockStyle.Top || this.Dock == System.Windows.Forms.DockStyle.Bottom) {
                    proposedSize.Width = base.Width;
                }
            }
            ProposedSize = base.GetPreferredSize(proposedSize);
            return ProposedSize;
        }
        /// <summary>
        /// Looked up once per type from GarvanexLabel's direct base class by field name. The
        /// AutoSizeMode setter depends on it.
        /// </summary>
        private static readonly System.Reflection.FieldInfo AutoSizeModeFieldInfo = typeof(GarvanexLabel).BaseType.GetField("autoSizeMode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
    }
    /// <summary>
    /// Label whose skinned look draws its text through the project's glyph string painter instead
    /// of the standard skin text drawing.
    /// </summary>
    public class GarvanexGlyphSkinnedLabel : GarvanexLabel {
        /// <summary>
        /// Supplying the custom view info is what lets UpdatePainters install the glyph skin
        /// painter.
        /// </summary>
        protected override DevExpress.XtraEditors.ViewInfo.BaseStyleControlViewInfo CreateViewInfo() {
            return new GarvanexGlyphSkinnedLabel.GlyphSkinnedLabelViewInfo(this);
        }
        public GarvanexGlyphSkinnedLabel() {
        }
        private class GlyphSkinnedLabelViewInfo : DevExpress.XtraEditors.ViewInfo.LabelControlViewInfo {
            public GlyphSkinnedLabelViewInfo(DevExpress.XtraEditors.BaseStyleControl obj) : base(obj) {
            }
            /// <summary>
            /// Public wrapper over the base StringInfo, so the glyph painter can read the laid-out
            /// string from the view info.
            /// </summary>
            public new DevExpress.Utils.Text.StringInfo StringInfo {
                get {
                    return base.StringInfo;
                }
                set {
                    base.StringInfo = value;
                }
            }
            /// <summary>
            /// Builds a delegate from the function pointer of BaseControlViewInfo.UpdatePainters.
            /// Calling it runs that exact method non-virtually, skipping LabelControlViewInfo's own
            /// override. Afterwards it sets the private labelPainter field. If that field cannot be
            /// found, the painter chosen by the base code stays.
            /// </summary>
            protected override void UpdatePainters() {
                System.Reflection.MethodInfo baseMethod = typeof(DevExpress.XtraEditors.ViewInfo.BaseControlViewInfo).GetMethod("UpdatePainters", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                System.IntPtr functionPointer;
                System.Action baseUpdatePainters;
                System.Reflection.FieldInfo painterField;
                DevExpress.XtraEditors.Drawing.LabelControlObjectPainter painter;
                System.RuntimeMethodHandle methodHandle = baseMethod.MethodHandle;
                functionPointer = methodHandle.GetFunctionPointer();
                baseUpdatePainters = (System.Action)System.Activator.CreateInstance(typeof(System.Action), new object[]{this, functionPointer});
                baseUpdatePainters.Invoke();
                painterField = typeof(DevExpress.XtraEditors.ViewInfo.LabelControlViewInfo).GetField("labelPainter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (painterField != null) {
                    painter = GetPainter(base.OwnerControl.BorderStyle, base.OwnerControl.LookAndFeel);
                    painterField.SetValue(this, painter);
                }
            }
            /// <summary>
            /// A missing look-and-feel falls back to the default one. Office2003 and WindowsXP
            /// styles share the XP painter, skins get the glyph painter, and all other styles use
            /// the plain painter.
            /// </summary>
            private static DevExpress.XtraEditors.Drawing.LabelControlObjectPainter GetPainter(DevExpress.XtraEditors.Controls.BorderStyles style, DevExpress.LookAndFeel.UserLookAndFeel lookAndFill) {
                if (lookAndFill == null) {
                    lookAndFill = DevExpress.LookAndFeel.UserLookAndFeel.Default;
                }
                switch (lookAndFill.ActiveStyle) {
                case DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Office2003:
                case DevExpress.LookAndFeel.ActiveLookAndFeelStyle.WindowsXP:
                    return new DevExpress.XtraEditors.Drawing.LabelControlWindowsXPObjectPainter();
                case DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Skin:
                    return new GarvanexGlyphSkinnedLabel.GlyphLabelControlSkinObjectPainter(lookAndFill);
                default:
                    return new DevExpress.XtraEditors.Drawing.LabelControlObjectPainter();
                }
            }
        }
        /// <summary>
        /// Skin painter that hands text drawing to the glyph string painter after moving the string
        /// to the current text rectangle.
        /// </summary>
        private class GlyphLabelControlSkinObjectPainter : DevExpress.XtraEditors.Drawing.LabelControlSkinObjectPainter {
            public GlyphLabelControlSkinObjectPainter(DevExpress.Skins.ISkinProvider skinProvider) : base(skinProvider) {
            }
            /// <summary>
            /// Prefers the string laid out on the view info. The cast holds because GetPainter
            /// creates this painter only from GlyphSkinnedLabelViewInfo. Without a view info it
            /// uses the string in the arguments, and draws nothing if that is null too.
            /// </summary>
            protected override void DrawHtmlString(DevExpress.XtraEditors.ViewInfo.LabelInfoArgs le) {
                if (le.ViewInfo != null) {
                    GarvanexGlyphSkinnedLabel.GlyphSkinnedLabelViewInfo viewInfo = (GarvanexGlyphSkinnedLabel.GlyphSkinnedLabelViewInfo)le.ViewInfo;
                    Garvanex.Controls.Editors.GlyphSkinnedStringPainter.Default.UpdateLocation(viewInfo.StringInfo, le.TextRect);
                    Garvanex.Controls.Editors.GlyphSkinnedStringPainter.Default.DrawString(le.Cache, viewInfo.StringInfo);
                    return;
                }
                if (le.StringInfo == null) {
                    return;
                }
                Garvanex.Controls.Editors.GlyphSkinnedStringPainter.Default.UpdateLocation(le.StringInfo, le.TextRect);
                Garvanex.Controls.Editors.GlyphSkinnedStringPainter.Default.DrawString(le.Cache, le.StringInfo);
            }
        }
    }
}
