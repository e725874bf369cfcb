/*
 * Edits one door configuration resource through three pickable fields (access control config,
 * system id, channel) plus a title. The constructor binds each field to a submodel and a select
 * command, registers a details page and attaches validation rules. Load copies the resource into
 * the fields and then clears change tracking; Save writes them back, turning null ids into 0.
 * Picking a system id needs an access control config first: that config's doors are fetched and
 * shown in a selector dialog, and the chosen door sets both system id and title.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using CentralServer;
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.DoorConfig
{
    public class DoorConfigViewModel : ResourceViewModel<CentralServer.DoorConfig>, ITitleProvider
    {
        public DoorConfigViewModel()
        {
            AssignSubmodel(this, x => x.AccessControlConfigId, new ResourceIdImageTextProperty());
            SetCommand(this, x => x.SelectAccessControlConfigIdCommand, new HardCommand(ExecuteSelectAccessControlConfigIdCommand, CanExecuteSelectAccessControlConfigIdCommand));

            // SystemId gets an object-valued property rather than a resource id one because its
            // value is cast to string, not int, in Save and in the validation rule.
            AssignSubmodel(this, x => x.SystemId, new ObjectImageTextProperty(null));
            SetCommand(this, x => x.SelectSystemIdCommand, new HardCommand(ExecuteSelectSystemIdCommand, CanExecuteSelectSystemIdCommand));

            AssignSubmodel(this, x => x.ChannelId, new ResourceIdImageTextProperty());
            SetCommand(this, x => x.SelectChannelIdCommand, new HardCommand(ExecuteSelectChannelIdCommand, CanExecuteSelectChannelIdCommand));
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));

            // Validation
            AddValidationRule<DoorConfigViewModel, string>(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => string.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            // The rule only rejects a boxed int 0; object.Equals(null, 0) is false, so a null
            // value passes this check.
            AccessControlConfigId.AddValidationRule(x => x.Text, () => AccessControlConfigId, x => !object.Equals(x.Value, 0), x => string.Format(Properties.Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
            // The predicate reads SystemId directly instead of x, and needs both a value and a
            // non-blank string.
            SystemId.AddValidationRule(x => x.Text, () => SystemId, x => SystemId.HasValue && !string.IsNullOrWhiteSpace((string)SystemId.Value), x => string.Format(Properties.Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable, Category = "Details")]
        public ImageTextProperty AccessControlConfigId { get; private set; }
        [NotifyPropertyChanged(false)]
        public ICommand SelectAccessControlConfigIdCommand { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable, Category = "Details")]
        public ImageTextProperty SystemId { get; private set; }
        [NotifyPropertyChanged(false)]
        public ICommand SelectSystemIdCommand { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable, Category = "Details")]
        public ImageTextProperty ChannelId { get; private set; }
        [NotifyPropertyChanged(false)]
        public ICommand SelectChannelIdCommand { get; private set; }
        /// <summary>
        /// Raised while ExecuteSelectSystemIdCommand fetches doors and shows its dialog, and read
        /// by CanExecuteSelectSystemIdCommand to block a second run.
        /// </summary>
        private bool _busy;

        #region Title

        public bool CanExecuteSelectAccessControlConfigIdCommand()
        {
            return true;
        }

        public void ExecuteSelectAccessControlConfigIdCommand()
        {
            // The picker is seeded with the current id, or 0 when none is set; the field changes
            // only when the selection succeeds, so cancelling leaves it as it was.
            IResource resource = new global::CentralServer.Resource { Id = (int)(AccessControlConfigId.Value ?? 0) };
            if (Utils.SelectAccessControlConfig(ref resource))
                AccessControlConfigId.Value = resource.Id;
        }

        public bool CanExecuteSelectSystemIdCommand()
        {
            // Unboxes the value as int, so it relies on AccessControlConfigId holding a boxed int;
            // a null value counts as 0.
            return !_busy && (int)(AccessControlConfigId.Value ?? 0) != 0;
        }

        

        public async void ExecuteSelectSystemIdCommand()
        {
            string systemId = (string)SystemId.Value;
            // There is no null fallback here, unlike in CanExecuteSelectSystemIdCommand, so the
            // method relies on that guard having already required a nonzero id.
            int accessControlId = (int)AccessControlConfigId.Value;

            // The flag is set before the await and cleared in finally, so the command stays
            // disabled during the fetch and the dialog and is re-enabled even if the fetch throws.
            _busy = true;
            UpdateState();
            try
            {
                List<DoorRaw> list = await Globals.CurrentSession.DataManager.DoAsync(x => x.GetDoors(accessControlId), System.Threading.CancellationToken.None);
                var doorRows = list;
                // Preselects the door whose SystemId matches the current value; an empty id or no
                // match leaves nothing preselected.
                DoorRaw firstSelectedDoor = !string.IsNullOrEmpty(systemId) ? doorRows.FirstOrDefault(x => x.SystemId == systemId) : null;
                var viewModel = new SingleItemSelectorViewModel<DoorRaw>(() => doorRows) { Current = firstSelectedDoor };
                var wrapper = new ViewWrapper { View = new DoorGridSelectorView { ViewModel = viewModel, TableCaption = Properties.Resources.DoorConfigDetailViewModel_ExecuteSelectSystemIdCommand_TableCation }, ViewHeaderControlMode = GarvanexViewHeaderControl.ViewHeaderControlMode.OkCancel };
                // Fields change only on OK with a row chosen; picking a door copies its SystemId
                // and overwrites any Title typed by hand.
                if (DialogUtils.ShowDialogView(wrapper, null) && viewModel.Current != null)
                {
                    SystemId.Value = viewModel.Current.SystemId;
                    Title = viewModel.Current.Title;
                }
            }
            finally
            {
                _busy = false;
                UpdateState();
            }
        }

        [TrackChanges(Category = "Details", Name = "Title")]
        public string Title
        {
            get { return _title; }
            [UsedImplicitly]
            set { SetProperty2(ref _title, value, "Title"); }
        }
        public bool CanExecuteSelectChannelIdCommand()
        {
            return true;
        }

        public void ExecuteSelectChannelIdCommand()
        {
            IResource resource = new global::CentralServer.Resource() { Id = (int)(ChannelId.Value ?? 0) };
            if (Utils.SelectChannel(ref resource, null, true))
                ChannelId.Value = resource.Id;
        }
        #endregion

        #region Base Save/Load/Properties      

        protected override void Load(CentralServer.DoorConfig resource, ObjectResult response)
        {
            // The loaded resource is kept in a field.
            _resource = resource;

            AccessControlConfigId.Value = resource.AccessControlId;
            SystemId.Value = resource.SystemId;
            Title = resource.Title;
            ChannelId.Value = resource.ChannelId;
            // Change tracking is reset only after every field is assigned, so the loaded values
            // are not counted as user edits.
            ResetChanges();
            UpdateState();
        }

        protected override void Save(CentralServer.DoorConfig resource, UpdateRequest request)
        {
            resource.Title = Title;
            // A null id is saved as 0, so an unselected channel is stored as ChannelId 0, which
            // has no validation rule against it.
            resource.AccessControlId = (int)(AccessControlConfigId.Value ?? 0);
            resource.SystemId = (string)SystemId.Value;
            resource.ChannelId = (int)(ChannelId.Value ?? 0);
        }

        private CentralServer.DoorConfig _resource;
        private string _title;
        #endregion
    }
}
