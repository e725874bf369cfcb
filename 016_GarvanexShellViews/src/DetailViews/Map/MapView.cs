/*
 * Hosts a map resource view: the constructor registers the Details page and then attaches a
 * MapViewModel. The Details activator builds its MapDetailView and MapDetailViewModel only when it
 * runs, so each activation gets a new pair.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Map {
    public class MapView: CsObjectView {
        private System.ComponentModel.IContainer components;

        public MapView() {
            InitializeComponent();

            ViewInfos.Add(PageViewType.Details, 
                    new ViewInfo {
                        Text = Resources.MapView_Text,
                        Image = ImageHelper.GetImage16(ImageType.MapIcon),
                        Activator = () => {
                            // Returns a new view with zero margin and its own new view model on
                            // every call.
                            return new ViewWrapper {
                                View = new MapDetailView() { ViewModel = new MapDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                                Caption = Resources.MapView_Caption, 
                            };
                        }
                    }
                );

            var viewModel = new MapViewModel();
            ViewModel = viewModel;
        }

        protected override void Dispose(bool disposing) {
            // Designer components are disposed only on explicit disposal; the call always goes on
            // to the base class.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(User.UserView));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "UserView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
