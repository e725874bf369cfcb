/*
 * Runs one archive backup wizard session. It first looks for a saved unfinished task and asks
 * whether to resume it, then logs in to the server with a retry loop and fetches the user's backup
 * resources. For a resumed task it also checks the encryption password, and it finally shows the
 * main wizard dialog with the resulting view model. Login shows a progress dialog while
 * connecting, and connection_StateChanged closes it; the two share the _stateChanged flag and the
 * _viewDialog field. Any exception during setup becomes an error view model shown in that same
 * dialog.
 */
#region Using Directives

using System;
using System.Threading;
using System.Windows.Forms;

using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views;
using Garvanex.Views.Login2;
using Garvanex.Views.Passwords;

using DialogResult = System.Windows.Forms.DialogResult;

using Properties = Garvanex.ArchiveBackupWizard.Properties;
using Resources = Garvanex.Properties.Resources;

#endregion

namespace Garvanex.ArchiveBackupWizard
{
	public class ArchiveBackupApplication
	{
		#region - Constructor -

		public ArchiveBackupApplication(IWin32Window parent)
		{
			_parentWin32Window = parent;
		}

		#endregion

		#region - Methods -

		public ArchiveBackupApplication()
		{
		}

		/// <summary>
		/// A null server or user falls back to the saved settings. The method returns without
		/// showing the wizard if the user cancels the resume question, the login or the password
		/// prompt.
		/// </summary>
		public void Start(string server, string user, string pass)
		{
			//
			// the first thing we need to do is check whether we have a task unfinished.
			// if we have one — then we need to ask a user: do we want to continue it or not. if not we must allow them to login again
			// and if yes then we must assign user data to server and user variables.
			//
			ArchiveBackupTask archiveBackupTask;
			// Any failure while reading or removing the saved task is swallowed and treated as if
			// no task were saved, so a new backup starts instead.
			try
			{
				archiveBackupTask = ArchiveBackupSession.LoadArchiveBackupTask();
				if (archiveBackupTask != null)
				{
					var dlgRes = DialogUtils.ShowQuestion(
						Properties.Resources.ArchiveBackupApplication_Unfinished_backup,
						string.Format(Properties.Resources.ArchiveBackupApplication_UnfinishedBackupQuestion_Format, archiveBackupTask.ExportFolder),
						null,
						true
						);
					// Cancel leaves and keeps the saved task for next time. No deletes it and
					// continues as a fresh backup.
					if (dlgRes == DialogResult.Cancel)
						return;
					if (dlgRes == DialogResult.No)
					{
						ArchiveBackupSession.RemoveTask();
						archiveBackupTask = null;
					}
				}
			}
			catch
			{
				archiveBackupTask = null;
			}

			ArchiveBackupViewModel viewModel;
			try
			{
				if (archiveBackupTask != null)
				{
					// A resumed task pins the server and user to the task's values. A password
					// given for another server or user is dropped so it is asked for again; for
					// example, Start("a", "bob", "x") with a task on "b"/"bob" gives server "b",
					// user "bob" and a null password.
					if (server != archiveBackupTask.Server || user != archiveBackupTask.Username)
						pass = null;

					server = archiveBackupTask.Server;
					user = archiveBackupTask.Username;
				}

				// Settings only fill values still null at this point, so an argument or a task
				// value takes precedence.
				server = server ?? Properties.Settings.Default.LoginServer;
				user = user ?? Properties.Settings.Default.LoginUser;

				// The login dialog appears only when something is missing; with all three known,
				// Login makes a single silent attempt. Server and user stay editable for a new
				// backup, or when the value is unknown.
				bool canChange = (server == null || user == null || pass == null);
				bool canChangeServer = (archiveBackupTask == null || server == null);
				bool canChangeUser = (archiveBackupTask == null || user == null);

				ArchiveBackupTracks resources;
				// GetConnectionInfo copies back the credentials that actually connected, which may
				// differ from the inputs if the user edited them in the login dialog, and the
				// session is built from those.
				using (var connection = GarvanexConnection.CreateConnection(server, user, pass, false))
				{
					if (!Login(connection, canChange, canChangeServer, canChangeUser))
						return;

					resources = connection.DataManager.Do(x => x.GetUserBackupResourses());
					connection.GetConnectionInfo(out server, out user, out pass);
				}

				ArchiveBackupViewModel viewModel2;
				if (archiveBackupTask != null)
				{
					string outRealPass;
					// Passes no initial password, so the user is prompted unless the first silent
					// check accepts it; a cancelled prompt ends Start.
					if (ValidateBackupPassword(archiveBackupTask.ExportFolder, archiveBackupTask.Progress, null, out outRealPass))
						viewModel2 = new ArchiveBackupViewModel(new ArchiveBackupSession(resources, archiveBackupTask, user, pass, server, outRealPass));
					else
						return;
				}
				else
				{
					viewModel2 = new ArchiveBackupViewModel(new ArchiveBackupSession(resources, user, pass, server));
				}

				viewModel = viewModel2;
			}
			catch (Exception ex)
			{
				// Login or setup failures reach the user through the wizard dialog instead of
				// escaping Start.
				viewModel = new ArchiveBackupViewModel(ex);
			}

			var viewDialog = new ViewDialog { Control = new ArchiveBackupDialogView { ViewModel = viewModel }, ShowInTaskbar = true, StartPosition = FormStartPosition.CenterScreen };
			DialogUtils.ShowDialog(viewDialog);
		}
		/// <summary>
		/// Sets the flag that Login's wait loop polls, then closes the progress dialog through
		/// BeginInvoke on the dialog's own thread. If no handle exists yet, Login's Shown handler
		/// closes it later. Any exception from closing is ignored.
		/// </summary>
		private void connection_StateChanged(object sender, EventArgs e)
		{
			_stateChanged = true;
			try
			{
				if (_viewDialog.IsHandleCreated)
					_viewDialog.BeginInvoke(new System.Action(() => _viewDialog.Close()));
			}
			catch
			{
			}
		}
		/// <summary>
		/// Shows the modal login form prefilled with the given values. The caller treats the
		/// result's bool conversion as "accepted" and reads Host, Username and Password from it.
		/// </summary>
		private LoginViewDialogResult GetLoginData(string host, string username, string password, bool allowServerChange, bool allowUserChange)
		{
			var viewModel =
				new LoginViewModel
				{
					Host = host,
					Username = username,
					Password = password,
					IsServerChangeAllowed = allowServerChange,
					IsUserChangeAllowed = allowUserChange,
				};

			var view = new ViewWrapper
			{
				View = new LoginView { ViewModel = viewModel },
				ViewHeaderControlMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Banner,
				Caption = viewModel.Caption
			};

			using (var modalForm = new ViewDialog { Control = view, ShowInTaskbar = true, StartPosition = FormStartPosition.CenterScreen })
			{
				DialogUtils.ShowDialog(modalForm);
				return (LoginViewDialogResult)modalForm.Result;
			}
		}
		/// <summary>
		/// Each pass disconnects any leftover attempt, prompts if allowed, connects under a
		/// progress dialog, waits for a state change and then checks for a connection, an OK result
		/// and an admin session. Without allowChange only one attempt is made; with it, a failure
		/// warns and prompts again until success or a cancelled login.
		/// </summary>
		private bool Login(GarvanexConnection connection, bool allowChange, bool allowChangeServer, bool allowChangeUser)
		{
			// Kept locally so a retry prefills the password typed on the previous pass.
			var pass = connection.Password;

			do
			{
				if (connection.IsConnecting || connection.IsConnected)
					connection.Disconnect();

				if (allowChange)
				{
					var dlgRes = GetLoginData(connection.Host, connection.User, pass, allowChangeServer, allowChangeUser);
					if (!(bool)dlgRes)
						return false;

					pass = dlgRes.Password;

					// The accepted host and user are saved as the next run's defaults; the
					// password is not stored in settings.
					Properties.Settings.Default.LoginUser = dlgRes.Username;
					Properties.Settings.Default.LoginServer = dlgRes.Host;
					Properties.Settings.Default.Save();

					connection.Host = dlgRes.Host;
					connection.User = dlgRes.Username;
					connection.Password = dlgRes.Password;
				}

				var viewModel = new MarqueeProgressViewModel { Caption = Properties.Resources.ReconnectingViewModel_Caption, MarqueeText = Properties.Resources.ReconnectingViewModel_Caption };
				var view = new MarqueeProgressView { ViewModel = viewModel };
				using (_viewDialog = DialogUtils.CreateDialog(view, null))
				{
					_viewDialog.MaximizeBox = false;

					// Reset before subscribing so a change from an earlier attempt cannot end this
					// wait early.
					_stateChanged = false;
					// A state change that comes before the dialog has a window closes it once shown.
					_viewDialog.Shown += (s, e) => { if (_stateChanged) _viewDialog.Close(); };
					connection.StateChanged += connection_StateChanged;
					connection.Connect();
					// Lets pending messages run before the modal loop starts.
					System.Windows.Forms.Application.DoEvents();

					DialogUtils.ShowDialog(_viewDialog);
				}

				// just because the user closed the dialog box with 'X' button instead of cancel or something.
				if (viewModel.IsCancelled)
				{
					// Cleared so the wait below ends only on a StateChanged raised after the abort
					// call.
					_stateChanged = false;
					connection.Abort();
				}

				// wait until connection process will succeed or not. if the user tries to abort the connection by pressing 'Cancel' button or
				// closing the form (dialog box) then use should be allowed to abort the connection at once. otherwise — wait until connection
				// will succeed or not.
				while (!_stateChanged)
				{
					// Pumps messages every 50 ms so the UI and the handler's BeginInvoke keep
					// running while waiting.
					System.Windows.Forms.Application.DoEvents();
					Thread.Sleep(50);
				}

				// Unsubscribed so later events from this connection do not close the dialog of a
				// later attempt.
				connection.StateChanged -= connection_StateChanged;

				if (!connection.IsConnected || connection.Result != CSException.eResult.OK || connection.DataManager == null || connection.DataManager.AdminSession == null)
				{
					// The server's error text is preferred; a generic failure message covers an OK
					// result with no connection or no admin session.
					var mess = (connection.Result != CSException.eResult.OK)
								? CSException.GetErrorMessage(connection.Result)
								: Properties.Resources.ConsoleApplication_Login_Connection_Failed;

					if (connection.IsConnecting || connection.IsConnected)
						connection.Disconnect();

					// No warning appears if the user cancelled.
					if (!viewModel.IsCancelled)
						DialogUtils.ShowWarning(mess);
				}

				if (connection.IsConnected & connection.Result == CSException.eResult.OK && connection.DataManager != null && connection.DataManager.AdminSession != null)
					return true;

			} while (allowChange);

			return false;
		}
		/// <summary>
		/// The initial password is tried silently first. After that the prompt repeats until a
		/// password passes the check or the dialog is not confirmed. The out value is set only on
		/// success.
		/// </summary>
		private bool ValidateBackupPassword(string folder, string progress, string initialPass, out string pass)
		{
			pass = null;

			var viewModel = new EnterPasswordDialogViewModel { Pass = { Value = initialPass }, Description = Resources.ArchiveBackupApplication_PassDesc, Caption = Resources.ArchiveBackupApplication_PassCaption, Heading = Resources.ArchiveBackupApplication_PassHeading };
			var view = new EnterPasswordView { ViewModel = viewModel };

			// if user entered valid password from the start then there's no need to bother — just finish the task.
			string hint;
			if (ArchiveBackup.ArchiveBackupSession.IsEncryptionPasswordValid(folder, progress, viewModel.Pass.ValueT, out hint))
			{
				pass = viewModel.Pass.ValueT;
				return true;
			}
			
			// The hint from the failed check is shown in the prompt; an empty hint becomes null.
			viewModel.Hint = string.IsNullOrEmpty(hint) ? null : hint;
			using (var dialog = DialogUtils.CreateDialog(view, new DialogOptions(false, FormStartPosition.CenterParent, null, FormWindowState.Normal)))
			{
				while (true)
				{
					// The same dialog and view model are reshown on every retry, so the entered
					// text and hint persist between tries.
					DialogUtils.ShowDialog(dialog);

					if (!dialog.Result.IsSuccess)
						return false;

					if (ArchiveBackup.ArchiveBackupSession.IsEncryptionPasswordValid(folder, progress, viewModel.Pass.ValueT, out hint))
					{
						pass = viewModel.Pass.ValueT;
						return true;
					}

					DialogUtils.ShowError(
						Resources.ArchiveBackupApplication_ValidateBackupPassword_WrongPassText,
						Resources.ArchiveBackupApplication_ValidateBackupPassword_WrongPassHeader,
						Resources.ArchiveBackupApplication_ValidateBackupPassword_Error_Caption);
				}
			}
		}

		#endregion

		#region - Data -

		private IWin32Window _parentWin32Window;
		/// <summary>
		/// Volatile so Login's polling loop rereads the value on each pass when the StateChanged
		/// handler sets it.
		/// </summary>
		private volatile bool _stateChanged;
		/// <summary>
		/// The progress dialog of the current connection attempt, replaced on each pass of Login's
		/// loop.
		/// </summary>
		private ViewDialog _viewDialog;

		#endregion
	}
}
