using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
    partial class GarvanexImageComboBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._imageComboEdit = new Garvanex.Controls.Controls.GarvanexImageComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this._imageComboEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
            this._descriptionLabel.Size = new System.Drawing.Size(534, 17);
            // 
            // _captionLabel
            // 
            this._captionLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._captionLabel.Size = new System.Drawing.Size(88, 30);
            // 
            // _imageComboEdit
            // 
            this._imageComboEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._imageComboEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._imageComboEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._imageComboEdit.Location = new System.Drawing.Point(0, 30);
            this._imageComboEdit.MinimumSize = new System.Drawing.Size(0, 30);
            this._imageComboEdit.Name = "_imageComboEdit";
            this._imageComboEdit.Properties.AutoHeight = false;
            this._imageComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this._imageComboEdit.Size = new System.Drawing.Size(534, 30);
            this._imageComboEdit.TabIndex = 12;
            // 
            // GarvanexImageComboBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._imageComboEdit);
            this.Name = "GarvanexImageComboBox";
            this.Size = new System.Drawing.Size(534, 99);
            this.Controls.SetChildIndex(this._captionLabel, 0);
            this.Controls.SetChildIndex(this._imageComboEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._imageComboEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Garvanex.Controls.Controls.GarvanexImageComboBoxEdit _imageComboEdit;
    }
}
