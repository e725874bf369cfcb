namespace Garvanex.Controls.LayoutTemplate
{
    partial class GarvanexLayoutTemplate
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
            this._wfHost = new Garvanex.D2D.BetterWfHost();
            this.SuspendLayout();
            // 
            // _wfHost
            // 
            this._wfHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wfHost.Location = new System.Drawing.Point(0, 0);
            this._wfHost.Margin = new System.Windows.Forms.Padding(0);
            this._wfHost.Name = "_wfHost";
            this._wfHost.Size = new System.Drawing.Size(150, 150);
            this._wfHost.TabIndex = 0;
            // 
            // GarvanexLayoutTemplate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._wfHost);
            this.Name = "GarvanexLayoutTemplate";
            this.ResumeLayout(false);
        }

        #endregion

        private Garvanex.D2D.BetterWfHost _wfHost;
    }
}
