/*
 * Hosts the global event screen. It registers one Details page whose activator creates a
 * GlobalEventDetailView paired with a new GlobalEventDetailViewModel, then sets
 * GlobalEventViewModel as its own view model. No context handling is added here, so the page only
 * edits the title.
 */
namespace Garvanex.Shell.Views.DetailViews.GlobalEvent {
    using System.ComponentModel;
    using Garvanex.Shell.Helpers;
    using Garvanex.Shell.Properties;
    using Garvanex.Views;

    public class GlobalEventView : CsObjectView {
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalEventView"/> class.
        /// </summary>
        public GlobalEventView() {
            InitializeComponent();
            // The page icon reuses the event condition image type.
            ViewInfos.Add(PageViewType.Details, new ViewInfo {
                Text = Resources.GlobalEventView_Text,
                Image = ImageHelper.GetImage16(ImageType.EventCondition),
                Activator = () => new ViewWrapper {
                    View = new GlobalEventDetailView {
                        ViewModel = new GlobalEventDetailViewModel(),
                        Margin = new System.Windows.Forms.Padding(0)
                    },
                    Caption = Resources.GlobalEventView_Caption
                }
            });
            ViewModel = new GlobalEventViewModel();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            SuspendLayout();
            Name = "GlobalEventView";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
