using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
    partial class GarvanexIconEditBox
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
            this._garvanexIconTextEditButton = new GarvanexIconTextEditButton();
            ((System.ComponentModel.ISupportInitialize)(this._garvanexIconTextEditButton.IconTextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
            this._descriptionLabel.Size = new System.Drawing.Size(537, 15);
            // 
            // _captionLabel
            // 
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            // 
            // _garvanexIconTextEditButton
            // 
            this._garvanexIconTextEditButton.AutoSize = true;
            this._garvanexIconTextEditButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._garvanexIconTextEditButton.ButtonText = "Change...";
            this._garvanexIconTextEditButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._garvanexIconTextEditButton.Dock = System.Windows.Forms.DockStyle.Top;
            this._garvanexIconTextEditButton.IconTextEditProperties.Image = null;
            this._garvanexIconTextEditButton.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._garvanexIconTextEditButton.IconTextEditProperties.ReadOnly = true;
            this._garvanexIconTextEditButton.IsButtonVisible = true;
            this._garvanexIconTextEditButton.Location = new System.Drawing.Point(0, 30);
            this._garvanexIconTextEditButton.Margin = new System.Windows.Forms.Padding(0);
            this._garvanexIconTextEditButton.MinimumSize = new System.Drawing.Size(0, 30);
            this._garvanexIconTextEditButton.Name = "_garvanexIconTextEditButton";
            this._garvanexIconTextEditButton.Size = new System.Drawing.Size(537, 30);
            this._garvanexIconTextEditButton.TabIndex = 12;
            // 
            // GarvanexIconEditBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._garvanexIconTextEditButton);
            this.Name = "GarvanexIconEditBox";
            this.Size = new System.Drawing.Size(537, 86);
            this.Controls.SetChildIndex(this._captionLabel, 0);
            this.Controls.SetChildIndex(this._garvanexIconTextEditButton, 0);
            this.Controls.SetChildIndex(this._descriptionLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._garvanexIconTextEditButton.IconTextEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private GarvanexIconTextEditButton _garvanexIconTextEditButton;
    }
}
