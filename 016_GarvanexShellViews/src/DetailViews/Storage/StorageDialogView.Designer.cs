namespace Garvanex.Shell.Views.DetailViews.Storage
{
    partial class StorageDialogView {
         /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageDialogView));
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _navigatableViews
            // 
            this._navigatableViews.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_navigatableViews.Appearance.BackColor")));
            this._navigatableViews.Appearance.Options.UseBackColor = true;
            this._navigatableViews.LookAndFeel.SkinName = "GARVANEX Default";
            this._navigatableViews.LookAndFeel.UseDefaultLookAndFeel = false;
            resources.ApplyResources(this._navigatableViews, "_navigatableViews");
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            // 
            // LeftCommandPanel
            // 
            resources.ApplyResources(this.LeftCommandPanel, "LeftCommandPanel");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StorageDialogView";
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
