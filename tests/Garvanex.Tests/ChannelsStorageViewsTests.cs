using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
using Garvanex.Shell.Views.DetailViews.Storage;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Shell.Views.TableViews.Configuration.Channels;
using Garvanex.Views;
using Xunit;
using DeviceViewModel = Garvanex.Shell.Views.DetailViews.Device.DeviceViewModel;
using NetworkPageDetailViewModel = Garvanex.Shell.Views.DetailViews.Device.NetworkPageDetailViewModel;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's storage and channel jobs (recording directories, recording configs, channel
    /// groups, the motion exclusion grid, replications) through their view models as the console joins them.
    /// </summary>
    [Collection("Central server")]
    public class ChannelsStorageViewsTests : IDisposable
    {
        private ConsoleTestSession _session;
        private static TestThreadContext _context;
        private IDisposable _connectionRef;
        private EventHandler<DialogUtils.DialogShowingEventArgs> _dialogHandler;
        private readonly List<string> ExtraDialogs = new List<string>();

        public void Dispose()
        {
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
            if (type != LicenseTypes.Free || features != LicenseFeatures.None || channels != 16)
            {
                // The licence is read when the session starts, as after a login.
                LocalServer.SetLicense(type, features, channels);
                Globals.Reset();
                Globals.StartSession(_session.Connection);
            }
            // As Program.Main and ConsoleApplication set up the console around the session.
            Globals.ConsoleApplication = new ConsoleApplication { DialogSettings = new DialogSettings() };
            ServerModelHelpers.RelationTypes = Globals.CurrentSession.DataManager.Do(x => x.GetRelationTypes());
            ServerModelHelpers._resourcesPermissions = Globals.CurrentSession.DataManager.Do(x => x.GetResourcesPermissions());
            Globals.CurrentSession.DataReader.GetData<Resource>();
            _context = new TestThreadContext();
            SynchronizationContext.SetSynchronizationContext(_context);
            // The console's UI context, which Globals.Reset took from this thread.
            typeof(Globals).GetProperty("SynchronizationContext").SetValue(null, _context);
        }

        /// <summary>OK in the editor: the changes go to the server, or the reasons they cannot.</summary>
        private static void Apply(BaseObjectViewModel editor)
        {
            var applied = editor.ApplyChanges(false);
            Assert.Equal("", string.Join("; ", editor.PageViewModelInfos.Values.Where(p => p.ViewModel != null && p.ViewModel.LastValidationResult != null && !p.ViewModel.IsValid)
                .SelectMany(p => p.ViewModel.LastValidationResult.ValidationErrors.Select(e => p.PageViewType + ": " + e.Message))));
            Assert.True(applied);
        }

        /// <summary>
        /// The UI context of the test's thread. Mono's WinForms context posts through one control of
        /// whichever thread made the first such context, so work posted by awaits is queued here
        /// and run by Pump.
        /// </summary>
        private sealed class TestThreadContext : SynchronizationContext
        {
            private readonly System.Collections.Concurrent.ConcurrentQueue<System.Action> _queue = new System.Collections.Concurrent.ConcurrentQueue<System.Action>();
            private readonly Thread _thread = Thread.CurrentThread;

            public override void Post(SendOrPostCallback d, object state)
            {
                _queue.Enqueue(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == _thread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    _queue.Enqueue(() => { d(state); done.Set(); });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            public void Run()
            {
                System.Action action;
                while (_queue.TryDequeue(out action))
                    action();
            }
        }

        /// <summary>
        /// Puts the console's context back on the thread (a modal dialog's loop leaves Mono's
        /// WinForms context behind it).
        /// </summary>
        private static void OnConsoleThread()
        {
            if (_context != null)
                SynchronizationContext.SetSynchronizationContext(_context);
        }

        /// <summary>Lets the console's thread do its pending work, as its message loop would.</summary>
        private static void Pump()
        {
            OnConsoleThread();
            if (_context != null)
                _context.Run();
            Application.DoEvents();
            OnConsoleThread();
        }

        /// <summary>Opens the editor the console opens for a new object of type T.</summary>
        private static BaseObjectViewModel CreateEditor<T>()
        {
            OnConsoleThread();
            var view = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(typeof(T)).DefaultViewType);
            var editor = ((ICsObjectEditorProvider)view.ViewModel).CsObjectEditor;
            editor.Context = new ResourceContext();
            editor.CreateObject();
            return (BaseObjectViewModel)view.ViewModel;
        }

        /// <summary>Opens the editor the console opens for a stored object.</summary>
        private static BaseObjectViewModel EditEditor(ICSObject csObject)
        {
            OnConsoleThread();
            var view = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(csObject.GetType()).DefaultViewType);
            ((ICsObjectEditorProvider)view.ViewModel).CsObjectEditor.LoadObject(csObject);
            return (BaseObjectViewModel)view.ViewModel;
        }

        private static TPage Page<TPage>(BaseObjectViewModel editor, PageViewType page)
        {
            return (TPage)editor.PageViewModelInfos[page].ViewModel;
        }

        /// <summary>Acts on the dialogs the console shows next, each once it is on screen; returns them.
        /// Any further dialog is noted (a message box with its text) and closed.</summary>
        private List<Form> OnNextDialogs(params Action<Form>[] acts)
        {
            var shown = new List<Form>();
            if (_dialogHandler != null)
                DialogUtils.DialogShowing -= _dialogHandler;
            _dialogHandler = (s, e) =>
            {
                var index = shown.Count;
                shown.Add(e.Form);
                var form = e.Form;
                form.Shown += (s2, e2) => form.BeginInvoke(new System.Action(() =>
                {
                    try
                    {
                        if (index < acts.Length)
                            acts[index](form);
                        else
                            Answer(DialogResult.Cancel, ExtraDialogs)(form);
                    }
                    catch (Exception exception)
                    {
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
                var model = dialogViewModel as TViewModel ?? (TViewModel)((IView)((ViewWrapper)control).View).ViewModel;
                change(model);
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
            table.Context = new TableViewContext(new List<string>());
            OnConsoleThread();
            table.Refresh();
            var until = DateTime.Now.AddSeconds(10);
            while (table.IsUpdating && DateTime.Now < until)
            {
                Pump();
                Thread.Sleep(20);
            }
        }

        /// <summary>The objects of a type as the server holds them now, by id.</summary>
        private static Dictionary<int, T> Stored<T>() where T : ICSObject
        {
            var request = new ObjectRequestEx { ObjectTypes = { ServerDataExtensions.GetCsObjectType<T>() } };
            return Globals.CurrentSession.DataManager.GetObjects(request).GetCsObjects<T>().ToDictionary(x => x.Id);
        }

        private static void Run(UserAction action)
        {
            Assert.True(action.CanExecute(null));
            OnConsoleThread();
            action.Execute(null);
            Pump();
        }

        private Device CreateDevice(string title, string host)
        {
            var editor = (DeviceViewModel)CreateEditor<Device>();
            editor.DeviceDetailViewModel.Title = title;
            OnNextDialogs(Accept<ModelSelectorViewModel>(x => x.Current = x.Items.First(m => m.Title == "ONVIF camera")));
            editor.DeviceDetailViewModel.SelectDeviceModelCommand.Execute(null);
            var network = Page<NetworkPageDetailViewModel>(editor, PageViewType.DeviceNetwork);
            network.Host = host;
            network.Port = 8080;
            network.Username = "viewer";
            network.Password = "secret";
            network.Password2 = "secret";
            Apply(editor);
            return Stored<Device>().Values.Single(x => x.Title == title);
        }

        /// <summary>Selects the channel of a new device in a loaded channels table.</summary>
        private ChannelsTableViewModel ChannelsTableWithChannelSelected()
        {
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
                directory.QuotaGB.Value = 50d;
                directory.ApplyCommand.Execute(null);
                Assert.Contains(directories.TableViewModel.Items, x => x.Directory.Path == path);
                dialog.OkCommand.Execute(null);
            });
            storage.OpenStoragePropertiesCommand.Execute(null);
            Assert.Empty(ExtraDialogs);
            Assert.Single(shown);
            Apply(editor);

            var stored = Stored<StorageDirectory>().Values.Single(x => x.Path == path);
            Assert.Equal(101, stored.ServerId);
            Assert.Equal(50 * 1024, stored.QuotaSpace);
        }

        [Fact]
        public void RecordingConfigIsAssignedToAChannel()
        {
            Start();
            var table = ChannelsTableWithChannelSelected();
            var config = Stored<RecordingConfig>().Values.First();
            OnNextDialogs(Accept<object>(x => ((dynamic)x).Current = ((IEnumerable<IResource>)((dynamic)x).Items).First(r => r.Id == config.Id)));
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ChannelsTableViewModel_Actions_AssignRecordingConfig_Text));
            Assert.Empty(ExtraDialogs);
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
                var group = (BaseObjectViewModel)((IView)((ViewDialog)form).Control).ViewModel;
                Page<dynamic>(group, PageViewType.Details).Title = "Entrances";
                Apply(group);
                ((DialogViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel).Close(true);
            });
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ChannelsTableViewModel_Actions_CreateGroup_Text));
            Assert.Empty(ExtraDialogs);
            var created = Stored<DeviceChannelGroup>().Values.Single(x => x.Title == "Entrances");

            Load(table);
            table.SetSelectedItems(table.Items.Where(x => x.Resource.Id == channel.Id).ToList());
            OnNextDialogs(form =>
            {
                var selector = (AddToGroupSelectorViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel;
                selector.SetSelectedItems(selector.Items.Where(g => g.Id == created.Id).ToList());
                selector.ExecuteOkCommand();
            });
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ResourceTableViewModel_Actions_AssignGroup));
            Assert.Empty(ExtraDialogs);
            Assert.Contains(Stored<Relation>().Values, r => r.ParentId == created.Id && r.ChildId == channel.Id);
        }

        [Fact]
        public void ReplicationIsCreatedWhereTheLicenceHasDataReplication()
        {
            Start(LicenseTypes.Standalone, LicenseFeatures.DataReplication);
            var table = ChannelsTableWithChannelSelected();
            var channel = Stored<DeviceChannel>().Values.Single();
            Run(table.Actions.First(x => x.Text == Shell.Properties.Resources.ChannelsTableViewModel_Actions_CreateReplication_Text));
            Assert.Empty(ExtraDialogs);
            var replica = Stored<DeviceChannel>().Values.Single(x => x.ReplicationChannelId == channel.Id);
            Assert.NotEqual(channel.ParentId, replica.ParentId);
        }
    }
}
