/*
 * Shell view for a server object. It registers a Details page whose Activator builds a
 * ServerDetailView with a new ServerDetailViewModel each time it runs, and it sets the view model
 * to a ServerViewModel.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    public class ServerView : CsObjectView
    {
        private System.ComponentModel.IContainer components;

        public ServerView()
        {
            InitializeComponent();

            // The Activator delegate runs only when the Details page is created, not in this
            // constructor.
            ViewInfos.Add(PageViewType.Details, new ViewInfo
                {
                    Text = Properties.Resources.ServerView_Text,
                    Image = ImageHelper.GetImage16(ImageType.Server),
                    Activator = () =>
                        {
                            var wrapper = new ViewWrapper();
                            wrapper.View = new ServerDetailView {ViewModel = new ServerDetailViewModel()};
                            wrapper.Caption = Properties.Resources.ServerView_Caption;

                            return wrapper;
                        }
                });

            ViewModel = new ServerViewModel();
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
            SuspendLayout();

            // 
            // ServerView
            // 

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Name = "ServerView";

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
