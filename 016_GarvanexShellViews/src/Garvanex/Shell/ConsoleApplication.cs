using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.PasswordChange;
using Garvanex.Shell.Views.Wizards.InitialSetup;
using Garvanex.Views;
using Garvanex.Views.Login2;

namespace Garvanex.Shell
{
    public class ConsoleApplication
    {
        private const string FILE_VERSION_LOCATION = "[ProductWebLatestVersionLocation]";
        private const string LATEST_VERSION_INFOURL = "[ProductWebLatestVersionInfoURL]";
        private const int ChangePasswordRequiredResult = -2130313169;

        private static bool _isDebug;
        public DialogSettings DialogSettings { get; set; }
        public bool IsFirstRun { get; set; }
        public UpdateNotificationSettings UpdateNotificationSettings { get; set; }

        private ReconnectingViewModel _reconnectingViewModel;
        public bool ChangePassword(CentralServerClient client, out string pass)
        {
            var vm = new ChangePasswordDialogViewModel(client);
            if (!vm.CanChangePassword)
            {
                DialogUtils.ShowWarning("Password change is not allowed.",
                    "Security policy does not allow password change for this user.", "Unable to change password");
                pass = null;
                return false;
            }
            var view = new ChangePasswordView { ViewModel = vm };
            var r = DialogUtils.ShowDialogView(view);

            pass = vm.NewPassword1;
            return r.IsSuccess;
        }
        public void Start()
        {
            do
            {
                Globals.Reset();
                try
                {
                    GarvanexConnection connection = null;
                    try
                    {
                        connection = IsFirstRun
                            ? GarvanexConnection.CreateConnection("localhost", "admin", "", false)
                            : GarvanexConnection.CreateConnection(Settings.Default.LoginServer,
                                Settings.Default.LoginUser, "", false);
                        using (connection.UseRef())
                        {
                            if (!Login(connection))
                            {
                                break;
                            }
                            RunInternal(connection);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
            } while (Globals.ShowLogin);
        }
        public bool StartQuickSetupWizard()
        {
            if (Globals.CurrentSession.IsOrganizationMode)
            {
                return true;
            }
            WizardViewModel viewModel;
            switch (Globals.License.Type)
            {
                case LicenseTypes.Free:
                    viewModel = new FreeFullHdWizardViewModel();
                    break;
                case LicenseTypes.SmallBusiness:
                    viewModel = new SmallBusinessWizardViewModel();
                    break;
                case LicenseTypes.Enterprise:
                    viewModel = new EnterpriseWizardViewModel();
                    break;
                default:
                    return true;
            }
            viewModel.Start();
            var view = new WizardView { ViewModel = viewModel };
            using (var d = DialogUtils.CreateDialog(view, new DialogOptions(true)))
            {
                DialogUtils.ShowDialog(d);
            }
            var result =(WizardViewModelResult)viewModel.Result;
            return !result.IsClientStarted;
        }
        [System.Diagnostics.Conditional("DEBUG")]
        private static void CheckDebug()
        {
            ConsoleApplication._isDebug = true;
        }
        private async Task CheckForUpdates(Session session)
        {
            try
            {
                if (!session.IsAdmin || !session.Server.Roles.HasFlag(ServerRoles.Primary))
                    return;
                var serverGuid = session.Server.Key.ToUpper();
                const string ignoreAll = null;
                if (UpdateNotificationSettings.UpdateNotifications.Any(x => x.Guid == serverGuid && x.Version == ignoreAll))
                    return;
                var server = session.Connection.GetServerVersionInfo();
                var currentVersion = server.ProductVersion.NewVersion(3);
                var fileVersionLocation = UiGlobals.ToUi(ConsoleApplication.FILE_VERSION_LOCATION);
                var latestInfoPage = UiGlobals.ToUi(ConsoleApplication.LATEST_VERSION_INFOURL);
                if (fileVersionLocation == ConsoleApplication.FILE_VERSION_LOCATION)
                    return;
                var latestVersionString = await Garvanex.Infrastructure.Web.Helpers.ReadContent(fileVersionLocation);
                Version latestVersion;
                if (!Version.TryParse(latestVersionString, out latestVersion))
                    return;
                latestVersion = latestVersion.NewVersion(3);
                var latestVersionString2 = latestVersion.ToString();
                if (UpdateNotificationSettings.UpdateNotifications.Any(x => x.Guid == serverGuid && x.Version == latestVersionString2))
                    return;
                if (currentVersion >= latestVersion)
                    return;
                const DialogResult ignoreLaterVersions = DialogResult.Ignore;
                const DialogResult remindMeLater = DialogResult.Retry;
                const DialogResult skipThisVersion = DialogResult.Abort;
                var moreInfo = latestInfoPage == ConsoleApplication.LATEST_VERSION_INFOURL
                                   ? null
                                   : string.Format(Garvanex.Shell.Properties.Resources.ConsoleApplication_CheckForUpdates_UpdateAvailableMessageFormat,
                                                   DxHtmlTools.Link(latestInfoPage));
                var checkboxes = new Dictionary<DialogResult, string>
                {
                    {
                        DialogResult.Abort,
                        Garvanex.Shell.Properties.Resources.ConsoleApplication_CheckForUpdates_Skip_this_update
                    }, {
                        DialogResult.Retry,
                        Garvanex.Shell.Properties.Resources.ConsoleApplication_CheckForUpdates_Remind_me_later
                    }, {
                        DialogResult.Ignore,
                        Garvanex.Shell.Properties.Resources.ConsoleApplication_CheckForUpdates_Never_check_for_updates
                    }
                };
                var result = DialogUtils.ShowMessageBox(Garvanex.Shell.Properties.Resources.ConsoleApplication_CheckForUpdates_UpdateAvailableCaption,
                                         string.Format(
                                             Garvanex.Shell.Properties.Resources.ConsoleApplication_CheckForUpdates_UpdateAvailableHeaderFormat,
                                             currentVersion, latestVersion), moreInfo, MessageBoxButtons.AbortRetryIgnore,
                                         MessageBoxIcon.Information, MessageBoxDefaultButton.Button2, null, buttonCaptions: checkboxes);
                if (result == remindMeLater)
                    return;
                if (result == skipThisVersion)
                {
                    UpdateNotificationSettings.UpdateNotifications.Add(new UpdateNotification { Guid = serverGuid, Version = latestVersionString2 });
                    UpdateNotificationSettings.Save();
                }
                if (result == ignoreLaterVersions)
                {
                    UpdateNotificationSettings.UpdateNotifications.Add(new UpdateNotification { Guid = serverGuid, Version = ignoreAll });
                    UpdateNotificationSettings.Save();
                }
            }
            catch
            {
            }
        }

        private volatile bool _stateChanged;
        private bool Login(GarvanexConnection connection)
        {
            var password = string.Empty;
            var mruHosts = new List<string>((Settings.Default.LoginServerMruList ?? new List<string>())
                .Where(x => !string.IsNullOrWhiteSpace(x)));
            if (!string.IsNullOrEmpty(connection.Host) && !mruHosts.Contains(connection.Host))
                mruHosts.Insert(0, connection.Host);
            mruHosts = mruHosts.Take(10).ToList();
            while (true)
            {
                var result = Utils.GetLoginData(connection.Host, connection.User, password, ref mruHosts);
                if (result)
                {
                    Settings.Default.LoginUser = result.Username;
                    Settings.Default.LoginServer = result.Host;
                    if (!string.IsNullOrEmpty(result.Host))
                    {
                        if (!mruHosts.Contains(result.Host))
                            mruHosts.Insert(0, result.Host);
                        mruHosts = mruHosts.Take(10).ToList();
                    }
                }
                Settings.Default.LoginServerMruList = mruHosts;
                Settings.Default.Save();
                if (!result)
                    return false;
                password = result.Password;
                if (connection.IsConnecting || connection.IsConnected)
                    connection.Disconnect();
                connection.Host = result.Host;
                connection.User = result.Username;
                connection.Password = result.Password;
                var viewModel = new MarqueeProgressViewModel()
                {
                    Caption = Garvanex.Shell.Properties.Resources.ReconnectingViewModel_Caption,
                    MarqueeText = Garvanex.Shell.Properties.Resources.ReconnectingViewModel_Caption
                };
                var dialogView = new MarqueeProgressView { ViewModel = viewModel };
                using (_viewDialog = DialogUtils.CreateDialog(dialogView))
                {
                    _viewDialog.MaximizeBox = false;
                    _stateChanged = false;
                    // A state change that comes before the dialog has a window cannot close it.
                    _viewDialog.Shown += (s, e) => { if (_stateChanged) _viewDialog.Close(); };
                    connection.StateChanged += connection_StateChanged;
                    connection.Connect();
                    Application.DoEvents();
                    DialogUtils.ShowDialog(_viewDialog);
                }
                if (viewModel.IsCancelled)
                {
                    _stateChanged = false;
                    connection.Abort();
                }
                while (!_stateChanged)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                connection.StateChanged -= connection_StateChanged;
                if (connection.IsConnected && UpgradeClient(connection))
                {
                    if (connection.IsConnecting || connection.IsConnected)
                        connection.Disconnect();
                }
                if (connection.Result == ChangePasswordRequiredResult)
                {
                    ChangePassword(connection.Modules.Client, out password);
                    if (connection.IsConnecting || connection.IsConnected)
                        connection.Disconnect();
                    continue;
                }
                if (!connection.IsConnected || connection.Result != 0 || connection.DataManager == null
                    || connection.DataManager.AdminSession == null)
                {
                    var message = connection.Result != 0
                        ? CSException.GetErrorMessage(connection.Result)
                        : Garvanex.Shell.Properties.Resources.ConsoleApplication_Login_Connection_Failed;
                    if (connection.IsConnecting || connection.IsConnected)
                        connection.Disconnect();
                    if (!viewModel.IsCancelled)
                        DialogUtils.ShowWarning(message);
                }
                if (connection.IsConnected && connection.Result == 0 && connection.DataManager != null
                    && connection.DataManager.AdminSession != null)
                {
                    break;
                }
            }
            return true;
        }
        private ViewDialog _viewDialog;
        private void connection_StateChanged(object sender, EventArgs e)
        {
            _stateChanged = true;
            try
            {
                if (_viewDialog.IsHandleCreated)
                {
                    _viewDialog.BeginInvoke(new System.Action(() => _viewDialog.Close()));
                }
            }
            catch { }
        }
        private void RunInternal(GarvanexConnection connection)
        {
#if DEBUG
            CheckDebug();
#endif
            try
            {
                connection.AutoReconnect = true;
                Globals.StartSession(connection);
                Globals.CurrentSession.Connected += CurrentSession_Connected;
                Globals.CurrentSession.Disconnected += CurrentSession_Disconnected;

                var relTypes = Globals.CurrentSession.DataManager.Do(x => x.GetRelationTypes());
                ServerModelHelpers.RelationTypes = relTypes;
                ServerModelHelpers._resourcesPermissions = Globals.CurrentSession.DataManager.Do(x =>
                    x.GetResourcesPermissions());

                if (Globals.IsSessionClosed)
                    throw new GarvanexException(Garvanex.Shell.Properties.Resources.ConsoleApplication_SessionIsClosed);
                var run = true;
                if (IsFirstRun)
                {
                    run = StartQuickSetupWizard();
                }
                else if (!_isDebug)
                {
                    if (!Globals.CurrentSession.DataReader.GetData<Resource>().Values.Any(
                        x => x.Type == ResourceType.ServerStorage || x.Type == ResourceType.Server))
                    {
                        run = StartQuickSetupWizard();
                    }
                }
                if (Globals.IsSessionClosed)
                    throw new GarvanexException(Garvanex.Shell.Properties.Resources.ConsoleApplication_SessionIsClosed);
                IsFirstRun = false;
                if (run)
                {
                    var session = Globals.CurrentSession;
                    Globals.PostOnUi(() => CheckForUpdates(session));
                    Globals.PostOnUi(() =>
                    {
                        try
                        {
                            using (var view = new Garvanex.Shell.Views.MainFormView())
                            {
                                view.ShowDialog();
                            }
                        }
                        finally
                        {
                            Application.ExitThread();
                        }
                    });
                    Application.Run();
                }
            }
            finally
            {
                if (Globals.CurrentSession != null)
                {
                    Globals.CurrentSession.Connected -= CurrentSession_Connected;
                    Globals.CurrentSession.Disconnected -= CurrentSession_Disconnected;
                    Globals.CurrentSession.Dispose();
                }
            }
        }

        private void CurrentSession_Connected(object sender, EventArgs e)
        {
            Globals.PostOnUi(this.HideReconnecting);
        }

        private void CurrentSession_Disconnected(object sender, EventArgs e)
        {
            Globals.PostOnUi(this.ShowReconnecting);
        }

        private void HideReconnecting()
        {
            if (this._reconnectingViewModel != null)
                this._reconnectingViewModel.Close(true);
        }

        private void ShowReconnecting()
        {
            if (this._reconnectingViewModel != null)
                return;
            this._reconnectingViewModel = new ReconnectingViewModel(Globals.CurrentSession.Connection);
            using (var d = DialogUtils.CreateDialog(new ReconnectingView { ViewModel = this._reconnectingViewModel }))
            {
                d.MaximizeBox = false;
                DialogUtils.ShowDialog(d);
            }
            if (!this._reconnectingViewModel.Result)
                Globals.CloseCurrentSession();
            this._reconnectingViewModel = null;
        }

        private bool UpgradeClient(GarvanexConnection connection)
        {
            try
            {
                var info = connection.GetClientUpgradeData();
                if (info == null)
                    return false;
                var uri = new Uri(string.Format("http://{0}{1}", info.Host, info.PackageUrl));
                if (DialogUtils.ShowQuestion(string.Format(UiGlobals.ToUi(Garvanex.Shell.Properties.Resources.ConsoleApplication_Login_UpgradeMessage), info.PackageVersion),
                    null, Garvanex.Shell.Properties.Resources.ConsoleApplication_Login_UpgradeMessageCaption) != DialogResult.Yes)
                    return false;

                Process.Start(uri.ToString());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
