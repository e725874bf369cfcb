using System.ComponentModel;

namespace Garvanex.Shell.Views.DetailViews.Counter
{
    public partial class CounterView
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
            this.SuspendLayout();
            this.Name = "GlobalEventView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
