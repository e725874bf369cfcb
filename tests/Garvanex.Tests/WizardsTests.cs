/*
 * Drives the console's wizard, bulk-edit, backup, upgrade and discovery view models against a live
 * session, then reads back through Globals.CurrentSession to check what the server stored. Dialogs
 * opened by the code under test are answered by callbacks: Answer queues them and hooks
 * AnswerDialog to DialogUtils.DialogShowing, which takes one callback per dialog and runs it on
 * that dialog's view model once the dialog is shown. Each test calls Start before anything else.
 * Dispose unhooks the handler and disposes the session. CreateDevices seeds two devices, each with
 * one channel, for the tests that need existing data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery;
using Garvanex.Shell.Views.Wizards.InitialSetup;
using Garvanex.Views;
using Garvanex.Shell.Views;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's wizards, bulk edits, system upgrade, automatic backup and imports, through
    /// their view models as the console joins them.
    /// </summary>
    [Collection("Central server")]
    public class WizardsTests : IDisposable
    {
        /// <summary>
        /// Null until Start runs, which is why Dispose uses the null-conditional call.
        /// </summary>
        private ConsoleTestSession _session;

        /// <summary>The session on the test's thread, and what Program.Main sets up and the console reads after the login, before its first window.</summary>
        private void Start()
        {
            // Tests read Globals.CurrentSession immediately after this call, so it must be the
            // first step of every test.
            _session = new ConsoleTestSession();
        }

        /// <summary>
        /// xUnit disposes each test's instance. DialogShowing is a static event, so without the
        /// unhook a later test's dialogs would still be routed to this instance's queue.
        /// </summary>
        public void Dispose()
        {
            DialogUtils.DialogShowing -= AnswerDialog;
            _session?.Dispose();
        }

        /// <summary>
        /// First in, first out: the callbacks must be queued in the order the dialogs open. If a
        /// dialog opens while the queue is empty, Dequeue throws InvalidOperationException inside
        /// the code under test.
        /// </summary>
        private readonly Queue<Action<object>> _answers = new Queue<Action<object>>();

        /// <summary>Each dialog the program opens is answered, once shown, by the next queued action on its view model.</summary>
        private void Answer(params Action<object>[] answers)
        {
            foreach (var answer in answers)
                _answers.Enqueue(answer);
            // Removing before adding keeps exactly one subscription. Otherwise repeated Answer
            // calls would make a single dialog dequeue several callbacks. Removing a handler that
            // is not attached does nothing.
            DialogUtils.DialogShowing -= AnswerDialog;
            DialogUtils.DialogShowing += AnswerDialog;
        }

        /// <summary>
        /// Works only on message boxes: the cast fails for any other dialog. It sets the result to
        /// Yes and closes with true, as the Yes button would.
        /// </summary>
        private static void Yes(object messageBox)
        {
            ((GarvanexMessageBoxViewModel)messageBox).DialogResult = System.Windows.Forms.DialogResult.Yes;
            ((DialogViewModel)messageBox).Close(true);
        }

        private void AnswerDialog(object sender, DialogUtils.DialogShowingEventArgs e)
        {
            // The callback is taken when the dialog is about to show, not when it is shown.
            // Dialogs opened from inside a callback therefore take the next entries in order.
            var answer = _answers.Dequeue();
            var dialog = (ViewDialog)e.Form;
            // Deferred to Shown so the view and its controls exist before the callback acts on
            // them. The callback receives the view model of the view hosted in the dialog, not the
            // form.
            dialog.Shown += (s, a) => answer(((IView)dialog.Control).ViewModel);
        }

        private static T Read<T>(int id) where T : class, ICSObject
        {
            return Globals.CurrentSession.DataReader.GetData<T>().Values.FirstOrDefault(x => x.Id == id);
        }

        [Fact]
        public void DiscoveredDeviceIsAddedWithItsChannel()
        {
            Start();
            var viewModel = new DeviceAutoDiscoveryViewModel();
            var found = new NetworkDevicesSearchDevice { Address = "127.0.0.1", HardwareId = "cam-1" };
            found.Models.Add(new NetworkDevicesSearchDeviceModel { Model = "rtsp" });
            // Feeds the result straight to the view model, so no network search runs. An rtsp
            // model is enough to give the item a channel.
            viewModel.OnSearchCompleted(new[] { found });

            var item = viewModel.Items.Single();
            // A new, unknown device comes in already selected, so Add acts on it without further
            // input.
            Assert.True(item.IsSelected);
            viewModel.AddCommand.Execute(null);

            Assert.True(viewModel.Result.IsSuccess);
            var device = Globals.CurrentSession.DataReader.GetData<Device>().Values.Single(x => x.HardwareId == "cam-1");
            Assert.Equal("127.0.0.1", device.Host);
            // The device is parented to the server of the current session.
            Assert.Equal(Globals.CurrentSession.Server.Id, device.ParentId);
            Assert.Single(Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values, x => x.ParentId == device.Id);
        }
    
        [Fact]
        public void DiscoveredDeviceRenamedToAFreeTitleIsAddedAndToASavedTitleRefused()
        {
            Start();
            // CreateDevices saves "Camera 1" and "Camera 2", so the first title below clashes with
            // a saved device.
            CreateDevices();
            var viewModel = new DeviceAutoDiscoveryViewModel();
            var found = new NetworkDevicesSearchDevice { Address = "127.0.0.3", HardwareId = "cam-3" };
            found.Models.Add(new NetworkDevicesSearchDeviceModel { Model = "rtsp" });
            viewModel.OnSearchCompleted(new[] { found });
            var item = viewModel.Items.Single();

            item.DeviceTitle = "Camera 1";
            viewModel.AddCommand.Execute(null);
            // A clashing title stops the whole Add: nothing with this hardware id is saved, and
            // the same item is reused after the rename.
            Assert.DoesNotContain(Globals.CurrentSession.DataReader.GetData<Device>().Values, x => x.HardwareId == "cam-3");

            item.DeviceTitle = "Lobby cam";
            viewModel.AddCommand.Execute(null);
            Assert.True(viewModel.Result.IsSuccess);
            var device = Globals.CurrentSession.DataReader.GetData<Device>().Values.Single(x => x.HardwareId == "cam-3");
            Assert.Equal("Lobby cam", device.Title);
            Assert.Single(Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values, x => x.ParentId == device.Id);
        }

        [Fact]
        public void SetupWizardLeavesGroupUserAndRuleOnTheServer()
        {
            Start();
            // The license is set before the wizard is created and started.
            LocalServer.SetLicense(LicenseTypes.SmallBusiness, LicenseFeatures.None);
            var wizard = new SmallBusinessWizardViewModel();
            wizard.Start();
            // Kept so its state can be checked after the first step runs.
            var device = wizard.Steps.First();
            // Closing the discovery cancels the step; asked whether to skip it, Yes goes on.
            Answer(x => ((DialogViewModel)x).Close(false), Yes);
            wizard.ExecuteNextStepCommand.Execute(null);
            Assert.Equal(WizardStepState.Skipped, device.State);

            // The second step opens three dialogs in turn: a message box answered Yes, a group
            // editor that saves "Operators", then a user editor that applies a login with matching
            // passwords. The callbacks are queued in that order.
            Answer(
                Yes,
                x =>
                {
                    var dialog = (MultiPageDialogViewModel)x;
                    var page = (Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups.UserGroupDetailPageViewModel)dialog.MultiPageViewModel.Pages[0];
                    page.EditorViewModel.Title = "Operators";
                    page.EditorViewModel.SaveCommand.Execute(null);
                    dialog.OkCommand.Execute(null);
                },
                x =>
                {
                    var dialog = (MultiPageDialogViewModel)x;
                    var editor = ((Garvanex.Shell.Views.Wizards.InitialSetup.Users.UserDetailPageViewModel)dialog.MultiPageViewModel.Pages[0]).EditorViewModel;
                    editor.Login = "jsmith";
                    editor.FullName = "John Smith";
                    editor.Password = "secret1";
                    editor.Password2 = "secret1";
                    editor.ApplyCommand.Execute(null);
                    dialog.OkCommand.Execute(null);
                });
            wizard.ExecuteNextStepCommand.Execute(null);

            // The rules step: pairing the first offered event with the first offered action yields
            // exactly one rule.
            Answer(x =>
            {
                var rules = (Garvanex.Shell.Views.Wizards.InitialSetup.EventsActions.EventsActionsWizardViewModel)x;
                rules.EventId = rules.Events.First().Key;
                rules.ActionId = rules.Actions.First().Key;
                rules.AddRuleCommand.Execute(null);
                rules.OkCommand.Execute(null);
            });
            wizard.ExecuteNextStepCommand.Execute(null);

            // Every step after the skipped first one must end Completed.
            Assert.All(wizard.Steps.Skip(1), x => Assert.Equal(WizardStepState.Completed, x.State));
            var group = Globals.CurrentSession.DataReader.GetData<UserGroup>().Values.Single(x => x.Title == "Operators");
            Assert.Single(Globals.CurrentSession.DataReader.GetData<User>().Values, x => x.Title == "jsmith");
            Assert.Single(Globals.CurrentSession.DataReader.GetData<EventActionRule>().Values);
            Assert.NotNull(group);
        }
    
        /// <summary>Two network devices of this server, each with one channel, as the server holds them.</summary>
        private static List<Device> CreateDevices()
        {
            // Negative ids link objects inside one request. Each channel's ParentId -i names the
            // device created just before it: device -1 with channel -11, then device -2 with
            // channel -12. Later tests find these channels under the saved devices' ids.
            var request = new UpdateRequest();
            for (int i = 1; i <= 2; i++)
            {
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create,
                    new Device { Id = -i, Title = "Camera " + i, Host = "127.0.0." + i, Port = 80, Username = "admin", ParentId = Globals.CurrentSession.Server.Id, ServerId = Globals.CurrentSession.Server.Id }));
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create,
                    new DeviceChannel { Id = -10 - i, Title = "Camera " + i + " channel", ParentId = -i, ServerId = Globals.CurrentSession.Server.Id }));
            }
            // A non-zero error code fails the test here rather than in a later lookup.
            Assert.Equal(0, Globals.CurrentSession.DataManager.UpdateObjects(request).ErrorCode);
            // Picks saved devices by the "Camera " title prefix, so any other device with that
            // prefix would be returned too.
            return Globals.CurrentSession.DataReader.GetData<Device>().Values.Where(x => x.Title.StartsWith("Camera ")).ToList();
        }

        [Fact]
        public void BulkEditSetsPortUserAndPasswordOfTheSelectedDevices()
        {
            Start();
            var devices = CreateDevices();
            var dialog = new Garvanex.Shell.Views.BulkEdit.Device.DevicesDialogViewModel();
            dialog.DeviceViewModel.Load(devices);
            var network = (Garvanex.Shell.Views.BulkEdit.Device.NetworkPageDetailViewModel)dialog.DeviceViewModel.Pages[0];
            Assert.Equal("", network.Host.Value ?? "");
            network.Port.Value = 8080;
            network.Username.Value = "operator";
            // The password flag is turned on together with two matching entries.
            network.PasswordBlock.IsPasswordSet.Value = true;
            network.PasswordBlock.Password1.Value = "pw";
            network.PasswordBlock.Password2.Value = "pw";
            dialog.OkCommand.Execute(null);

            var saved = Globals.CurrentSession.DataReader.GetData<Device>().Values.Where(x => x.Title.StartsWith("Camera ")).ToList();
            Assert.Equal(2, saved.Count);
            Assert.All(saved, x => Assert.Equal(new object[] { 8080, "operator", "pw" }, new object[] { x.Port, x.Username, x.Password }));
            // Fields left untouched keep each device's own value; only the edited ones are shared.
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, saved.Select(x => x.Host).OrderBy(x => x));
        }

        [Fact]
        public void BulkEditSetsMotionDetectionOfTheSelectedChannels()
        {
            Start();
            var deviceIds = CreateDevices().Select(x => x.Id).ToList();
            var channels = Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values.Where(x => deviceIds.Contains(x.ParentId)).ToList();
            var dialog = new Garvanex.Shell.Views.BulkEdit.Channel.ChannelsDialogViewModel();
            dialog.ChannelViewModel.Load(channels);
            var motion = (Garvanex.Shell.Views.BulkEdit.Channel.MotionDetectorDetailViewModel)dialog.ChannelViewModel.Pages[0];
            // The page's SoftwareHighAccuracy choice is checked below to be stored on each channel
            // as MDMode HardwareOrSoftwareHighAccuracy.
            motion.UpdateMode.Value = Garvanex.Shell.Views.BulkEdit.Channel.MotionDetectorUpdateMode.SoftwareHighAccuracy;
            motion.MDSensitivity.Value = 7;
            dialog.OkCommand.Execute(null);

            var saved = Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values.Where(x => deviceIds.Contains(x.ParentId)).ToList();
            Assert.Equal(2, saved.Count);
            Assert.All(saved, x => Assert.Equal(MotionDetectorModes.HardwareOrSoftwareHighAccuracy, x.MDMode));
            Assert.All(saved, x => Assert.Equal(7, x.MDSensitivity));
        }

        [Fact]
        public void AutomaticBackupConfigurationIsReadAndChanged()
        {
            Start();
            var configuration = new Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationViewModel();
            configuration.Load();
            var page = (Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationPageViewModel)configuration.Pages[0];
            // The session starts with automatic backup off.
            Assert.False(page.BackupState);
            page.BackupState = true;
            page.HistryDepth = 20;
            var dialog = new Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationDialogViewModel { MultiPageViewModel = configuration };
            dialog.OkCommand.Execute(null);

            var saved = Globals.CurrentSession.DataManager.Do(x => x.GetAutoBackupConfiguration());
            // The test sets only the state and the depth, so the interval is whatever the page
            // saves by itself: 2 × 24 × 3600 = 172800 seconds, two days.
            Assert.Equal(2 * 24 * 3600, saved.Interval);
            Assert.Equal(20, saved.HistoryDepth);
            Assert.True(saved.FileGroups.HasFlag(BackupFileGroup.Configuration));

            // Read back, the dialog shows what the server holds.
            var again = new Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationViewModel();
            again.Load();
            Assert.True(((Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationPageViewModel)again.Pages[0]).BackupState);
        }
    
        [Fact]
        public void MultipleDevicesGetConsecutiveAddressesAndUniqueTitles()
        {
            Start();
            var viewModel = new Garvanex.Shell.Views.Wizards.MultipleDevices.MultipleDeviceViewModel();
            var add = viewModel.AddDevicesViewModel;
            add.SelectedModel = add.Models.First(x => x.ChannelCount == 1);
            // The argument is a count: two devices of a one-channel model, hence two channels
            // below.
            add.AddCommand.Execute(2);
            viewModel.StartAddress = "10.0.0.254";
            viewModel.Port = 8000;
            viewModel.SaveCommand.Execute(null);

            Assert.True(viewModel.Result.IsSuccess);
            var saved = Globals.CurrentSession.DataReader.GetData<Device>().Values.Where(x => x.Port == 8000).OrderBy(x => x.Host).ToList();
            Assert.Equal(new[] { "10.0.0.254", "10.0.0.255" }, saved.Select(x => x.Host));
            // The two devices must receive different titles.
            Assert.Equal(2, saved.Select(x => x.Title).Distinct().Count());
            Assert.Equal(2, Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values.Count(x => saved.Any(d => d.Id == x.ParentId)));
        }

        [Fact]
        public void ServerSearchListsThisMachinesServerAsKnown()
        {
            Start();
            // No window shows the list here, so found servers go to it straight from the search.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var search = new Garvanex.Shell.Views.Wizards.ServerAutoDiscovery.GarvanexNetworkSearch();
            var viewModel = new Garvanex.Shell.Views.Wizards.ServerAutoDiscovery.ServerAutoDiscoveryViewModel(search);
            viewModel.StartSearch();
            // Waits up to ten seconds for the search; a timeout fails the assert rather than
            // hanging the test.
            Assert.True(search.SearchTask.Wait(10000));

            var found = viewModel.Items.Single();
            Assert.Equal(Environment.MachineName, found.Host);
            // The local server is the only one found, and it is flagged as already known.
            Assert.True(found.IsKnown);
        }

        [Fact]
        public void UpgradeTaskIsStartedCancelledAndReset()
        {
            Start();
            LocalServer.SetLicense(LicenseTypes.Upgrade, LicenseFeatures.None);
            // A new session is started after the license change, before the upgrade view model is
            // loaded.
            Globals.StartSession(_session.Connection);
            var installer = System.IO.Path.GetTempFileName();
            try
            {
                // The package is keyed by the machine's bitness and points at an empty temp file
                // as the installer.
                Globals.CurrentSession.DataManager.Do(x => x.SetInstallationPackages(new Dictionary<InstallationPackages, InstallationPackageData>
                {
                    { Environment.Is64BitOperatingSystem ? InstallationPackages.Server : InstallationPackages.Vms, new InstallationPackageData { Path = installer, Version = "99.0.0.0" } },
                }));
                var upgrade = new Garvanex.Shell.Views.MainView.SystemUpgrade.SystemUpgradeViewModel();
                upgrade.Load();
                var table = ((Garvanex.Shell.Views.MainView.SystemUpgrade.UpgradeTasksPageViewModel)upgrade.Pages[0]).TableViewModel;
                var local = table.ItemsSource.Cast<Garvanex.Shell.Views.MainView.SystemUpgrade.UpgradeTaskGridItem>().Single(x => x.Id == Globals.CurrentSession.Server.Id);
                Assert.Equal(InstallationStates.Installed, local.InstalationState);

                table.Current = local;
                table.SetSelectedItems(new[] { local });
                // Install is unavailable for a server that is already installed, while Upgrade is
                // run next.
                Assert.False(table.Command.CanExecute(InstallationTaskCommands.Install));
                table.Command.Execute(InstallationTaskCommands.Upgrade);
                // Upgrade sets the target version from the package's version string.
                Assert.Equal(new Version(99, 0, 0, 0), local.TargetVersion);

                table.Command.Execute(InstallationTaskCommands.Cancel);
                // Cancel clears the target, leaving no pending task.
                Assert.Null(local.TargetVersion);

                // A task whose installer is gone leaves the server to be reset.
                table.Command.Execute(InstallationTaskCommands.Upgrade);
                // The installer is deleted while the task is pending. The refresh then reports
                // PackageDoesNotExist for the server.
                System.IO.File.Delete(installer);
                table.RefreshData(false);
                Assert.Equal(InstallationStates.PackageDoesNotExist, local.InstalationState);
                // The reset asks for confirmation first, answered here with Yes.
                Answer(Yes);
                table.ResetConfigurationCommand.Execute(null);
                Assert.Equal(InstallationStates.Installed, local.InstalationState);
            }
            finally
            {
                // File.Delete does not throw when the file is already gone, so this also covers
                // the path where the test deleted it.
                System.IO.File.Delete(installer);
            }
        }

        [Fact]
        public void RediscoveredDeviceIsKnownAndNotOfferedAgain()
        {
            Start();
            var found = new NetworkDevicesSearchDevice { Address = "127.0.0.1", HardwareId = "cam-1" };
            found.Models.Add(new NetworkDevicesSearchDeviceModel { Model = "onvif" });
            var first = new DeviceAutoDiscoveryViewModel();
            first.OnSearchCompleted(new[] { found });
            // Adds the device found by the first search, using the default selection.
            first.AddCommand.Execute(null);
            // The devices table reads the server again when the wizard closes.
            Assert.Single(Globals.CurrentSession.DataReader.GetData<Device>().Values, x => x.HardwareId == "cam-1");

            var second = new DeviceAutoDiscoveryViewModel();
            second.OnSearchCompleted(new[] { found });
            var item = second.Items.Single();
            // The second search returns the same hardware id, so the item is marked as a duplicate
            // and left unselected.
            Assert.True(item.IsDuplicate);
            Assert.False(item.IsSelected);
        }

        [Fact]
        public void SetupWizardGroupStepMakesASecondGroupThroughItsCreateButton()
        {
            Start();
            LocalServer.SetLicense(LicenseTypes.SmallBusiness, LicenseFeatures.None);
            var wizard = new SmallBusinessWizardViewModel();
            wizard.Start();
            // Skips the discovery step exactly as in the full setup test.
            Answer(x => ((DialogViewModel)x).Close(false), Yes);
            wizard.ExecuteNextStepCommand.Execute(null);

            // Keeps the most recent dialog form so the callback can reach real controls. When the
            // group callback runs, this is the group dialog, because the user dialog opens only
            // after it closes.
            ViewDialog shown = null;
            EventHandler<DialogUtils.DialogShowingEventArgs> keep = (s, e) => shown = (ViewDialog)e.Form;
            DialogUtils.DialogShowing += keep;
            Answer(
                Yes,
                x =>
                {
                    var page = (Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups.UserGroupDetailPageViewModel)((MultiPageDialogViewModel)x).MultiPageViewModel.Pages[0];
                    // Finds the create button in the shown dialog's control tree rather than
                    // calling the view model. Its caption and non-zero size show it is laid out.
                    var create = ConsoleTestSession.AllControls(shown).OfType<Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups.UserGroupTableView>().Single().CreateButton;
                    Assert.Equal("Create", create.Text);
                    Assert.True(create.Width > 0 && create.Height > 0);
                    foreach (var title in new[] { "Operators", "Guards" })
                    {
                        // Each loop click starts a new group, which is then titled and saved. This
                        // yields two groups from one dialog.
                        create.PerformClick();
                        page.EditorViewModel.Title = title;
                        page.EditorViewModel.SaveCommand.Execute(null);
                    }
                    ((MultiPageDialogViewModel)x).OkCommand.Execute(null);
                },
                x => ((MultiPageDialogViewModel)x).OkCommand.Execute(null));
            wizard.ExecuteNextStepCommand.Execute(null);
            // Removed by hand because Dispose unhooks only AnswerDialog.
            DialogUtils.DialogShowing -= keep;

            var groups = Globals.CurrentSession.DataReader.GetData<UserGroup>().Values.Select(x => x.Title).ToList();
            Assert.Contains("Operators", groups);
            Assert.Contains("Guards", groups);
        }

        [Fact]
        public void AutomaticBackupRefusesTooManyCopiesWithTheRuleMessage()
        {
            Start();
            var configuration = new Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationViewModel();
            configuration.Load();
            ((Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationPageViewModel)configuration.Pages[0]).HistryDepth = 2000;
            var dialog = new Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationDialogViewModel { MultiPageViewModel = configuration };
            string message = null;
            Answer(x => { message = ((GarvanexMessageBoxViewModel)x).Info; ((DialogViewModel)x).Close(true); });
            // OK is pressed while the view is on a shown form. The refusal comes back as a message
            // box whose Info text the callback captures before closing it.
            using (var form = new System.Windows.Forms.Form { Controls = { new Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration.AutomatedBackupConfigurationView { ViewModel = dialog } } })
            {
                form.Show();
                dialog.OkCommand.Execute(null);
            }

            Assert.Equal(string.Format(Garvanex.Shell.Properties.Resources.AutomatedBackupConfigurationPageViewModel_HistoryDepthValidationRule_Range_Format, 0, 1024), message);
            // The refused depth is not stored on the server.
            Assert.NotEqual(2000, Globals.CurrentSession.DataManager.Do(x => x.GetAutoBackupConfiguration()).HistoryDepth);
        }

        [Fact]
        public void DiscoveredDeviceWithABlankTitleShowsItsErrorOnTheTitleCell()
        {
            Start();
            var view = new DeviceAutoDiscoveryView();
            var found = new NetworkDevicesSearchDevice { Address = "127.0.0.1", HardwareId = "cam-2" };
            found.Models.Add(new NetworkDevicesSearchDeviceModel { Model = "rtsp" });
            view.ViewModel.OnSearchCompleted(new[] { found });
            // A title of a single space counts as blank.
            view.ViewModel.Items.Single().DeviceTitle = " ";
            using (var form = new System.Windows.Forms.Form())
            {
                view.Dock = System.Windows.Forms.DockStyle.Fill;
                form.Controls.Add(view);
                form.Show();
                // Lets the shown form finish binding so the grid has its row before the cells are
                // read.
                System.Windows.Forms.Application.DoEvents();
                var grid = ConsoleTestSession.AllControls(form).OfType<System.Windows.Forms.DataGridView>().Single();
                // The column is found by header text, so the test does not depend on column order.
                var title = grid.Rows[0].Cells[grid.Columns.Cast<System.Windows.Forms.DataGridViewColumn>().Single(x => x.HeaderText == "Title").Index];
                Assert.NotNull(title.FormattedValue);
                Assert.Equal(Garvanex.Shell.Properties.Resources.DeviceGridItem_TitleField_Error, title.ErrorText);
            }
        }

        [Fact]
        public void DiscoveredDeviceWhoseModelIsClearedLosesItsChannelsAndTitle()
        {
            Start();
            var viewModel = new DeviceAutoDiscoveryViewModel();
            var found = new NetworkDevicesSearchDevice { Address = "127.0.0.1", HardwareId = "cam-4" };
            found.Models.Add(new NetworkDevicesSearchDeviceModel { Model = "rtsp" });
            viewModel.OnSearchCompleted(new[] { found });
            var item = viewModel.Items.Single();
            Assert.NotEmpty(item.Channels);

            // Model id 0 means no model: the item drops its channels and clears its title to an
            // empty string.
            item.ModelId = 0;
            Assert.Empty(item.Channels);
            Assert.Equal("", item.DeviceTitle);
        }

        [Fact]
        public void EnterpriseWizardOpensTheRuleConfiguratorAfterTheRulesStep()
        {
            Start();
            var wizard = new EnterpriseWizardViewModel();
            object configurator = null;
            Answer(
                x =>
                {
                    var rules = (Garvanex.Shell.Views.Wizards.InitialSetup.EventsActions.EventsActionsWizardViewModel)x;
                    rules.IsOpenConfigurator = true;
                    rules.OkCommand.Execute(null);
                },
                x => { configurator = x; ((DialogViewModel)x).Close(false); });
            // Runs the last step directly. The first callback answers the rules dialog with the
            // configurator option on; the second captures the dialog that follows and closes it
            // with false. The step still reports success.
            Assert.True(wizard.Steps.Last().Run());
            Assert.IsType<Garvanex.Shell.Views.Wizards.EventActionRules.EventsActionRulesConfiguratorViewModel>(configurator);
        }

        [Fact]
        public void BulkEditDialogOfDevicesShowsTheirCommonHostAndSavesOnOk()
        {
            Start();
            // Clones are edited, so the objects returned by CreateDevices stay as stored. Giving
            // both clones the same host makes the field common to them.
            var devices = CreateDevices().Select(x => (Device)x.Clone()).ToList();
            devices.ForEach(x => x.Host = "127.0.0.1");
            var view = new Garvanex.Shell.Views.BulkEdit.Device.DeviceView();
            var dialog = new Garvanex.Shell.Views.BulkEdit.Device.DevicesDialogViewModel();
            view.ViewModel = dialog;
            dialog.DeviceViewModel.Load(devices);
            string host = null;
            Answer(x =>
            {
                // The callback reads the host box and types a port into the view's named text
                // boxes, then presses OK on the dialog view model.
                host = view.Controls.Find("_host", true).OfType<Garvanex.Controls.UserControls.GarvanexTextBox>().Single().TextEdit.Text;
                view.Controls.Find("_port", true).OfType<Garvanex.Controls.UserControls.GarvanexTextBox>().Single().TextEdit.Text = "8080";
                dialog.OkCommand.Execute(null);
            });

            // Showing the view as a dialog is what fires the queued callback. The dialog reports
            // success once OK has saved.
            Assert.True(DialogUtils.ShowDialogView(view).IsSuccess);
            Assert.Equal("127.0.0.1", host);
            Assert.All(Globals.CurrentSession.DataReader.GetData<Device>().Values.Where(x => x.Title.StartsWith("Camera ")), x => Assert.Equal(8080, x.Port));
        }
    }
}
