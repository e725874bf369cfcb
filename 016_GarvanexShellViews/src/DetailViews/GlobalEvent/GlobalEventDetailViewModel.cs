namespace Garvanex.Shell.Views.DetailViews.GlobalEvent {
    using CentralServer;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Infrastructure.Utililities;
    using Garvanex.Shell.Helpers;
    using Garvanex.Shell.Properties;

    /// <summary>
    /// GlobalEvent/Objects/General General Page.
    /// </summary>
    public class GlobalEventDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider {
        private ICSObject _resource;
        private string _title;

        /// <summary>
        /// 	Initializes a new instance of the <see cref = "GlobalEventDetailViewModel" /> class.
        /// </summary>
        public GlobalEventDetailViewModel() {
            // A null, empty or whitespace-only title fails this rule and blocks a valid page.
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => Resources.GlobalEventDetailViewModel_TitleField_Error);
        }

        /// <summary>
        /// 	Gets or sets the state of the title.
        /// </summary>
        /// <value>The state of the title.</value>
        public string Title {
            get { return _title; }
            [UsedImplicitly]
            set { SetProperty2(ref _title, value, "Title"); }
        }

        /// <summary>
        /// Loads the specified resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="response">The response.</param>
        public void Load(ICSObject resource, ObjectResult response) {
            _resource = resource;
            var globalEvent = (CentralServer.GlobalEvent) _resource;
            // Assigned to the field, not through Title, so loading raises no change notification.
            // Tracking begins after the loaded value is in place.
            _title = globalEvent.Title;

            TrackChanges(() => _title);

            UpdateState();
        }

        /// <summary>
        /// Saves the specified resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="request">The request.</param>
        public void Save(ICSObject resource, UpdateRequest request) {
            var globalEvent = (CentralServer.GlobalEvent) resource;
            // Only the title is written back; the request is left untouched.
            globalEvent.Title = _title;
        }
    }
}
