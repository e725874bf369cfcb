using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
    partial class GarvanexLookupEditBox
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
            this._garvanexLookupEdit = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            ((System.ComponentModel.ISupportInitialize)(this._garvanexLookupEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
            this._descriptionLabel.Size = new System.Drawing.Size(390, 15);
            // 
            // _captionLabel
            // 
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            // 
            // _garvanexLookupEdit
            // 
            this._garvanexLookupEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._garvanexLookupEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._garvanexLookupEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._garvanexLookupEdit.Location = new System.Drawing.Point(0, 30);
            this._garvanexLookupEdit.MinimumSize = new System.Drawing.Size(0, 30);
            this._garvanexLookupEdit.Name = "_garvanexLookupEdit";
            this._garvanexLookupEdit.Properties.AutoHeight = false;
            this._garvanexLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this._garvanexLookupEdit.Size = new System.Drawing.Size(390, 30);
            this._garvanexLookupEdit.TabIndex = 12;
            // 
            // GarvanexLookupEditBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._garvanexLookupEdit);
            this.Name = "GarvanexLookupEditBox";
            this.Size = new System.Drawing.Size(390, 113);
            this.Controls.SetChildIndex(this._captionLabel, 0);
            this.Controls.SetChildIndex(this._garvanexLookupEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._garvanexLookupEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexLookupEdit _garvanexLookupEdit;
    }
}
