/*
 * Edits one SoftwareCounter's title and server id as a details page. Load copies both values from
 * the counter and resets change tracking, so they become the unchanged baseline. Save writes them
 * back onto the object it is given. Validation rules require a non-blank title and a selected
 * server, and the select command opens a server picker whose result replaces ServerId.Value.
 */
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

using Resources = Garvanex.Shell.Properties.Resources;

namespace Garvanex.Shell.Views.DetailViews.Counter
{
    public class CounterDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider
    {
        #region Fields

        private SoftwareCounter _resource;

        private string _title;
        #endregion

        #region Public Constructors

        public CounterDetailViewModel()
        {
            ServerId = new ResourceIdImageTextProperty();
            RegisterSubModel(() => ServerId);

            // The command may run only for a counter that is new (Id below zero) or has no server
            // yet (ServerId 0), so a stored counter's server cannot be picked again once set.
            var reviseCameraCommand = new HardCommand(ExecuteSelectServerIdCommand,CanExecuteSelectServerIdCommand);
            SelectServerIdCommand = reviseCameraCommand;
            RegisterCommand(reviseCameraCommand);

            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            // object.Equals compares the boxed value with 0, so a ServerId.Value of 0 fails with
            // the not-selected message and any other id passes.
            ServerId.AddValidationRule(x => x.Text, () => ServerId, x => !Equals(x.Value, 0), x => string.Format(Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));

        }
        #endregion
        #region Public Properties

        public ICommand SelectServerIdCommand { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty ServerId { get; private set; }
        #endregion

        #region Public Methods and Operators

        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = (SoftwareCounter) resource;

            // Writes the backing field rather than Title, so no property notification fires here;
            // ResetChanges below then makes the loaded title and server the baseline.
            _title = _resource.Title;
            ServerId.Value = _resource.ServerId;

            ResetChanges();
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            SoftwareCounter res = (SoftwareCounter) resource;

            res.Title = _title;
            // The unboxing cast needs ServerId.Value to hold an int.
            res.ServerId = (int) ServerId.Value;
        }
        #endregion

        #region ITitleProvider Members

        [TrackChanges]
        public string Title
        {
            get { return _title; }
            [UsedImplicitly]
            set { SetProperty2(ref _title, value, "Title"); }
        }
        #endregion

        #region Methods

        public bool CanExecuteSelectServerIdCommand()
        {
            return _resource.Id < 0 || _resource.ServerId == 0;
        }

        public void ExecuteSelectServerIdCommand()
        {
            // A null ServerId.Value is passed as Id 0; the picker gets r by ref, and r.Id is taken
            // as the chosen server only when it returns true.
            Resource rr = new Resource {Id = (int) (ServerId.Value ?? 0)};

            IResource r = rr;

            if (Utils.SelectServerForDevice(ref r, true, true))
            {
                ServerId.Value = r.Id;
            }
        }
        #endregion
    }
}
