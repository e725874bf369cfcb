/*
 * Backup step of a wizard. It holds which data groups to back up, the target file and a
 * description. Load fills in defaults, and StartBackup runs InformationHelper.BackupConfiguration
 * on a background task, passing this object as the event handler. Progress callbacks arrive off
 * the UI thread and are posted to the SynchronizationContext captured at construction. Once Cancel
 * is requested, OnBackupProgress returns false. ProcessTask runs on the UI context afterwards and
 * moves the parent wizard forward, back, or into the failure flow.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
	public class BackupViewModel : ChangeableViewModel, IBackupEventHandler
	{
		#region Fields

		/// <summary>
		/// Owning wizard. Every StateChanged of this model is forwarded to it so its navigation
		/// commands re-evaluate.
		/// </summary>
		private readonly BackupRestoreViewModel _parent;
		private bool _allowChangeAudit;
		private bool _allowChangeConfiguration;
		private bool _allowChangeEvents;
		private bool _allowChangeVca;
		private string _description;
		private string _filename;
		/// <summary>
		/// True when the user already accepted overwriting the current file in the save dialog. Any
		/// change of Filename clears it.
		/// </summary>
		private bool _ignoreFileExitsts;
		private bool _includeAudit;
		private bool _includeConfiguration;
		private bool _includeEvents;
		private bool _includeVca;
		private bool _isLoaded;
		private CancellationTokenSource _tokenSource;

		#endregion

		#region Constructors

		public BackupViewModel(BackupRestoreViewModel parent)
		{
			_parent = parent;
			// Captured here, so the model must be built on the UI thread for the posted progress
			// updates to reach the UI.
			SynchronizationContext = SynchronizationContext.Current;

			var selectCmd = new HardCommand(ExecuteSelectFileCommand, CanExecuteSelectFileCommand);
			ICommand commandBase = selectCmd;
			SelectFileCommand = selectCmd;
			RegisterCommand(commandBase);

			StateChanged += BackupViewModel_StateChanged;
		}

		#endregion

		#region Properties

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
			get { return _description; }
			set { SetProperty2(ref _description, value, "Description"); }
		}

		public int ErrorCode { get; set; }

		public string Filename
		{
			get { return _filename; }
			set
			{
				// string.Equals handles nulls, so the flag resets only on a real change of path.
				if (!string.Equals(_filename, value))
				{
					_ignoreFileExitsts = false;
				}
				SetProperty2(ref _filename, value, "Filename");
			}
		}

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
		public ICommand SelectFileCommand { get; private set; }
		public SynchronizationContext SynchronizationContext { get; set; }

		#endregion

		#region IBackupEventHandler Members

		void IBackupEventHandler.OnBackupStarted()
		{
			Helpers.Post(SynchronizationContext, delegate
			{
				Percent = 0;
				UpdateState();
			});

			// Blocks the backup worker thread for two seconds after the start update is posted;
			// the posted update is not delayed.
			Thread.Sleep(2000);
		}

		bool IBackupEventHandler.OnBackupProgress(int percent)
		{
			// Returning false is how cancellation reaches the running backup, since the token
			// given to StartNew only stops a task that has not started yet.
			if (_tokenSource != null && _tokenSource.IsCancellationRequested)
			{
				return false;
			}

			Helpers.Post(SynchronizationContext, delegate
			{
				Percent = percent;
				UpdateState();
			});

			return true;
		}

		void IBackupEventHandler.OnBackupFinished()
		{
			Helpers.Post(SynchronizationContext, delegate
			{
				Percent = 100;
				UpdateState();
			});
		}

		#endregion

		#region Public methods

		public bool CanBackup()
		{
			try
			{
				// Needs both a folder and a file part. For "C:\b.lxb" this is true; for "b.lxb"
				// the directory is empty, and for "C:\" the file name is empty, so both give
				// false.
				return !string.IsNullOrWhiteSpace(Path.GetDirectoryName(Filename)) && !string.IsNullOrWhiteSpace(Path.GetFileName(Filename));
			}
			catch
			{
				// Path methods can throw on malformed paths; any such path counts as not
				// backupable.
				return false;
			}
		}

		public void Cancel()
		{
			if (_tokenSource != null)
			{
				_tokenSource.Cancel(true);
			}
		}

		public bool ConfirmOverwrite()
		{
			// Skips the prompt when the save dialog already handled it for this same path.
			if (_ignoreFileExitsts)
			{
				return true;
			}

			if (!File.Exists(Filename))
			{
				return true;
			}

			if (DialogUtils.ShowConfirmation(
				Resources.BackupViewModel_ConfirmOverwrite_Question,
				string.Format(Resources.BackupViewModel_ConfirmOverwrite_Info, Path.GetFileName(Filename)),
				Resources.BackupViewModel_ConfirmOverwrite_Caption,
				MessageBoxIcon.Exclamation,
				null) == DialogResult.Yes)
			{
				return true;
			}

			return false;
		}

		public void Load(bool force)
		{
			// Defaults are applied once; force resets user choices back to the defaults.
			if (_isLoaded && !force)
			{
				return;
			}
			_isLoaded = true;

			// Configuration is always included and cannot be unticked; the other groups can.
			AllowChangeConfiguration = false;
			AllowChangeEvents = true;
			AllowChangeAudit = true;
			AllowChangeVca = true;

			IncludeConfiguration = true;
			IncludeEvents = true;
			IncludeAudit = true;
			IncludeVca = true;

			string backupDirectory = InformationHelper.GetBackupDirectory();
			string fileName = string.Format(Resources.Backup_file_name_format, DateTime.Now, "lxb");

			Filename = Path.Combine(backupDirectory, fileName);
			UpdateState();
		}

		public void StartBackup()
		{
			// Builds the flag set from the checkboxes. With only Configuration and Events ticked
			// this is Configuration | Events.
			BackupFileGroup backupGroups = (IncludeConfiguration ? BackupFileGroup.Configuration : BackupFileGroup.None) 
				| (IncludeEvents ? BackupFileGroup.Events : BackupFileGroup.None) 
				| (IncludeAudit ? BackupFileGroup.Audit : BackupFileGroup.None)
				| (IncludeVca ? BackupFileGroup.VCA : BackupFileGroup.None) ;

			_tokenSource = new CancellationTokenSource();
			CancellationToken token = _tokenSource.Token;
			Task<BackupResultData> task = Task.Factory.StartNew(() => InformationHelper.BackupConfiguration(Filename, Description, backupGroups, this), token);
			// FromCurrentSynchronizationContext requires StartBackup to be called on the UI
			// thread, so ProcessTask runs there too.
			task.ContinueWith(ProcessTask, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
		}

		#endregion

		#region Non-public methods

		private void BackupViewModel_StateChanged(object sender, EventArgs e)
		{
			((CommandViewModel)_parent).UpdateState();
		}

		private bool CanExecuteSelectFileCommand()
		{
			return true;
		}

		private void ExecuteSelectFileCommand()
		{
			string initialDirectory;
			string filename;

			try
			{
				initialDirectory = Path.GetDirectoryName(Filename);
				filename = Path.GetFileName(Filename);
			}
			catch
			{
				initialDirectory = InformationHelper.GetBackupDirectory();
				filename = string.Format(Resources.Backup_file_name_format, DateTime.Now, "lxb");
			}

			var fileDialog = new SaveFileDialog
			{
				Title = Resources.BackupViewModel_ExecuteSelectFileCommand_Title,
				InitialDirectory = initialDirectory,
				Filter = string.Format(Resources.Backup_file_format, "lxb"),
				FilterIndex = 1,
				FileName = filename
			};

			if (fileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			Filename = fileDialog.FileName;
			// The save dialog's own overwrite prompt has already been answered for this file, so
			// ConfirmOverwrite skips asking again. The flag stays set until the file name
			// changes.
			_ignoreFileExitsts = File.Exists(Filename);
		}

		private void ProcessTask(Task<BackupResultData> task)
		{
			try
			{
				// Checked first, so a user cancel sends the wizard back even if the backup itself
				// finished.
				if (_tokenSource.IsCancellationRequested)
				{
					_parent.ExecutePreviousCommand();
					UpdateState();
					return;
				}

				if (task.IsCanceled)
				{
					_parent.ExecutePreviousCommand();
					UpdateState();
					return;
				}

				// A thrown exception leaves the task faulted; its HResult becomes the wizard's
				// error code.
				if (task.IsFaulted)
				{
					_parent.ErrorCode = task.Exception != null ? task.Exception.HResult : 0;
					_parent.Restart(FlowKind.BackupFailed);
					return;
				}

				// Only the ran-to-completion case remains here, so reading Result does not throw.
				if (task.IsCompleted)
				{
					if (task.Result.Succeeded)
					{
						_parent.ErrorCode = 0;
						_parent.ExecuteNextCommand();
					}
					else if (task.Result.Error == -2147467260)
					{
						_parent.ExecutePreviousCommand();
						UpdateState();
					}
					else
					{
						_parent.ErrorCode = task.Result.Error;
						_parent.Restart(FlowKind.BackupFailed);
					}
				}
			}
			finally
			{
				// Cleared on every path so later progress callbacks and Cancel calls see no
				// pending operation.
				_tokenSource = null;
			}
		}

		#endregion
	}
}
