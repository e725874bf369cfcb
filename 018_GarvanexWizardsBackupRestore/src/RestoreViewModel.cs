/*
 * Drives the restore part of the wizard. A restore point comes either from the current row of a
 * folder grid or from a single chosen file, and the user picks which data groups to restore.
 * StartRestore runs a background task that first makes an automatic backup of all groups, then
 * stops the services, restores the selected groups and restarts the services if the restore
 * succeeds. Progress callbacks from both phases are posted to the captured UI context and mapped
 * onto one 0–100 percent scale. ProcessTask then sends the parent wizard back a page, forward, or
 * into the failure flow. A cancellation token source exists only while a restore runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell.Extensions;
using Garvanex.Wizards.Infrastructure.Tools;
using Garvanex.Views;
using Garvanex.Wizards.Properties;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Wizards.BackupRestore
{
    public class RestoreViewModel : ChangeableViewModel, IRestoreEventHandler, IBackupEventHandler
    {
      
        public RestoreViewModel(BackupRestoreViewModel parent)
        {
            _restorePoints = new UiBindingList<RestorePointGridItem>();

            _parent = parent;

            RegisterProperty<RestoreViewModel, string>(x => x.Filename);
            RegisterProperty<RestoreViewModel, string>(x => x.FolderName);
            RegisterProperty<RestoreViewModel, string>(x => x.Description);

            // The context is taken from the constructing thread, so this object must be created on
            // the UI thread for the Post and Send calls to reach it.
            SynchronizationContext = SynchronizationContext.Current;

            ICommand selectFileCommand = SelectFileCommand = new HardCommand(ExecuteSelectFileCommand, CanExecuteSelectFileCommand);
            RegisterCommand(selectFileCommand);

            ICommand selectFolderCommand = SelectFolderCommand = new HardCommand(ExecuteSelectFolderCommand, CanExecuteSelectFolderCommand);
            RegisterCommand(selectFolderCommand);
   
            RestorePointsViewModel = new RestorePointsViewModel(_restorePoints);
            // When the grid's current row changes, state is recomputed because RestorePoint, and
            // with it CanRestore1 and CanRestore2, depend on that row.
            RestorePointsViewModel.StateChanged += RestorePointsViewModel_CurrentChanged;

            StateChanged += RestoreViewModel_StateChanged;
        }

        private void RestorePointsViewModel_CurrentChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        public bool AllowChangeAudit
        {
            get { return _allowChangeAudit; }
            set { SetProperty2(ref _allowChangeAudit, value, "AllowChangeAudit"); }
        }

        public bool AllowChangeConfiguration
        {
            get { return _allowChangeConfiguration; }
            set { SetProperty2(ref _allowChangeConfiguration, value, "AllowChangeConfiguration"); }
        }

        public bool AllowChangeEvents
        {
            get { return _allowChangeEvents; }
            set { SetProperty2(ref _allowChangeEvents, value, "AllowChangeEvents"); }
        }

        public bool AllowChangeVca
        {
            get { return _allowChangeVca; }
            set { SetProperty2(ref _allowChangeVca, value, "AllowChangeVca"); }
        }

        public string Description
        {
            get { return RestorePoint.Get(x => x.Description); }
        }

        public string Filename { get; private set; }

        public string FolderName { get; private set; }

        public bool IncludeAudit
        {
            get { return _includeAudit; }
            set { SetProperty2(ref _includeAudit, value, "IncludeAudit"); }
        }

        public bool IncludeConfiguration
        {
            get { return _includeConfiguration; }
            set { SetProperty2(ref _includeConfiguration, value, "IncludeConfiguration"); }
        }

        public bool IncludeEvents
        {
            get { return _includeEvents; }
            set { SetProperty2(ref _includeEvents, value, "IncludeEvents"); }
        }

        public bool IncludeVca
        {
            get { return _includeVca; }
            set { SetProperty2(ref _includeVca, value, "IncludeVca"); }
        }

        public int Percent { get; set; }


        public RestorePointSelectionKind RestorePointSelectionKind
        {
            get { return _restorePointSelectionKind; }
            set { SetProperty2(ref _restorePointSelectionKind, value, "RestorePointSelectionKind"); }
        }

        public RestorePointsViewModel RestorePointsViewModel { get; private set; }

        public ICommand SelectFileCommand { get; private set; }

        public ICommand SelectFolderCommand { get; private set; }

        public SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// In Folder mode the grid's current row is used, and in File mode the item from the last
        /// file read successfully. Any other kind yields null.
        /// </summary>
        private RestorePointGridItem RestorePoint
        {
            get
            {
                switch (_restorePointSelectionKind)
                {
                    case RestorePointSelectionKind.Folder:
                        return RestorePointsViewModel.Current;
                    case RestorePointSelectionKind.File:
                        return _restorePoint;
                    default:
                        return null;
                }
            }
        }

        #region Public Methods
        /// <summary>
        /// The percent reset is posted to the UI thread, and then the calling thread is held for
        /// two seconds.
        /// </summary>
        void IBackupEventHandler.OnBackupStarted()
        {
            Helpers.Post(SynchronizationContext, () =>
                {
                    Percent = 0;
                    UpdateState();
                });

            Thread.Sleep(2000);
        }

        bool IBackupEventHandler.OnBackupProgress(int percent)
        {
            // Returning false once cancellation is requested tells the caller to stop, and no UI
            // update is posted in that case.
            if ((_tokenSource != null) && _tokenSource.IsCancellationRequested) return false;
            Helpers.Post(SynchronizationContext, () =>
                {
                    // The backup phase fills the first half of the bar: 40 becomes 20 and 99
                    // becomes 49, because integer division truncates.
                    Percent = percent / 2;
                    UpdateState();
                });

            return true;
        }

        void IBackupEventHandler.OnBackupFinished()
        {
            Helpers.Post(SynchronizationContext, () =>
                {
                    Percent = 50;
                    UpdateState();
                });
        }

        void IRestoreEventHandler.OnRestoreStarted()
        {
            Helpers.Post(SynchronizationContext, () =>
            {
                Percent = 50;
                UpdateState();
            });

            Thread.Sleep(2000);
        }

        bool IRestoreEventHandler.OnRestoreProgress(int percent)
        {
            if ((_tokenSource != null) && _tokenSource.IsCancellationRequested) return false;
            Helpers.Post(SynchronizationContext, () =>
                {
                    // The restore phase fills the second half: 40 becomes 50 + 20 = 70.
                    Percent = 50 + percent / 2;
                    UpdateState();
                });
            return true;
        }

        void IRestoreEventHandler.OnRestoreFinished()
        {
            Helpers.Post(SynchronizationContext, () =>
                {
                    Percent = 100;
                    UpdateState();
                });
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Has an effect only while a restore runs, because ProcessTask clears the source when the
        /// task ends.
        /// </summary>
        public void Cancel()
        {
            if (_tokenSource != null)
            {
                _tokenSource.Cancel(true);
            }
        }

        public bool CanRestore1()
        {
            return RestorePoint.Get(x => x.IsApplicable);
        }

        /// <summary>
        /// Same as CanRestore1, but also needs at least one group selected, so a point with every
        /// Include flag off cannot start a restore.
        /// </summary>
        public bool CanRestore2()
        {
            return RestorePoint.Get(x => x.IsApplicable) && (IncludeConfiguration || IncludeAudit || IncludeEvents || IncludeVca);
        }

        public void Load1(bool force)
        {
            // Without force, the folder is read only on the first call, and later calls keep
            // whatever grid contents and folder the user has since chosen.
            if (_isLoaded && !force) return;
            _isLoaded = true;

            FolderName = InformationHelper.GetBackupDirectory();
            ReadFolder(FolderName);

            UpdateState();
        }

        /// <summary>
        /// For a point holding configuration and audit only, IncludeConfiguration ends true but
        /// locked, IncludeAudit true and changeable, and events and VCA false and locked. Groups
        /// the backup lacks can never be switched on here.
        /// </summary>
        public void Load2()
        {
            IncludeConfiguration = RestorePoint.Get(x => x.HasConfiguration);
            AllowChangeConfiguration = false;

            IncludeEvents = RestorePoint.Get(x => x.HasEvents);
            AllowChangeEvents = IncludeEvents;

            IncludeAudit = RestorePoint.Get(x => x.HasAudit);
            AllowChangeAudit = IncludeAudit;

            IncludeVca = RestorePoint.Get(x => x.HasVca);
            AllowChangeVca = IncludeVca;

            UpdateState();
        }

        public void StartRestore()
        {
            // A new source is created for each run, so a cancel from an earlier run does not carry
            // over.
            _tokenSource = new CancellationTokenSource();
            CancellationToken token = _tokenSource.Token;

            Task<BackupResultData> task = Task.Factory.StartNew(() => RestoreInternal(token), token);

            // CancellationToken.None makes the continuation run even when the task was cancelled,
            // and it is scheduled on the caller's context, so StartRestore must be called from the
            // UI thread.
            task.ContinueWith(ProcessTask, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }
        #endregion
        #region Private methods
        private bool CanExecuteSelectFileCommand()
        {
            return true;
        }

        private bool CanExecuteSelectFolderCommand()
        {
            return true;
        }

        private void ExecuteSelectFileCommand()
        {
            string defaultFolderName = InformationHelper.GetBackupDirectory();

            var ofd = new OpenFileDialog
                {
                    Title = Resources.RestoreViewModel_ExecuteSelectFileCommand_Title,
                    InitialDirectory = defaultFolderName,
                    Filter = String.Format(Resources.Backup_file_format, "lxb"),
                    FilterIndex = 1
                };

            bool ok = (ofd.ShowDialog() == DialogResult.OK);
            // If the dialog is dismissed, the earlier file and restore point stay unchanged.
            if (!ok) return;

            BackupResultData backupResultData;

            try
            {
                backupResultData = InformationHelper.GetBackupResultData(ofd.FileName);
                // If reading or wrapping the file throws, _restorePoint and Filename keep their
                // old values and only an error is shown.
                _restorePoint = new RestorePointGridItem(backupResultData);
            }
            catch
            {
                DialogUtils.ShowError(Resources.RestoreViewModel_ExecuteSelectFileCommand_Error_occured_while_reading_file);
                return;
            }

            Filename = ofd.FileName;

            UpdateState();
        }

        private void ExecuteSelectFolderCommand()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog
            {
                SelectedPath = FolderName
            };

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                FolderName = fbd.SelectedPath;
                ReadFolder(FolderName);
            }

            // State is refreshed even when the folder dialog is cancelled.
            UpdateState();
        }

        private void ProcessTask(Task<BackupResultData> task)
        {
            try
            {
                // This check comes first: a user cancel, a No to continuing after a failed backup,
                // and a failed service stop all set it. The last case returns a null result, and
                // this branch keeps task.Result from being dereferenced.
                if (_tokenSource.IsCancellationRequested)
                {
                    _parent.ExecutePreviousCommand();
                    UpdateState();
                }
                else if (task.IsCanceled)
                {
                    _parent.ExecutePreviousCommand();
                    UpdateState();
                }
                else if (task.IsFaulted)
                {
                    // HResult of the AggregateException is passed on, and 0 is used only when no
                    // exception is present.
                    _parent.ErrorCode = task.Exception != null ? task.Exception.HResult : 0;
                    _parent.Restart(FlowKind.RestoreFailed);
                }
                else if (task.IsCompleted)
                {
                    BackupResultData res = task.Result;

                    if (res.Succeeded)
                    {
                        _parent.ExecuteNextCommand();
                    }
                    else
                    {
                        // A failed result with exactly this error code goes back a page like a
                        // cancel, and any other error code goes to the failure flow.
                        if (res.Error == -2147467260)
                        {
                            _parent.ExecutePreviousCommand();
                            UpdateState();
                        }
                        else
                        {
                            _parent.ErrorCode = res.Error;
                            _parent.Restart(FlowKind.RestoreFailed);
                        }
                    }
                }
            }
            finally
            {
                // Clearing the source here ends the running state, so later progress checks and
                // Cancel calls see null.
                _tokenSource = null;
            }
        }

        private void ReadFolder(string folder)
        {
            List<BackupResultData> list = InformationHelper.GetAvailableBackupFiles(folder, 0, 0);
            // Reset replaces the whole list, with the newest backups first by converted timestamp.
            _restorePoints.Reset(list.Select(x => new RestorePointGridItem(x)).OrderByDescending(x => x.Timestamp));
        }

        private BackupResultData RestoreInternal(CancellationToken token)
        {
            string backupFolderName = InformationHelper.GetBackupDirectory();
            // The automatic backup goes to the default backup folder under a name built from the
            // current time and the "lxb" extension.
            string filename = String.Format(Resources.Backup_file_name_format, DateTime.Now, "lxb");
            string backupFilename = System.IO.Path.Combine(backupFolderName, filename);

            string description = Resources.RestoreViewModel_AutomatedBackupDescription;

            BackupResultData res;

            try
            {
                res = InformationHelper.BackupConfiguration(
                    backupFilename,
                    description,
                    (BackupFileGroup.Configuration | BackupFileGroup.Events | BackupFileGroup.Audit | BackupFileGroup.VCA),
                    this);
            }
            catch
            {
                // A thrown error is treated like a failed result, so the user is still asked
                // whether to continue.
                res = null;
            }

            if ((res == null) || !res.Succeeded)
            {
                DialogResult dialogResult = DialogResult.Cancel;

                // The answer is read right after Send, so this depends on the delegate having run
                // by then. If the dialog gives anything other than No, the restore goes ahead.
                Helpers.Send(SynchronizationContext, () =>
                    {
                        dialogResult = DialogUtils.ShowQuestion(Resources.RestoreViewModel_RestoreInternal_backupFailed, Resources.RestoreViewModel_RestoreInternal_ContinueQuestion);

                    });

                if (dialogResult == DialogResult.No)
                {
                    _tokenSource.Cancel(true);
                }
            }

            // Throwing with the token given to StartNew ends the task as cancelled. This covers
            // both a No answer and an earlier user cancel.
            token.ThrowIfCancellationRequested();

            bool servicesResult = false;
            Helpers.Send(SynchronizationContext, () => { servicesResult = ServerManager.StopServices(true); });

            if (!servicesResult)
            {
                // Cancelling before returning null makes ProcessTask take its cancellation branch
                // rather than read a null result.
                _tokenSource.Cancel(true);
                return null;
            }

            // Only the groups still ticked are restored. For example, configuration and audit give
            // Configuration | Audit.
            BackupFileGroup fileGroups =
                (IncludeConfiguration ? BackupFileGroup.Configuration : BackupFileGroup.None) |
                (IncludeEvents ? BackupFileGroup.Events : BackupFileGroup.None) |
                (IncludeAudit ? BackupFileGroup.Audit : BackupFileGroup.None) |
                (IncludeVca ? BackupFileGroup.VCA : BackupFileGroup.None);

            // RestorePoint is read on this worker thread, so changing the selection while the
            // restore runs would change the path used.
            var resultData = InformationHelper.RestoreConfiguration(
                RestorePoint.Path,
                fileGroups,
                this);

            if (resultData.Succeeded)
            {
                // Services are restarted only after a successful restore, so after a failed one
                // they stay stopped.
                ServerHelpers.TryStartAllServices();
            }

            return resultData;
        }

        private void RestoreViewModel_StateChanged(object sender, EventArgs e)
        {
            // Forwards every change of this model to the parent so the parent re-evaluates its own
            // state.
            _parent.UpdateState();
        }

        #endregion
        #region Private Fields
        private readonly BackupRestoreViewModel _parent;
        private readonly UiBindingList<RestorePointGridItem> _restorePoints;
        private bool _allowChangeAudit;
        private bool _allowChangeConfiguration;
        private bool _allowChangeEvents;
        private bool _allowChangeVca;
        private bool _includeAudit;
        private bool _includeConfiguration;
        private bool _includeEvents;
        private bool _includeVca;
        private bool _isLoaded;
        private RestorePointGridItem _restorePoint;
        /// <summary>
        /// Folder is the default, so RestorePoint starts out following the grid's current row.
        /// </summary>
        private RestorePointSelectionKind _restorePointSelectionKind = RestorePointSelectionKind.Folder;
        /// <summary>
        /// Non-null only between StartRestore and the end of ProcessTask.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        #endregion
    }
}
