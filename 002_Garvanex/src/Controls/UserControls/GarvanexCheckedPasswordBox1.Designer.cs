namespace Garvanex.Controls.UserControls
{
    partial class GarvanexCheckedPasswordBox1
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
            this.components = new System.ComponentModel.Container();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).BeginInit();
            this._panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _checkEdit
            // 
            this._checkEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._checkEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._checkEdit.Size = new System.Drawing.Size(59, 30);
            // 
            // _panel
            // 
            this._panel.Padding = new System.Windows.Forms.Padding(0);
            this._panel.Size = new System.Drawing.Size(171, 47);
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 30);
            this._descriptionLabel.Size = new System.Drawing.Size(171, 17);
            // 
            // GarvanexCheckedPasswordBox1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "GarvanexCheckedPasswordBox1";
            this.Size = new System.Drawing.Size(171, 83);
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).EndInit();
            this._panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
