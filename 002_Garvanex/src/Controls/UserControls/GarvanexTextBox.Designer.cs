namespace Garvanex.Controls.UserControls {
    public class GarvanexTextBox : BaseUserControls.DetailedLabel {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._textEdit = new Garvanex.Controls.Controls.GarvanexTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.AutoHeightLabelStyle;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
            this._descriptionLabel.Size = new System.Drawing.Size(521, 17);
            // 
            // _captionLabel
            // 
            this._captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._captionLabel.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.EditorCaption;
            this._captionLabel.Size = new System.Drawing.Size(80, 30);
            // 
            // _textEdit
            // 
            this._textEdit.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
            this._textEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor;
            this._textEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._textEdit.Location = new System.Drawing.Point(0, 30);
            this._textEdit.Margin = new System.Windows.Forms.Padding(0);
            this._textEdit.MinimumSize = new System.Drawing.Size(0, 30);
            this._textEdit.Name = "_textEdit";
            this._textEdit.Properties.AutoHeight = false;
            this._textEdit.Size = new System.Drawing.Size(521, 30);
            this._textEdit.TabIndex = 12;
            // 
            // GarvanexTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._textEdit);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GarvanexTextBox";
            this.Size = new System.Drawing.Size(521, 95);
            this.Controls.SetChildIndex(this._captionLabel, 0);
            this.Controls.SetChildIndex(this._textEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Garvanex.Controls.Controls.GarvanexTextEdit _textEdit;
        private bool _overridePreferredSize;

        public GarvanexTextBox() {
            InitializeComponent();
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitly]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        public bool OverridePreferredSize {
            get {
                return _overridePreferredSize;
            }
            set {
                _overridePreferredSize = value;
            }
        }
        [Garvanex.Infrastructure.Annotations.UsedImplicitly]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("0,0")]
        public System.Drawing.Size EditMaximumSize {
            get {
                return this._textEdit.MaximumSize;
            }
            set {
                this._textEdit.MaximumSize = value;
            }
        }

        public Garvanex.Controls.Controls.GarvanexTextEdit TextEdit {
            get { return _textEdit; }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [DevExpress.XtraEditors.DXCategoryAttribute("Properties")]
        public Garvanex.Controls.Controls.GarvanexRepositoryItemTextEdit TextEditProperties {
            get {
                return this._textEdit.Properties;
            }
        }

        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize) {
            if (!OverridePreferredSize) {
                return base.GetPreferredSize(proposedSize);
            }

            var baseSize = base.GetPreferredSize(proposedSize);
            var maxEditWidth = TextEdit.MaximumSize.Width;

            if (maxEditWidth == 0) {
                maxEditWidth = TextEdit.GetPreferredSize(new System.Drawing.Size()).Width;
            }
            if (maxEditWidth == 0) {
                maxEditWidth = 380;
            }
            maxEditWidth = maxEditWidth + Padding.Horizontal;

            var result = new System.Drawing.Size(maxEditWidth, baseSize.Height);

            return result;
        }
    }
}
