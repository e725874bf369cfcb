using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Utils = Garvanex.Shell.Views.Common.Utils;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>
    /// View model for a "Create Bookmark" action.
    /// </summary>
    public class CreateBookmarkActionDetailViewModel : ActionDetailViewModel
    {
        /// <summary>
        /// Backing store for every bookmark field; it is replaced wholesale on Load, so properties
        /// always read through it rather than caching values.
        /// </summary>
        private CreateBookmarkData _data;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CreateBookmarkActionDetailViewModel() :
            base(ActionTypes.CreateBookmark, UseOption.Required)
        {
            // Start from empty data so property getters and the validation rules work before any
            // Load has run.
            _data = new CreateBookmarkData();

            // BookmarkTitle field is a required field.
            AddValidationRule(() => BookmarkTitle, () => this,
                x => !string.IsNullOrWhiteSpace(x.BookmarkTitle),
                x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

            // User timeout requirements use input validator.
            AddValidationRule<CreateBookmarkActionDetailViewModel, int>(() => RequestTimeoutSeconds, () => this,
                x => !x.RequestUserDescription || (ValidationHelpers.IsInRange(x.RequestTimeoutSeconds, 5, 600)),
                x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 5, 600));

            // Command to select a target.
            var selectSendTo = new HardCommand(ExecuteSelectSendToCommand, CanExecuteSelectSendToCommand);
            // The command is both exposed for binding and registered with the base, so its enabled
            // state is refreshed with the view model.
            SelectSendToCommand = selectSendTo;
            RegisterCommand(selectSendTo);

            // Send To binding property.
            SendToProperty = new ImageTextProperty(0);
            // Subscribe before RegisterSubModel so the first Reset in Load already fills in the
            // display text and image.
            SendToProperty.Updating += SendToProperty_Updating;
            RegisterSubModel(() => SendToProperty);
        }

        /// <summary>
        /// Binding command to change the selected target.
        /// </summary>
        public ICommand SelectSendToCommand { get; private set; }

        /// <summary>
        /// Executes the command to change the target.
        /// </summary>
        private void ExecuteSelectSendToCommand()
        {
            // Create new resource selection control.
            IResource resource = new Resource {Id = (int)SendToProperty.Value};
            // The selection dialog starts from the current target; on cancel the property is left
            // unchanged.
            if (Utils.SelectUserOrUserGroup(ref resource, true))
            {
                // Set selected object.
                SendToProperty.Value = resource.Id;
            }
        }

        /// <summary>
        /// Returns whether the command to edit the target can be executed.
        /// </summary>
        private bool CanExecuteSelectSendToCommand()
        {
            return true;
        }

        /// <summary>
        /// Updates the display text whenever the target changes.
        /// </summary>
        private void SendToProperty_Updating(object sender, System.EventArgs e)
        {
            // Text and image are derived from the id on every update, so only Value needs setting
            // elsewhere.
            SendToProperty.Text = SendToProperty.Value.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter);
            SendToProperty.Image = Globals.CurrentSession.DataReader.GetCachedItem<Resource>((int)SendToProperty.Value).GetImage16();
        }

        /// <summary>
        /// The user/user group to send the bookmark to.
        /// </summary>
        [TrackChanges]
        public ImageTextProperty SendToProperty { get; private set; }

        /// <summary>
        /// Whether we should request a user description when this action is triggered.
        /// </summary>
        [TrackChanges]
        public bool RequestUserDescription
        {
            // Any mode other than Request reads as false, and setting false stores None.
            get { return _data.UserDescriptionRequestMode == UserDescriptionRequestModes.Request; }
            [UsedImplicitly]
            set { SetProperty2(() => _data.UserDescriptionRequestMode, x => _data.UserDescriptionRequestMode = x, value ? UserDescriptionRequestModes.Request : UserDescriptionRequestModes.None, "RequestUserDescription"); }
        }

        /// <summary>
        /// The title of the bookmark.
        /// </summary>
        [TrackChanges]
        public string BookmarkTitle
        {
            get { return _data.Title; }
            [UsedImplicitly]
            set { SetProperty2(() => _data.Title, x => _data.Title = x, value, "BookmarkTitle"); }
        }

        /// <summary>
        /// Description for the bookmark.
        /// </summary>
        [TrackChanges]
        public string Description
        {
            get { return _data.Description; }
            [UsedImplicitly]
            set { SetProperty2(() => _data.Description, x => _data.Description = x, value, "Description"); }
        }

        /// <summary>
        /// The amount of time that can pass before a user description request is timed out on the target servers.
        /// </summary>
        [TrackChanges]
        public int RequestTimeoutSeconds
        {
            get { return _data.RequestTimeoutSeconds; }
            [UsedImplicitly]
            set { SetProperty2(() => _data.RequestTimeoutSeconds, x => _data.RequestTimeoutSeconds = x, value, "RequestTimeoutSeconds"); }
        }

        /// <summary>
        /// Loads the specified action into the view model.
        /// </summary>
        /// <param name="resource">The resource to load.</param>
        /// <param name="response">The server response that the resource was created from.</param>
        public override void Load(ICSObject resource, ObjectResult response)
        {
            // Casting is required here because the base API passes a general object; a non-action
            // resource throws.
            var action = (CentralServer.Action)resource;

            // Only load this view model if this action is the correct type.
            if (!resource.IsNew() && action.ActionType != _actionType)
            {
                // A saved action of another type is left untouched so this editor does not
                // overwrite its data.
                return;
            }

            // The base load must run before the data is decoded; for a new action of another type
            // the bookmark data is started empty.
            base.Load(resource, response);

            // Load data from action.
            _data = action.ActionType == _actionType ? action.DecodeAsCreateBookmarkData() : new CreateBookmarkData();

            // Load send to property,
            SendToProperty.Reset(action.ResourceParameterId);

            // Update the UI bindings.
            ResetChanges();
            // Changes are reset after loading so the freshly loaded values are not reported as
            // user edits.
            UpdateState();
        }

        /// <summary>
        /// Saves the data in view model into the specified resource.
        /// </summary>
        /// <param name="resource">The resource to save into.</param>
        /// <param name="request">The update to save the resource in.</param>
        public override void Save(ICSObject resource, UpdateRequest request)
        {
            // Base implementation sets the action type and enabled properties.
            base.Save(resource, request);
            var action = (CentralServer.Action)resource;

            // Set the target user or user group.
            action.ResourceParameterId = (int)SendToProperty.Value;

            // Encoding runs after the base save and the target id, so the bookmark data is written
            // last onto the action.
            _data.Encode(action);
        }

        protected override string GenerateTitle()
        {
            // With no target the title still formats, using an empty target name.
            var target = Target != null ? Target.Title : string.Empty;
            var actionType = _actionType.GetDisplayName();

            return string.Format(Resources.SendMailActionDetailViewModel_GenerateTitle_Format, target, actionType);
        }
    }
}
