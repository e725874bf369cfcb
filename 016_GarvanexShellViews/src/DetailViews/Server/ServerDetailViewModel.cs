/*
 * Edits one CentralServer.Server on its details page: its title, sync mode and failover role, plus
 * read-only flags for its other roles. Load stores the object, registers its Title, SyncMode and
 * Roles for change tracking, and sets the current state as the baseline. Save copies those same
 * three fields onto the object being saved. The setters call UpdateState only when a value has
 * actually changed. A command opens the server's VCA license dialog and is blocked while a
 * previous call is still running.
 */
using System.Linq.Expressions;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    public class ServerDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider
    {
        private CentralServer.Server _resource;
        private bool _isProcessing;

        public ServerDetailViewModel()
        {
            // Validation fails when the title is null, empty or only whitespace.
            AddValidationRule(() => Title, () => this,
                x => !string.IsNullOrWhiteSpace(x.Title),
                x => Properties.Resources.ServerDetailViewModel_TitleField_Error);

            ShowOpenVcaLicenseCommand = new HardCommand(
                ExecuteShowOpenVcaLicenseCommand,
                CanExecuteShowOpenVcaLicenseCommand);
            RegisterCommand(ShowOpenVcaLicenseCommand);
        }

        private bool CanExecuteShowOpenVcaLicenseCommand()
        {
            // _isProcessing is set only for the duration of ExecuteShowOpenVcaLicenseCommand, so
            // the command cannot start again while it runs.
            return !_isProcessing;
        }

        public void ExecuteShowOpenVcaLicenseCommand()
        {
            _isProcessing = true;

            try
            {
                // Only GarvanexException is caught and shown to the user. Other exceptions
                // propagate, but the finally block still clears the flag.
                ServerHelpers.Execute(_resource.Id,
                    x => x.ShowServerVcaLicenseProperties(
                        (int)DialogUtils.GetActiveFormHandle(),
                        Properties.Resources.ServerDetailViewModel_ExecuteShowOpenVcaLicenseCommand_Title));
            }
            catch (GarvanexException exception)
            {
                DialogUtils.ShowError(exception.Message);
            }
            finally
            {
                _isProcessing = false;
            }

            // UpdateState runs after the finally block, so it is skipped when an exception other
            // than GarvanexException leaves the method.
            UpdateState();
        }


        public string Key { get { return _resource.Key; } }

        [NotifyPropertyChanged(false)]
        public bool IsNew { get { return _resource.IsNew(); } }

        [NotifyPropertyChanged(false)]
        public bool IsFailoverNode
        {
            get { return ServerHelpers.HasRole(_resource, CentralServer.ServerRoles.Failover); }
            [UsedImplicitly]
            set
            {
                // SetRole's result decides whether anything changed; UpdateState runs only in that
                // case.
                if (ServerHelpers.SetRole(_resource, CentralServer.ServerRoles.Failover, value))
                    UpdateState();
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IsCentralServer { get { return ServerHelpers.HasRole(_resource, CentralServer.ServerRoles.CentralServer); } }

        [NotifyPropertyChanged(false)]
        public bool IsMirroring { get { return ServerHelpers.HasRole(_resource, CentralServer.ServerRoles.Mirror); } }

        public CentralServer.ServerSyncMode SyncMode
        {
            get { return _resource.SyncMode; }
            set { if (SetProperty(() => _resource.SyncMode, x => _resource.SyncMode = x, value, () => SyncMode)) UpdateState(); }
        }

        public string Title
        {
            // Returns null before Load has been called, instead of reading through a missing
            // resource.
            get { return _resource == null ? null : _resource.Title; }
            set { if (SetProperty(() => _resource.Title, x => _resource.Title = x, value, () => Title)) UpdateState(); }
        }

        public void Load(CentralServer.ICSObject resource, CentralServer.ObjectResult response)
        {
            _resource = (CentralServer.Server)resource;

            TrackChanges(() => _resource.Title, null);
            TrackChanges(() => _resource.SyncMode, null);
            TrackChanges(() => _resource.Roles, null);

            // ResetChanges follows the three TrackChanges registrations, so the values just loaded
            // become the unchanged starting state.
            ResetChanges();
            UpdateState();
        }
        public void Save(CentralServer.ICSObject resource, CentralServer.UpdateRequest request)
        {
            var target = (CentralServer.Server)resource;
            // When the target is the loaded object itself, the edits are already on it and nothing
            // needs to be copied.
            if (ReferenceEquals(target, _resource))
                return;

            target.Title = _resource.Title;
            target.SyncMode = _resource.SyncMode;
            target.Roles = _resource.Roles;
        }

        #region Commands

        public Garvanex.Infrastructure.Bindings.Commands.ICommand ShowOpenVcaLicenseCommand { get; private set; }

        #endregion
    }
}
