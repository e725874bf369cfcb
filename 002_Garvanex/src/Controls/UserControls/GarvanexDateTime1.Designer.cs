namespace Garvanex.Controls.UserControls {
    public class GarvanexDateTime1 : BaseUserControls.DetailedLabel {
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
            this._dateTimeEdit = new Garvanex.Controls.UserControls.GarvanexDateTimeEdit();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.AutoHeightLabelStyle;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
            this._descriptionLabel.Size = new System.Drawing.Size(313, 17);
            // 
            // _captionLabel
            // 
            this._captionLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this._captionLabel.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.EditorCaption;
            this._captionLabel.Size = new System.Drawing.Size(88, 30);
            // 
            // _dateTimeEdit
            // 
            this._dateTimeEdit.AutoSize = true;
            this._dateTimeEdit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._dateTimeEdit.DateTime = new System.DateTime(0L);
            this._dateTimeEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._dateTimeEdit.Location = new System.Drawing.Point(0, 30);
            this._dateTimeEdit.Margin = new System.Windows.Forms.Padding(0);
            this._dateTimeEdit.Name = "_dateTimeEdit";
            this._dateTimeEdit.Size = new System.Drawing.Size(313, 30);
            this._dateTimeEdit.TabIndex = 12;
            // 
            // GarvanexDateTime1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._dateTimeEdit);
            this.Name = "GarvanexDateTime1";
            this.Size = new System.Drawing.Size(313, 82);
            this.Controls.SetChildIndex(this._captionLabel, 0);
            this.Controls.SetChildIndex(this._dateTimeEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private GarvanexDateTimeEdit _dateTimeEdit;

        public GarvanexDateTime1() {
            InitializeComponent();
        }

        public GarvanexDateTimeEdit DateTimeEdit {
            get { return _dateTimeEdit; }
        }

        [Garvanex.Infrastructure.Annotations.UsedImplicitly]
        public bool IsDateVisible {
            get {
                return _dateTimeEdit.DateEdit.Visible;
            }
            set {
                _dateTimeEdit.DateEdit.Visible = value;
            }
        }
    }
}
