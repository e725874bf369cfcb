using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
    partial class GarvanexCheckedTextBox1
    {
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
            this._textEdit = new Garvanex.Controls.Controls.GarvanexTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).BeginInit();
            this._panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _checkEdit
            // 
            this._checkEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._checkEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._checkEdit.Margin = new System.Windows.Forms.Padding(5);
            this._checkEdit.Size = new System.Drawing.Size(59, 30);
            // 
            // _panel
            // 
            this._panel.Controls.Add(_textEdit);
            this._panel.Size = new System.Drawing.Size(575, 47);
            this._panel.Controls.SetChildIndex(_textEdit, 0);
            this._panel.Controls.SetChildIndex(_descriptionLabel, 0);

            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(20, 30);
            this._descriptionLabel.Size = new System.Drawing.Size(555, 17);
            // 
            // _textEdit
            // 
            this._textEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._textEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._textEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._textEdit.Location = new System.Drawing.Point(20, 0);
            this._textEdit.Margin = new System.Windows.Forms.Padding(0);
            this._textEdit.MinimumSize = new System.Drawing.Size(0, 30);
            this._textEdit.Name = "_textEdit";
            this._textEdit.Properties.AutoHeight = false;
            this._textEdit.Size = new System.Drawing.Size(555, 30);
            this._textEdit.TabIndex = 13;
            // 
            // GarvanexCheckedTextBox1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "GarvanexCheckedTextBox1";
            this.Size = new System.Drawing.Size(575, 202);
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Garvanex.Controls.Controls.GarvanexTextEdit _textEdit;
    }

}
