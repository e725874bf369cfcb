namespace Garvanex.Shell.Views.DetailViews.EventCondition {
    using System.Drawing;
    using CentralServer;
    using Garvanex.Data;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Infrastructure.Utililities;
    using Garvanex.Shell.Helpers;
    using Garvanex.Shell.Properties;

    /// <summary>
    /// EventCondition/Objects/General General Page.
    /// </summary>
    public class EventConditionDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider {
        private bool _defaultState;
        private ICSObject _resource;
        private IResource _server;
        private string _title;

        /// <summary>
        /// 	Initializes a new instance of the <see cref = "EventConditionDetailViewModel" /> class.
        /// </summary>
        public EventConditionDetailViewModel() {
            // A null, empty or whitespace-only title fails this rule.
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => Resources.EventConditionDetailViewModel_TitleField_Error);
            // The rule is attached to ServerName, the field the user sees, but tests Server. The
            // Server setter raises ServerName's change notification so that field follows every
            // new server.
            AddValidationRule(() => ServerName, () => this, x => x.Server != null, x => Resources.EventConditionDetailViewModel_ServerField_Error);

            var selectServerCommand = new HardCommand(ExecuteSelectServerCommand, CanExecuteSelectServerCommand);
            ICommand globalCommand = selectServerCommand;
            SelectServerCommand = selectServerCommand;
            RegisterCommand(globalCommand);
        }

        /// <summary>
        /// 	Gets the select server command.
        /// </summary>
        /// <value>The select server command.</value>
        public ICommand SelectServerCommand { get; private set; }

        /// <summary>
        /// 	Gets or sets the server.
        /// </summary>
        /// <value>The server.</value>
        public IResource Server {
            get { return _server; }
            set {
                // When SetProperty reports a change, state is updated and the derived ServerName
                // and ServerImage are notified. They have no setters of their own.
                if(SetProperty(ref _server, value, "Server")) {
                    UpdateState();
                    OnPropertyChanged(() => ServerName);
                    OnPropertyChanged(() => ServerImage);
                }
            }
        }

        /// <summary>
        /// 	Gets the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        public string ServerName {
            get { return Server == null ? null : Server.GetDisplayTitle(); }
        }

        /// <summary>
        /// Gets the server image.
        /// </summary>
        /// <value>
        /// The server image.
        /// </value>
        public Image ServerImage {
            // A server whose Id is 0 shows no image, the same as no server.
            get { return Server == null || Server.Id == 0 ? null : ImageHelper.GetImage16(Server); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the state is the default.
        /// </summary>
        /// <value><c>true</c> if default state; otherwise, <c>false</c>.</value>
        public bool DefaultState {
            get { return _defaultState; }
            [UsedImplicitly]
            set { SetProperty2(ref _defaultState, value, "DefaultState"); }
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
        /// Depends on _resource, which only Load sets. The server can be picked only while the
        /// loaded object is new, so an existing condition keeps its server.
        /// </summary>
        private bool CanExecuteSelectServerCommand() {
            return _resource.IsNew();
        }

        private void ExecuteSelectServerCommand() {
            IResource value = Server;
            if(Common.Utils.SelectServer(ref value)) {
                Server = value;
            }
        }

        /// <summary>
        /// Loads the specified resource.
        /// </summary>
        /// <param name = "resource">The resource.</param>
        /// <param name = "response">The response.</param>
        public void Load(ICSObject resource, ObjectResult response) {
            _resource = resource;
            var state = (CentralServer.EventCondition)_resource;
            // Backing fields are assigned directly, bypassing the setters, so loading raises no
            // change notifications. Tracking starts only once the fields hold the loaded values.
            _title = state.Title;
            _server = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(state.ServerId);
            _defaultState = state.DefaultState;

            TrackChanges(() => _title);
            TrackChanges(() => _server);
            TrackChanges(() => _defaultState);

            UpdateState();
        }

        /// <summary>
        /// Saves the specified resource.
        /// </summary>
        /// <param name = "resource">The resource.</param>
        /// <param name = "request">The request.</param>
        public void Save(ICSObject resource, UpdateRequest request) {
            var state = (CentralServer.EventCondition)resource;
            state.Title = _title;
            // Server is a required field, enforced by the validation rule in the constructor.
            state.ServerId = _server.Id;
            state.DefaultState = _defaultState;
        }
    }
}
