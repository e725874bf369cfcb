namespace Garvanex.Controls.UserControls {
    partial class GarvanexIconTextEditButton {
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
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._garvanexIconTextEdit = new Garvanex.Controls.Controls.GarvanexIconTextEdit();
            this._garvanexSimpleButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._garvanexIconTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _table
            // 
            this._table.AutoSize = true;
            this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._table.ColumnCount = 2;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._table.Controls.Add(this._garvanexIconTextEdit, 0, 0);
            this._table.Controls.Add(this._garvanexSimpleButton, 1, 0);
            this._table.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
            this._table.Dock = System.Windows.Forms.DockStyle.Top;
            this._table.Location = new System.Drawing.Point(0, 0);
            this._table.Margin = new System.Windows.Forms.Padding(0);
            this._table.MinimumSize = new System.Drawing.Size(92, 30);
            this._table.Name = "_table";
            this._table.RowCount = 1;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.Size = new System.Drawing.Size(385, 30);
            this._table.TabIndex = 2;
            // 
            // _garvanexIconTextEdit
            // 
            this._garvanexIconTextEdit.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
            this._garvanexIconTextEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor;
            this._garvanexIconTextEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._garvanexIconTextEdit.Location = new System.Drawing.Point(0, 0);
            this._garvanexIconTextEdit.Margin = new System.Windows.Forms.Padding(0);
            this._garvanexIconTextEdit.MinimumSize = new System.Drawing.Size(0, 30);
            this._garvanexIconTextEdit.Name = "_garvanexIconTextEdit";
            this._garvanexIconTextEdit.Properties.AutoHeight = false;
            this._garvanexIconTextEdit.Properties.Image = null;
            this._garvanexIconTextEdit.Properties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._garvanexIconTextEdit.Properties.ReadOnly = true;
            this._garvanexIconTextEdit.Size = new System.Drawing.Size(293, 30);
            this._garvanexIconTextEdit.TabIndex = 0;
            // 
            // _garvanexSimpleButton
            // 
            this._garvanexSimpleButton.AutoSize = true;
            this._garvanexSimpleButton.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
            this._garvanexSimpleButton.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Button;
            this._garvanexSimpleButton.Dock = System.Windows.Forms.DockStyle.Top;
            this._garvanexSimpleButton.Location = new System.Drawing.Point(298, 0);
            this._garvanexSimpleButton.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._garvanexSimpleButton.MinimumSize = new System.Drawing.Size(0, 30);
            this._garvanexSimpleButton.Name = "_garvanexSimpleButton";
            this._garvanexSimpleButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._garvanexSimpleButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._garvanexSimpleButton.Size = new System.Drawing.Size(87, 30);
            this._garvanexSimpleButton.TabIndex = 1;
            this._garvanexSimpleButton.Text = "Change...";
            // 
            // GarvanexIconTextEditButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._table);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GarvanexIconTextEditButton";
            this.Size = new System.Drawing.Size(385, 47);
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._garvanexIconTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Garvanex.Controls.Controls.GarvanexIconTextEdit _garvanexIconTextEdit;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _garvanexSimpleButton;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
    }
}
