/*
 * Hosts the event condition screen. The view registers one Details page, and its activator builds
 * an EventConditionDetailView paired with a new EventConditionDetailViewModel. The view then sets
 * EventConditionViewModel as its own view model, which registers the matching Details entry. When
 * a context is loaded, that view model pushes the context's server onto the detail page's view
 * model, so the server shown on the page comes from the context.
 */
namespace Garvanex.Shell.Views.DetailViews.EventCondition {
    using System.ComponentModel;
    using Garvanex.Shell.Helpers;
    using Garvanex.Shell.Properties;
    using Garvanex.Views;

    /// <summary>
    /// EventCondition Details
    /// </summary>
    public class EventConditionView : CsObjectView {
        private IContainer components;

        /// <summary>
        /// 	Initializes a new instance of the <see cref = "EventConditionView" /> class.
        /// </summary>
        public EventConditionView() {
            InitializeComponent();
            // The activator is a lambda, so the detail view and its view model are built only when
            // the page is opened, and each call creates a new pair.
            ViewInfos.Add(PageViewType.Details, new ViewInfo {
                Text = Resources.EventConditionView_Text,
                Image = ImageHelper.GetImage16(ImageType.EventCondition),
                Activator = () => new ViewWrapper {
                    View = new EventConditionDetailView {
                        ViewModel = new EventConditionDetailViewModel(),
                        Margin = new System.Windows.Forms.Padding(0)
                    },
                    Caption = Resources.EventConditionView_Caption
                }
            });
            ViewModel = new EventConditionViewModel();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(EventConditionView));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            Name = "EventConditionView";
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// ViewModel for EventCondition View
    /// </summary>
    public class EventConditionViewModel : ResourceViewModel<CentralServer.EventCondition> {
        /// <summary>
        /// 	Initializes a new instance of the <see cref = "EventConditionViewModel" /> class.
        /// </summary>
        public EventConditionViewModel() {
            // LoadContext below looks this entry up by the same PageViewType.Details key.
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }

        /// <summary>
        /// Called when [load context].
        /// </summary>
        protected override void LoadContext() {
            // A null context skips base loading and leaves the detail page's server unchanged.
            if(Context == null) {
                return;
            }
            // After base loading, the cast assumes the Details entry holds an
            // EventConditionDetailViewModel; assigning Server through the property updates state
            // and raises change notifications for ServerName and ServerImage.
            base.LoadContext();
            ((EventConditionDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel).Server = Context.Server;
        }
    }
}
