namespace Garvanex.Migration.Views
{
    partial class ImportActionView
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

        private void InitializeComponent()
        {
            this._label = new Garvanex.Controls.Controls.GarvanexLabel();
            this._action = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            ((System.ComponentModel.ISupportInitialize)(this._action.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.Location = new System.Drawing.Point(8, 11);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(100, 20);
            this._label.Text = Garvanex.Migration.Properties.Resources.ImportActionView_Action_Label;
            // 
            // _action
            // 
            this._action.Location = new System.Drawing.Point(112, 8);
            this._action.Name = "_action";
            this._action.Size = new System.Drawing.Size(200, 22);
            // 
            // ImportActionView
            // 
            this.Controls.Add(this._action);
            this.Controls.Add(this._label);
            this.Name = "ImportActionView";
            this.Size = new System.Drawing.Size(320, 38);
            ((System.ComponentModel.ISupportInitialize)(this._action.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexLabel _label;
        private Garvanex.Controls.Controls.GarvanexLookupEdit _action;
    }
}
