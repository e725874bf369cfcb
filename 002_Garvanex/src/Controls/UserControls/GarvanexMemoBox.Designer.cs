using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
    partial class GarvanexMemoBox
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
            this._memoEdit = new Garvanex.Controls.Controls.GarvanexMemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this._memoEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
            this._descriptionLabel.Size = new System.Drawing.Size(534, 17);
            // 
            // _captionLabel
            // 
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._captionLabel.Size = new System.Drawing.Size(80, 30);
            // 
            // _memoEdit
            // 
            this._memoEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._memoEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._memoEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._memoEdit.Location = new System.Drawing.Point(0, 30);
            this._memoEdit.Name = "_memoEdit";
            this._memoEdit.Size = new System.Drawing.Size(534, 30);
            this._memoEdit.TabIndex = 12;
            // 
            // GarvanexMemoBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._memoEdit);
            this.Name = "GarvanexMemoBox";
            this.Size = new System.Drawing.Size(534, 99);
            this.Controls.SetChildIndex(this._captionLabel, 0);
            this.Controls.SetChildIndex(this._memoEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._memoEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexMemoEdit _memoEdit;
    }
}
