using System.ComponentModel;

namespace Garvanex.Shell.Views.DetailViews.GeoMap
{
    public partial class GeoMapView
    {
        #region Fields

        private IContainer components;

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garvanex.Shell.Views.DetailViews.User.UserView));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "UserView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
