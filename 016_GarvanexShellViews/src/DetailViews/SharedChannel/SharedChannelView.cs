/*
 * Provides a Windows Forms host that creates a SharedChannelDialogViewModel as its view model and
 * disposes its designer components container on disposal.
 */
using System.Windows.Forms;

namespace Garvanex.Shell.Views.DetailViews.SharedChannel
{
    public class SharedChannelView : MultiDetailPageView
    {
        private System.ComponentModel.IContainer components;

        public SharedChannelView()
        {
            InitializeComponent();
            ViewModel = new SharedChannelDialogViewModel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SharedChannelView));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "DeviceView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
