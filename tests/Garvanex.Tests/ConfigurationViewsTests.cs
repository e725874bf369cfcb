/*
 * Drives the console's configuration editors and tables for servers, devices, channels, storage,
 * organizations, networks, shared channels and certificates, and checks the results against
 * objects read straight from the server. Start creates the session, holds its connection for the
 * whole test and restarts the session when a licence other than the default is asked for.
 * OnNextDialogs keeps one handler on the static DialogUtils.DialogShowing event: it answers the
 * next dialogs in order and closes any extra one, noting it in ExtraDialogs. Tests assert that
 * list is empty after commands that open dialogs. Dispose removes the handler and releases the
 * session and the connection reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Channel;
using Garvanex.Shell.Views.DetailViews.DigitalCertificate;
using Garvanex.Shell.Views.DetailViews.Storage;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Shell.Views.TableViews.Configuration.Channels;
using Garvanex.Shell.Views.TableViews.Configuration.Devices;
using Garvanex.Views;
using Xunit;
using DeviceViewModel = Garvanex.Shell.Views.DetailViews.Device.DeviceViewModel;
using NetworkPageDetailViewModel = Garvanex.Shell.Views.DetailViews.Device.NetworkPageDetailViewModel;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's configuration views (servers, networks, organizations, certificates, devices,
    /// channels, recording directories, recording configs, channel groups, replications, shared channels)
    /// through their view models as the console joins them.
    /// </summary>
    [Collection("Central server")]
    public class ConfigurationViewsTests : IDisposable
    {
        private ConsoleTestSession _session;
        /// <summary>
        /// Released in Dispose, after the session.
        /// </summary>
        private IDisposable _connectionRef;
        /// <summary>
        /// The current handler, kept so that a new OnNextDialogs call replaces it instead of adding
        /// a second one.
        /// </summary>
        private EventHandler<DialogUtils.DialogShowingEventArgs> _dialogHandler;
        /// <summary>
        /// Texts of unplanned message boxes and exceptions thrown by acts; tests assert it is empty
        /// to show every dialog went as planned.
        /// </summary>
        private readonly List<string> ExtraDialogs = new List<string>();

        public void Dispose()
        {
            // DialogShowing is static, so the handler is removed to keep it from answering dialogs
            // in the next test.
            if (_dialogHandler != null)
                DialogUtils.DialogShowing -= _dialogHandler;
            if (_session != null)
                _session.Dispose();
            if (_connectionRef != null)
                _connectionRef.Dispose();
        }

        /// <summary>The session as the console starts it after the login, with the given licence.</summary>
        private void Start(LicenseTypes type = LicenseTypes.Free, LicenseFeatures features = LicenseFeatures.None, int channels = 16)
        {
            _session = new ConsoleTestSession();
            // The console holds the login connection for as long as it runs.
            _connectionRef = _session.Connection.UseRef();
            // The licence is set only when an argument differs from its default (Free, None, 16
            // channels); otherwise the session keeps the licence it started with.
            if (type != LicenseTypes.Free || features != LicenseFeatures.None || channels != 16)
            {
                // The licence is read when the session starts, as after a login.
                LocalServer.SetLicense(type, features, channels);
                Globals.StartSession(_session.Connection);
            }
            // Resources are read once here; the returned data is not used.
            Globals.CurrentSession.DataReader.GetData<Resource>();
        }

        /// <summary>OK in the editor: the changes go to the server, or the reasons they cannot.</summary>
        private static void Apply(BaseObjectViewModel editor)
        {
            // Applied first, then every page that has a validation result and is invalid is asked
            // for its errors.
            var applied = editor.ApplyChanges(false);
            // Errors are joined as "PageViewType: message" entries, so a refused apply fails with
            // its reasons rather than a bare false; pages without a validation result are skipped.
            Assert.Equal("", string.Join("; ", editor.PageViewModelInfos.Values.Where(p => p.ViewModel != null && p.ViewModel.LastValidationResult != null && !p.ViewModel.IsValid)
                .SelectMany(p => p.ViewModel.LastValidationResult.ValidationErrors.Select(e => p.PageViewType + ": " + e.Message))));
            Assert.True(applied);
        }

        /// <summary>Opens the editor the console opens for a new object of type T.</summary>
        private static BaseObjectViewModel CreateEditor<T>()
        {
            // T's object type is looked up by its CLR type, so CreateEditor<Device>() opens the
            // editor for a new device.
            return (BaseObjectViewModel)ConsoleTestSession.OpenNewEditor(ServerModelHelpers.GetCsObjectInfo(typeof(T)).CsObjectType).ViewModel;
        }

        /// <summary>Opens the editor the console opens for a stored object.</summary>
        private static BaseObjectViewModel EditEditor(ICSObject csObject)
        {
            return (BaseObjectViewModel)ConsoleTestSession.OpenEditor(csObject).ViewModel;
        }

        private static TPage Page<TPage>(BaseObjectViewModel editor, PageViewType page)
        {
            return (TPage)editor.PageViewModelInfos[page].ViewModel;
        }

        /// <summary>Acts on the dialogs the console shows next, each once it is on screen; returns them.
        /// Any further dialog is noted (a message box with its text) and closed.</summary>
        private List<Form> OnNextDialogs(params Action<Form>[] acts)
        {
            // The list is filled as dialogs appear, so callers read its count after their commands
            // have run.
            var shown = new List<Form>();
            if (_dialogHandler != null)
                DialogUtils.DialogShowing -= _dialogHandler;
            _dialogHandler = (s, e) =>
            {
                // The index is taken as the dialog starts showing: the first dialog gets acts[0],
                // the second acts[1] and so on.
                var index = shown.Count;
                shown.Add(e.Form);
                var form = e.Form;
                // BeginInvoke inside Shown runs the act from the message queue after the modal
                // loop has started, so closing the form ends that loop.
                form.Shown += (s2, e2) => form.BeginInvoke(new System.Action(() =>
                {
                    try
                    {
                        // A dialog beyond the given acts gets the Cancel answer, with its text
                        // added to ExtraDialogs; a form that is not a message box makes Answer
                        // throw, which is caught below.
                        if (index < acts.Length)
                            acts[index](form);
                        else
                            Answer(DialogResult.Cancel, ExtraDialogs)(form);
                    }
                    catch (Exception exception)
                    {
                        // The exception is noted and the form closed, so the modal call returns
                        // and the test fails on ExtraDialogs instead of hanging.
                        ExtraDialogs.Add(exception.ToString());
                        form.Close();
                    }
                }));
            };
            DialogUtils.DialogShowing += _dialogHandler;
            return shown;
        }

        /// <summary>Accepts a selector or editor dialog after the given change of its view model.</summary>
        private static Action<Form> Accept<TViewModel>(Action<TViewModel> change) where TViewModel : class
        {
            return form =>
            {
                var control = ((ViewDialog)form).Control;
                var dialogViewModel = (DialogViewModel)((IDialogView)control).DialogViewModel;
                // The dialog view model is used when it is a TViewModel, otherwise the wrapped
                // view's view model. With Accept<object> the first always succeeds, so the dynamic
                // lambdas get the dialog view model itself.
                var model = dialogViewModel as TViewModel ?? (TViewModel)((IView)((ViewWrapper)control).View).ViewModel;
                change(model);
                // Closing with true is the dialog's OK.
                dialogViewModel.Close(true);
            };
        }

        /// <summary>Answers a message box, keeping its heading and text.</summary>
        private static Action<Form> Answer(DialogResult answer, List<string> texts)
        {
            return form =>
            {
                var box = (GarvanexMessageBoxViewModel)((IView)((ViewDialog)form).Control).ViewModel;
                texts.Add(box.Header + " " + box.Info);
                // The box's buttons in order: Yes/OK first, No second, Cancel last.
                var index = answer == DialogResult.No ? 1 : 0;
                if (answer == DialogResult.Cancel)
                    while (box.Command.CanExecute(index + 1))
                        index++;
                box.Command.Execute(index);
            };
        }

        /// <summary>Loads a table as the console does when its view is shown.</summary>
        private static void Load<T>(BaseTableViewModel<T> table) where T : class, ITableItem
        {
            // An empty context followed by a refresh loads the table as its view would.
            table.Context = new TableViewContext(new List<string>());
            table.Refresh();
            // The table loads after Refresh returns, so UI messages are pumped until it stops
            // updating, with 10 as the limit.
            UiThreadContext.Pump(() => !table.IsUpdating, 10);
        }

        /// <summary>The objects of a type as the server holds them now, by id.</summary>
        private static Dictionary<int, T> Stored<T>() where T : ICSObject
        {
            // Reads straight from the DataManager with a request for T's type, not from the
            // reader's cache, so the result is what the server holds at that moment.
            var request = new ObjectRequestEx { ObjectTypes = { ServerDataExtensions.GetCsObjectType<T>() } };
            // Keyed by Id; ToDictionary throws if two objects share an id.
            return Globals.CurrentSession.DataManager.GetObjects(request).GetCsObjects<T>().ToDictionary(x => x.Id);
        }

        private static List<DeviceChannel> StoredChannels()
        {
            return Stored<DeviceChannel>().Values.ToList();
        }

        private static void Run(UserAction action)
        {
            // The action must be enabled, so a disabled action fails here instead of silently
            // doing nothing.
            Assert.True(action.CanExecute(null));
            action.Execute(null);
            // Handles the messages that the action left queued.
            Application.DoEvents();
        }

        private Device CreateDevice(string title, string host)
        {
            var editor = (DeviceViewModel)CreateEditor<Device>();
            editor.DeviceDetailViewModel.Title = title;
            // The model selector is answered before the command that opens it runs, picking the
            // model titled "ONVIF camera".
            OnNextDialogs(Accept<ModelSelectorViewModel>(x => x.Current = x.Items.First(m => m.Title == "ONVIF camera")));
            editor.DeviceDetailViewModel.SelectDeviceModelCommand.Execute(null);
            var network = Page<NetworkPageDetailViewModel>(editor, PageViewType.DeviceNetwork);
            network.Host = host;
            network.Port = 8080;
            network.Username = "viewer";
            network.Password = "secret";
            // The confirmation must match the password for the network page to be valid.
            network.Password2 = "secret";
            Apply(editor);
            // Read back from the server, so the asserts check stored values rather than the
            // editor's.
            return Stored<Device>().Values.Single(x => x.Title == title);
        }

        [Fact]
        public void DeviceIsCreatedAndEditedWithItsNetworkPage()
        {
            Start();
            var device = CreateDevice("Camera A", "127.0.0.1");
            Assert.Equal("127.0.0.1", device.Host);
            Assert.Equal(8080, device.Port);
            Assert.Equal("viewer", device.Username);
            Assert.Equal(2, device.ModelId);

            // Edit: another host and user.
            var editor = (DeviceViewModel)EditEditor(device);
            var network = Page<NetworkPageDetailViewModel>(editor, PageViewType.DeviceNetwork);
            network.Host = "localhost";
            network.Username = "operator";
            Apply(editor);
            // Reloaded by id after the edit.
            device = Stored<Device>()[device.Id];
            Assert.Equal("localhost", device.Host);
            Assert.Equal("operator", device.Username);

            // The network page offers to ping the host through the device's server and to open its web page.
            editor = (DeviceViewModel)EditEditor(device);
            network = Page<NetworkPageDetailViewModel>(editor, PageViewType.DeviceNetwork);
            // Both commands are expected to be enabled for a device with a host.
            Assert.True(network.OpenDeviceInBrowserCommand.CanExecute(null));
            Assert.True(network.PingDeviceCommand.CanExecute(null));
        }

        [Fact]
        public void NewDeviceBeyondTheLicensedChannelsIsRefusedWithAMessage()
        {
            // A licence of one channel, which the device created next uses up, so the table's
            // Create is refused with a message.
            Start(channels: 1);
            CreateDevice("Camera A", "127.0.0.1");
            var table = new DevicesTableViewModel();
            Load(table);
            var texts = new List<string>();
            // The refusal is a message box answered OK, and its text is kept.
            OnNextDialogs(Answer(DialogResult.OK, texts));
            Run(table.Actions.First(x => x.ActionType == UserActionType.Create));
            Assert.Single(texts);
            // Still only the first device.
            Assert.Single(Stored<Device>().Values);
        }

        [Fact]
        public void DeviceIsAssignedToAServer()
        {
            Start();
            var device = CreateDevice("Camera A", "127.0.0.1");
            var table = new DevicesTableViewModel();
            Load(table);
            table.SetSelectedItems(table.Items.Where(x => x.Resource.Id == device.Id).ToList());
            // The selector is reached through dynamic for its Items and Current; the resource with
            // id 0 is picked.
            OnNextDialogs(Accept<object>(x => ((dynamic)x).Current = ((IEnumerable<IResource>)((dynamic)x).Items).First(r => r.Id == 0)));
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.Utils_AssignServer_TableCaption));
            // The chosen resource's id becomes the device's ParentId.
            Assert.Equal(0, Stored<Device>()[device.Id].ParentId);
        }

        [Fact]
        public void DeletingADeviceAsksFirstAndNamesItsChannels()
        {
            Start();
            var device = CreateDevice("Camera A", "127.0.0.1");
            var table = new DevicesTableViewModel();
            Load(table);
            table.SetSelectedItems(table.Items.Where(x => x.Resource.Id == device.Id).ToList());
            var texts = new List<string>();
            // Both message boxes are answered Yes, in order.
            var shown = OnNextDialogs(Answer(DialogResult.Yes, texts), Answer(DialogResult.Yes, texts));
            Run(table.Actions.Single(x => x.ActionType == UserActionType.Delete));
            // The delete can finish after the action returns, so polling continues for up to 5
            // until the device is gone.
            UiThreadContext.Pump(() => !Stored<Device>().ContainsKey(device.Id), 5);
            Assert.Empty(ExtraDialogs);
            // Exactly two dialogs were shown, and none beyond them.
            Assert.Equal(2, shown.Count);
            // First the dependents that go with the device (its channel, shown in a tree), then the count.
            Assert.IsType<GarvanexMessageBoxView3>(((ViewDialog)shown[0]).Control);
            // The second box's text is expected to contain "2".
            Assert.Contains("2", texts[1]);
            Assert.False(Stored<Device>().ContainsKey(device.Id));
            // The device's channel was deleted with it.
            Assert.Empty(StoredChannels());
        }

        [Fact]
        public void ChannelsAreListedDisabledAndEnabledAndEdited()
        {
            Start();
            var device = CreateDevice("Camera A", "127.0.0.1");
            var table = new ChannelsTableViewModel();
            Load(table);
            // The single channel row added when the device was created.
            var row = table.Items.Single(x => x.ItemType == ResourceType.DeviceChannel);
            table.SetSelectedItems(new[] { row });
            // The disable action acts on the selected row; the stored channel's Enabled is then
            // false.
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ChannelsTableViewModel_Actions_DisableChannel_Text));
            var channel = StoredChannels().Single(x => x.ParentId == device.Id);
            Assert.False(channel.Enabled);

            // Edit: details, motion detector, dewarp.
            var editor = EditEditor(channel);
            Page<ChannelDetailViewModel>(editor, PageViewType.Details).Title = "Entrance";
            var motion = Page<MotionDetectorDetailViewModel>(editor, PageViewType.MotionDetector);
            // Motion detector and dewarp values are set on their own pages and saved by one apply.
            motion.Mode = MotionDetectorModes.Always;
            motion.Sensitivity = 7;
            var dewarp = Page<DewarpConfigurationViewModel>(editor, PageViewType.DewarpConfiguration);
            dewarp.IsEnabled = true;
            dewarp.Diameter = 0.8f;
            Apply(editor);
            // Single works because the device has only one channel.
            channel = StoredChannels().Single();
            Assert.Equal("Entrance", channel.Title);
            Assert.Equal(MotionDetectorModes.Always, channel.MDMode);
            Assert.Equal(7, channel.MDSensitivity);
            Assert.True(channel.IsDewarpEnabled);
        }

        [Fact]
        public void ServerIsEditedWithWatchdogAndPolicies()
        {
            Start();
            // Server 101 is the one these tests edit.
            var server = Stored<Server>()[101];
            var editor = EditEditor(server);
            Page<Garvanex.Shell.Views.DetailViews.Server.ServerDetailViewModel>(editor, PageViewType.Details).Title = "Main";
            var watchdog = Page<Garvanex.Shell.Views.DetailViews.Server.WatchdogViewModel>(editor, PageViewType.Watchdog);
            watchdog.IsEnabled = true;
            watchdog.Timeout = 120;
            // The security policy page must be visible before its values are set.
            Assert.True(editor.PageViewModelInfos[PageViewType.SecurityPolicy].IsVisible);
            Page<Garvanex.Shell.Views.DetailViews.Server.SecurityPolicyViewModel>(editor, PageViewType.SecurityPolicy).MinimumPasswordLength = 9;
            Page<Garvanex.Shell.Views.DetailViews.Server.AuditPolicyViewModel>(editor, PageViewType.AuditPolicy).MaxDays = 30;
            Apply(editor);

            server = Stored<Server>()[101];
            Assert.Equal("Main", server.Title);
            Assert.True(server.IsWatchdogEnabled);
            Assert.Equal(120, server.WatchdogTimeout);
            // The policy values are checked on a reopened editor, which loads them from the
            // server.
            var reopened = EditEditor(server);
            Assert.Equal(9, Page<Garvanex.Shell.Views.DetailViews.Server.SecurityPolicyViewModel>(reopened, PageViewType.SecurityPolicy).MinimumPasswordLength);
            Assert.Equal(30, Page<Garvanex.Shell.Views.DetailViews.Server.AuditPolicyViewModel>(reopened, PageViewType.AuditPolicy).MaxDays);
        }

        [Fact]
        public void StorageDurationQuotaAndRetentionAreSaved()
        {
            Start();
            var editor = EditEditor(Stored<Server>()[101]);
            var storage = Page<Garvanex.Shell.Views.DetailViews.Server.StorageViewModel>(editor, PageViewType.Storage);
            // The storage dialog's pages are reached by index: directories, duration quota, then
            // retention.
            var shown = OnNextDialogs(form =>
            {
                var dialog = (Garvanex.Shell.Views.DetailViews.Storage.StorageDialogViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel;
                var pages = dialog.MultiPageViewModel.Pages;
                // The server's disks are listed on the directories page.
                var directories = (Garvanex.Shell.Views.DetailViews.Storage.DirectoriesPageViewModel)pages[0];
                Assert.NotEmpty(directories.TableViewModel.GetAvailableLocalDirectores());
                var duration = (Garvanex.Shell.Views.DetailViews.Storage.DurationQuotaPageViewModel)pages[1];
                duration.IsQuotaManagementEnabled = true;
                // A duration of 7 with quota management enabled is stored as a MaximalDuration of
                // 7 days.
                duration.Duration = 7;
                ((Garvanex.Shell.Views.DetailViews.Storage.RetentionQuotaPageViewModel)pages[2]).IsEraserTimeIntervalAvailable = true;
                // OK closes the dialog and leaves its values on the storage page.
                dialog.OkCommand.Execute(null);
            });
            storage.OpenStoragePropertiesCommand.Execute(null);
            Assert.Empty(ExtraDialogs);
            Assert.Single(shown);
            // The storage page must be marked changed for the editor's apply to include it.
            Assert.True(storage.IsChanged);
            Apply(editor);

            var server = Stored<Server>()[101];
            Assert.Equal(TimeSpan.FromDays(7), server.MaximalDuration);
            Assert.True(server.IsEraserTimeIntervalAvailable);
        }

        [Fact]
        public void OrganizationIsCreatedAndSwitchedTo()
        {
            // Organizations need a Global licence with the Organizations feature.
            Start(LicenseTypes.Global, LicenseFeatures.Organizations);
            var editor = CreateEditor<Organization>();
            Page<Garvanex.Shell.Views.DetailViews.Organization.OrganizationDetailViewModel>(editor, PageViewType.Details).Title = "Branch";
            Apply(editor);
            var organization = Stored<Organization>().Values.Single(x => x.Title == "Branch");

            var table = new Garvanex.Shell.Views.TableViews.Configuration.Organizations.OrganizationsTableViewModel();
            Load(table);
            table.SetSelectedItems(table.Items.Where(x => x.Resource.Id == organization.Id).ToList());
            // The table is enabled under this licence and lists only the new organization.
            Assert.True(table.IsEnabled);
            Assert.Single(table.Items);
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.OrganizationsTableViewModel_Actions_SwitchToOrganization_Text));
            // The switch changes the session's current organization.
            Assert.Equal(organization.Id, Globals.CurrentSession.CurrentOrganizationId);
        }

        [Fact]
        public void NetworkIsCreatedWhereTheLicenceHasNetworks()
        {
            // A Global licence with no features, under which the networks table is enabled.
            Start(LicenseTypes.Global);
            var table = new Garvanex.Shell.Views.TableViews.Configuration.Networks.NetworksTableViewModel();
            Assert.True(table.IsEnabled);
            var editor = CreateEditor<Network>();
            Page<Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail.DefaultDetailPageViewModel<Network>>(editor, PageViewType.Details).Title = "Office LAN";
            Apply(editor);
            // The table is loaded only after the apply, so the new network is among its rows.
            Load(table);
            Assert.Single(table.Items, x => x.Resource.Title == "Office LAN");
        }

        [Fact]
        public void SharedChannelsOfEachKindAreCreatedAndEdited()
        {
            Start();
            CreateDevice("Camera A", "127.0.0.1");
            var source = StoredChannels().Single();
            // One shared channel of each kind, all fed by the same device channel.
            foreach (var kind in new[] { SharedChannelTypes.GenericRTMP, SharedChannelTypes.Youtube, SharedChannelTypes.Wowza })
            {
                // Each kind gets a fresh default view and editor, with its context set before
                // CreateObject.
                var view = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(typeof(SharedChannel)).DefaultViewType);
                var editor = (Garvanex.Shell.Views.DetailViews.SharedChannel.SharedChannelViewModel)((ICsObjectEditorProvider)view.ViewModel).CsObjectEditor;
                editor.Context = new ResourceContext();
                editor.CreateObject();
                var details = editor.SharedChannelDetailViewModel;
                details.SharedChannelType = kind;
                details.SourceChannel.Value = source.Id;
                details.Url = "rtmp://127.0.0.1/live/" + kind;
                Assert.True(editor.Apply());
            }
            var stored = Stored<SharedChannel>().Values.ToList();
            // Types are sorted before comparing, so the expected array has to list the kinds in
            // ascending enum order.
            Assert.Equal(new[] { SharedChannelTypes.GenericRTMP, SharedChannelTypes.Youtube, SharedChannelTypes.Wowza }, stored.Select(x => x.Type).OrderBy(x => x).ToArray());
            Assert.All(stored, x => Assert.Equal(source.Id, x.SourceId));

            // Edit: the Youtube channel gets another address.
            var youtube = stored.Single(x => x.Type == SharedChannelTypes.Youtube);
            // Editing uses another fresh editor, loaded with the stored object instead of a new
            // one.
            var edit = (Garvanex.Shell.Views.DetailViews.SharedChannel.SharedChannelViewModel)((ICsObjectEditorProvider)((IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(typeof(SharedChannel)).DefaultViewType)).ViewModel).CsObjectEditor;
            edit.LoadObject(youtube);
            edit.SharedChannelDetailViewModel.Url = "rtmp://a.rtmp.youtube.com/live2/key";
            Assert.True(edit.Apply());
            // The new address is read from the stored channel's configuration.
            Assert.Equal("rtmp://a.rtmp.youtube.com/live2/key", Stored<SharedChannel>()[youtube.Id].GetConfigAsYoutube().Url);
        }

        [Fact]
        public void SelfSignedCertificateIsCreatedAndAnImportWithAnotherKeyIsRefused()
        {
            Start();
            var editor = CreateEditor<HttpsCertificate>();
            var details = Page<DigitalCertificateDetailViewModel>(editor, PageViewType.Details);
            details.Title = "Console HTTPS";
            // The creation dialog is filled with a common name and a year of validity, then
            // confirmed with its own OK.
            OnNextDialogs(Accept<CreateCertificateDialogViewModel>(x =>
            {
                x.CommonName = "camera.local";
                x.ExpiratioDate = DateTime.Now.AddDays(365);
                x.OkCommand.Execute(null);
            }));
            details.GenerateCertificateCommand.Execute(null);
            Assert.Empty(ExtraDialogs);
            // The generated certificate's details name its common name.
            Assert.Contains("camera.local", details.Info);
            Apply(editor);
            var stored = Stored<HttpsCertificate>().Values.Single(x => x.Title == "Console HTTPS");
            // The stored certificate and key pass validation.
            Assert.True(CertificateHelper.ValidateCertificate(stored));

            // Import: the stored certificate with the key of another one is refused with a message.
            var other = new Cert();
            OnNextDialogs(Accept<CreateCertificateDialogViewModel>(x =>
            {
                x.CommonName = "other.local";
                x.ExpiratioDate = DateTime.Now.AddDays(30);
                x.OkCommand.Execute(null);
            }));
            DialogUtils.ShowDialogView(new CreateCertificateView { ViewModel = new CreateCertificateDialogViewModel(other) });
            // The stored certificate paired with the other certificate's private key.
            var import = new ImportCertificateDialogViewModel(new Cert
            {
                Certificate = stored.Certificate, CertificateFile = "console.crt", PivateKey = other.PivateKey, PivateKeyFile = "other.key",
            });
            var texts = new List<string>();
            // The import's refusal is a message box, answered OK with its text kept.
            OnNextDialogs(Answer(DialogResult.OK, texts));
            import.OkCommand.Execute(null);
            Assert.Single(texts);
            // The import reports failure.
            Assert.False(import.Result.IsSuccess);
        }

        /// <summary>Selects the channel of a new device in a loaded channels table.</summary>
        private ChannelsTableViewModel ChannelsTableWithChannelSelected()
        {
            // The new device brings one channel, which is the one selected.
            CreateDevice("Camera A", "127.0.0.1");
            var table = new ChannelsTableViewModel();
            Load(table);
            table.SetSelectedItems(table.Items.Where(x => x.ItemType == ResourceType.DeviceChannel).ToList());
            return table;
        }

        [Fact]
        public void LocalRecordingDirectoryWithSizeQuotaIsAdded()
        {
            Start();
            var editor = EditEditor(Stored<Server>()[101]);
            var storage = Page<Garvanex.Shell.Views.DetailViews.Server.StorageViewModel>(editor, PageViewType.Storage);
            // The directory the server records into (on this machine).
            var path = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "garvanex-recordings-" + Guid.NewGuid().ToString("N"))).FullName;
            var shown = OnNextDialogs(form =>
            {
                var dialog = (StorageDialogViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel;
                var directories = (DirectoriesPageViewModel)dialog.MultiPageViewModel.Pages[0];
                // The server's disks, with their sizes, are offered for a new local directory.
                Assert.Contains(directories.TableViewModel.GetAvailableLocalDirectores(), x => x.TotalSpaceMB > 0);
                directories.TableViewModel.CreateLocalDirectoryCommand.Execute(null);
                var directory = directories.EditorViewModel;
                directory.Path.Value = path;
                // A quota of 50 GB, stored below as 50 × 1024 = 51,200.
                directory.QuotaGB.Value = 50d;
                directory.ApplyCommand.Execute(null);
                Assert.Contains(directories.TableViewModel.Items, x => x.Directory.Path == path);
                // OK leaves the new directory on the storage page, and the editor's apply then
                // saves it.
                dialog.OkCommand.Execute(null);
            });
            storage.OpenStoragePropertiesCommand.Execute(null);
            Assert.Empty(ExtraDialogs);
            Assert.Single(shown);
            Apply(editor);

            var stored = Stored<StorageDirectory>().Values.Single(x => x.Path == path);
            // The directory belongs to the server whose editor added it.
            Assert.Equal(101, stored.ServerId);
            Assert.Equal(50 * 1024, stored.QuotaSpace);
        }

        [Fact]
        public void RecordingConfigIsAssignedToAChannel()
        {
            Start();
            var table = ChannelsTableWithChannelSelected();
            // The first recording config the server already holds.
            var config = Stored<RecordingConfig>().Values.First();
            // The selector is answered through dynamic, picking the config by its id.
            OnNextDialogs(Accept<object>(x => ((dynamic)x).Current = ((IEnumerable<IResource>)((dynamic)x).Items).First(r => r.Id == config.Id)));
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ChannelsTableViewModel_Actions_AssignRecordingConfig_Text));
            Assert.Empty(ExtraDialogs);
            // The assignment is stored in the channel's RecordingGroupId.
            Assert.Equal(config.Id, Stored<DeviceChannel>().Values.Single().RecordingGroupId);
        }

        [Fact]
        public void ChannelGroupIsCreatedAndTheChannelAdded()
        {
            Start();
            var table = ChannelsTableWithChannelSelected();
            var channel = Stored<DeviceChannel>().Values.Single();
            var shown = OnNextDialogs(form =>
            {
                // The create-group dialog holds a full object editor; it is applied and then
                // closed with OK.
                var group = (BaseObjectViewModel)((IView)((ViewDialog)form).Control).ViewModel;
                Page<dynamic>(group, PageViewType.Details).Title = "Entrances";
                Apply(group);
                ((DialogViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel).Close(true);
            });
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ChannelsTableViewModel_Actions_CreateGroup_Text));
            Assert.Empty(ExtraDialogs);
            var created = Stored<DeviceChannelGroup>().Values.Single(x => x.Title == "Entrances");

            // Reloaded, since the table's rows changed with the new group; the channel is selected
            // again.
            Load(table);
            table.SetSelectedItems(table.Items.Where(x => x.Resource.Id == channel.Id).ToList());
            OnNextDialogs(form =>
            {
                // The add-to-group selector gets the new group selected and confirmed.
                var selector = (AddToGroupSelectorViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel;
                selector.SetSelectedItems(selector.Items.Where(g => g.Id == created.Id).ToList());
                selector.ExecuteOkCommand();
            });
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ResourceTableViewModel_Actions_AssignGroup));
            Assert.Empty(ExtraDialogs);
            // Membership is stored as a relation from the group to the channel.
            Assert.Contains(Stored<Relation>().Values, r => r.ParentId == created.Id && r.ChildId == channel.Id);
        }

        [Fact]
        public void MotionExclusionGridIsSaved()
        {
            Start();
            ChannelsTableWithChannelSelected();
            var editor = EditEditor(Stored<DeviceChannel>().Values.Single());
            var motion = Page<MotionDetectorDetailViewModel>(editor, PageViewType.MotionDetector);
            OnNextDialogs(form =>
            {
                var dialog = (MotionExclusionGridDialogViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel;
                // The cell of column 2, row 1 is watched again; its neighbours stay as they were.
                dialog.ViewModel.ExclusionGridData.Items.OfType<Garvanex.D2D.ExclusionGrid.GridCell>().Single(c => c.Cell.X == 2 && c.Cell.Y == 1).IsExcluded = false;
                // Marked changed so that OK saves the grid.
                dialog.ViewModel.SetIsChanged(true);
                dialog.OkCommand.Execute(null);
            });
            // There is no editor apply here; the grid is stored by the dialog's OK.
            motion.ShowMotionExclusionGridCommand.Execute(null);
            Assert.Empty(ExtraDialogs);
            var grid = Stored<DeviceChannel>().Values.Single().GetMotionGrid();
            // The changed cell now reads true, and its neighbour at column 3, row 1 stays false.
            Assert.True(grid[2, 1]);
            Assert.False(grid[3, 1]);
        }

        [Fact]
        public void ReplicationIsCreatedWhereTheLicenceHasDataReplication()
        {
            // A Standalone licence with the DataReplication feature.
            Start(LicenseTypes.Standalone, LicenseFeatures.DataReplication);
            var table = ChannelsTableWithChannelSelected();
            var channel = Stored<DeviceChannel>().Values.Single();
            // The handler left by CreateDevice is still attached and its one act was used by the
            // model selector, so any dialog this action opened would land in ExtraDialogs.
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ChannelsTableViewModel_Actions_CreateReplication_Text));
            Assert.Empty(ExtraDialogs);
            var replica = Stored<DeviceChannel>().Values.Single(x => x.ReplicationChannelId == channel.Id);
            // The replica refers to the source channel and sits under another parent.
            Assert.NotEqual(channel.ParentId, replica.ParentId);
        }

        [Fact]
        public void EncoderPastTheLicensedChannelsIsRefusedByTheServerWithAMessage()
        {
            // A licence of two channels, of which the first device uses one.
            Start(channels: 2);
            CreateDevice("Camera A", "127.0.0.1");
            // One licensed channel is left, so the editor opens; the encoder brings four.
            var editor = (DeviceViewModel)CreateEditor<Device>();
            editor.DeviceDetailViewModel.Title = "Encoder";
            var texts = new List<string>();
            // Two acts in order: the model selector picks the encoder, then the server's refusal
            // is answered OK.
            OnNextDialogs(Accept<ModelSelectorViewModel>(x => x.Current = x.Items.First(m => m.Title == "ONVIF video encoder")), Answer(DialogResult.OK, texts));
            editor.DeviceDetailViewModel.SelectDeviceModelCommand.Execute(null);
            Page<NetworkPageDetailViewModel>(editor, PageViewType.DeviceNetwork).Host = "localhost";
            // The apply fails, and the refusal's text mentions the licence.
            Assert.False(editor.ApplyChanges(false));
            Assert.Contains("licence", texts.Single());
            // Nothing was added: still one device and one channel.
            Assert.Single(Stored<Device>().Values);
            Assert.Single(StoredChannels());
        }
    }
}
