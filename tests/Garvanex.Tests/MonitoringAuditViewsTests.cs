/*
 * Drives the console's audit-journal, archive-statistics, report and monitoring tables end to end,
 * the way a user would. Each test starts a session, opens a view through its ViewType attribute
 * and loads its rows by calling the view model's non-public refresh. It then runs the model's
 * named actions. Dialogs those actions open are intercepted through the static
 * DialogUtils.DialogShowing event and recorded in _dialogs in the order shown. A test either lets
 * a dialog show and drives it from _onDialog in its Shown handler, or has it cancelled, which also
 * always happens to message boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using CentralServer;
using CentralServer.Audit;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Report;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Shell.Views.TableViews.Audit;
using Garvanex.Shell.Views.TableViews.Audit.Filter;
using Garvanex.Shell.Views.TableViews.Configuration.Reports;
using Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's monitoring, audit and report views, built as the main window builds them
    /// (the view named by the ViewType, its table view model), against the server stand-in.
    /// </summary>
    [Collection("Central server")]
    public class MonitoringAuditViewsTests : IDisposable
    {
        /// <summary>
        /// Inner view of every dialog raised since construction, cancelled ones included, in
        /// showing order; tests count and index into it to tell which dialog came last.
        /// </summary>
        private readonly List<Control> _dialogs = new List<Control>();
        /// <summary>
        /// Created by Start and disposed in Dispose; it stays null when a test never calls Start,
        /// hence the null-conditional there.
        /// </summary>
        private ConsoleTestSession _session;
        /// <summary>
        /// Per-step handler; tests reassign it before each action, and setting it to null makes the
        /// next dialogs be recorded but cancelled.
        /// </summary>
        private Action<Form> _onDialog;

        public MonitoringAuditViewsTests()
        {
            // The event is static, so it must be unhooked in Dispose or a later test's dialogs
            // would still reach this instance; the xUnit collection keeps these tests from running
            // in parallel with others sharing it.
            DialogUtils.DialogShowing += OnDialogShowing;
        }

        public void Dispose()
        {
            DialogUtils.DialogShowing -= OnDialogShowing;
            // Null when the test never called Start.
            _session?.Dispose();
        }

        /// <summary>The console's session; licensed: the test's own call gives the server a licence with reports, OPC, access control and events.</summary>
        private void Start(bool licensed = false)
        {
            // Unlicensed tests stop here, with only the session the test session sets up itself.
            _session = new ConsoleTestSession();
            if (!licensed)
                return;
            // The licence must be set before the session is started, so the session sees the
            // licensed features when it begins.
            LocalServer.SetLicense(LicenseTypes.Global, LicenseFeatures.EventsActions);
            Globals.StartSession(_session.Connection);
        }

        /// <summary>A dialog is shown and handed to <see cref="_onDialog"/> when set; otherwise (and message boxes always) it is kept and not shown.</summary>
        private void OnDialogShowing(object sender, DialogUtils.DialogShowingEventArgs e)
        {
            // The shown form is a ViewDialog; its Control is the view tests look for, and that is
            // what gets recorded.
            var view = ((ViewDialog)e.Form).Control;
            _dialogs.Add(view);
            // Copied to a local so the Shown lambda calls the handler that was current when this
            // dialog appeared, even if the test reassigns _onDialog before the form is shown.
            var handle = _onDialog;
            if (handle == null || view is Garvanex.Views.GarvanexMessageBoxView)
            {
                // Cancelling keeps the dialog from appearing; the action's call returns at once
                // and the recorded view can still be inspected.
                e.Cancel = true;
                return;
            }
            e.Owner = null;
            // The handler runs only once the form is visible, so it works on fully built controls.
            e.Form.Shown += (s, a) => handle(e.Form);
        }

        private static T Find<T>(Control control) where T : Control
        {
            // Depth-first: the control itself if it is a T, otherwise the first match found by
            // searching each child subtree in order; null when the tree holds no T.
            return control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);
        }

        private void WaitFor(Func<bool> condition)
        {
            // Pumps the UI thread until the condition holds; if Pump gives up before that (the 20
            // is its limit), it answers false and the test fails here.
            Assert.True(UiThreadContext.Pump(condition, 20));
        }

        /// <summary>The view the main window creates for the view type, with its rows loaded.</summary>
        private BaseTableView<T> Open<T>(ViewType viewType) where T : class, ITableItem
        {
            // The first ViewAttribute on the enum value names the view class, which must have a
            // parameterless constructor for Activator.
            var attribute = viewType.GetEnumAttributes<ViewAttribute>().First();
            var view = (BaseTableView<T>)Activator.CreateInstance(attribute.ViewType);
            // Builds the control tree, including child controls, before the rows are loaded.
            view.CreateControl();
            Load(Model(view));
            return view;
        }

        private static BaseTableViewModel<T> Model<T>(BaseTableView<T> view) where T : class, ITableItem
        {
            return (BaseTableViewModel<T>)((IView)view).ViewModel;
        }

        private void Load<T>(BaseTableViewModel<T> model) where T : class, ITableItem
        {
            // Dialogs shown during the refresh are those beyond this count; only they are checked
            // below.
            var dialogs = _dialogs.Count;
            // RefreshDataAsync is non-public, so it is reached by reflection on the closed generic
            // base type.
            var refresh = typeof(BaseTableViewModel<T>).GetMethod("RefreshDataAsync", BindingFlags.Instance | BindingFlags.NonPublic);
            var task = (Task<bool>)refresh.Invoke(model, null);
            WaitFor(() => task.IsCompleted);
            // Every dialog raised during loading is taken to be a message box and its text is
            // joined; comparing with the empty string makes any error text appear in the failure
            // message.
            Assert.Equal(string.Empty, string.Join("; ", _dialogs.Skip(dialogs).Select(x => ((Garvanex.Views.GarvanexMessageBoxViewModel)((IView)x).ViewModel).Info)));
            // The refresh itself must report success, not only finish.
            Assert.True(task.Result);
        }

        private static UserAction Action<T>(BaseTableViewModel<T> model, string text) where T : class, ITableItem
        {
            // Single fails the test when no action, or more than one, carries that text.
            return model.Actions.Single(x => x.Text == text);
        }

        [Fact]
        public void AuditJournalOfUsersFiltersByPeriodEventsAndResourcesShowsDetailsAndExportsCsv()
        {
            // Unlicensed: the audit journals need no licence.
            Start();
            // A failed login and the test's own login are both user events.
            using (var wrong = GarvanexConnection.CreateConnection("localhost", "admin", "wrong", false))
                Assert.False(wrong.TryConnectSynchronously());
            var view = Open<AuditJournalTableItem>(ViewType.AuditJournalUsers);
            var model = Model(view);
            Assert.Contains(model.Items, x => x.AuditRecord.Event == EventType.UserLoginFailed);
            Assert.Contains(model.Items, x => x.AuditRecord.Event == EventType.UserLogin && x.AuditRecord.UserName == "admin");

            // Define filter: the last day, logins only.
            _onDialog = form =>
            {
                var filter = Find<FilterView>(form).FilterViewModel;
                ((FilterPeriodPageViewModel)filter.PageViewModelInfos[PageViewType.FilterSetPeriod].ViewModel).ApplyPeriodCommand.Execute(Period.LastDay);
                ((FilterEventsPageViewModel)filter.PageViewModelInfos[PageViewType.FilterSelectEvents].ViewModel).Events.Add(EventType.UserLogin);
                filter.OkCommand.Execute(null);
            };
            Action(model, Resources.AuditJournalTableViewModel_Action_DefineFilter).Execute(null);
            // The filter dialog is the first one recorded; the wait also requires the reload to
            // have finished, leaving at least one row and only logins.
            WaitFor(() => _dialogs.Count == 1 && !model.IsUpdating && model.Items.Count > 0 && model.Items.All(x => x.AuditRecord.Event == EventType.UserLogin));

            // Details of the current record.
            _onDialog = null;
            // View acts on the current record, so one of the filtered logins is made current
            // first.
            model.Current = model.Items.First();
            Action(model, Resources.AuditJournalTableViewModel_Action_View).Execute(null);
            // With _onDialog null the detail dialog is cancelled, yet its view is the last one
            // recorded and its lines can be read.
            var details = (AuditEntryDetailView)_dialogs.Last();
            var lines = ((AuditEntryDetailDialogViewModel)((IView)details).ViewModel).AuditEntryDetailViewModel.ItemsSource;
            Assert.Contains(lines, x => x.Text == "admin");
            Assert.Contains(lines, x => x.Text == Globals.CurrentSession.Server.Title);

            // Export to CSV as the view writes it.
            var csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                // OnExportToCsv is non-public; calling it with the event args carrying the path
                // writes the file without any save dialog.
                typeof(BaseTableViewModel<AuditJournalTableItem>).GetMethod("OnExportToCsv", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(model, new object[] { new ExportToCsvEventArgs { Path = csv } });
                var text = File.ReadAllText(csv);
                // The user name is followed directly by the host column, comma-separated.
                Assert.Contains("admin,localhost", text);
                // The login filter is still in force, so the failed login is left out of the
                // export.
                Assert.DoesNotContain("UserLoginFailed", text);
            }
            finally
            {
                File.Delete(csv);
            }

            // Resources: records about the server only; no login is about it.
            _onDialog = form =>
            {
                var filter = Find<FilterView>(form).FilterViewModel;
                var resources = (FilterResourcesPageViewModel)filter.PageViewModelInfos[PageViewType.FilterSelectResources].ViewModel;
                // Replaces the login filter's outcome with a resource filter naming only the
                // server.
                resources.Select(Globals.CurrentSession.Server.Id);
                filter.OkCommand.Execute(null);
            };
            Action(model, Resources.AuditJournalTableViewModel_Action_DefineFilter).Execute(null);
            // Dialog count 3: the first filter dialog, the detail dialog, and this second filter
            // dialog.
            WaitFor(() => _dialogs.Count == 3 && !model.IsUpdating && model.Items.Count == 0);

            // The servers' journal holds the server's own events, not the users'.
            var servers = Model(Open<AuditJournalTableItem>(ViewType.AuditJournalServers));
            // Server-class events carry the server's title in the row's Server column.
            Assert.Contains(servers.Items, x => x.AuditRecord.Event == EventType.CentralServerStartup && x.Server == Globals.CurrentSession.Server.Title);
            Assert.DoesNotContain(servers.Items, x => x.AuditRecord.EventClass == EventClass.User);
        }
        /// <summary>Saves new objects (negative ids) and answers the ids they got.</summary>
        private UpdateResult Save(params CSObject[] objects)
        {
            // Each object is added with its negative id; objects in the same request refer to each
            // other by these ids, and the result's Map turns them into the ids the server assigned
            // (for example ids[-2] below).
            var request = new UpdateRequest();
            foreach (var o in objects)
                request.Add(o.ToUpdateRequestObject());
            var result = _session.Connection.DataManager.UpdateObjects(request);
            // An error code of 0 means the whole request was applied.
            Assert.Equal(0, result.ErrorCode);
            // Reloads the cached resources so views opened afterwards see the new objects.
            Globals.CurrentSession.DataReader.Refresh<Resource>();
            return result;
        }

        /// <summary>A camera on this machine recording into an existing directory of the default storage.</summary>
        private DeviceChannel AddRecordingChannel(string directory)
        {
            // ParentId -1 ties the channel to the Device saved in the same request; storage 0
            // matches the directory's StorageId, so recording lands in the given directory.
            var channel = new DeviceChannel { Id = -2, ParentId = -1, Title = "Gate camera", Enabled = true, MainStorageId = 0, SourceGuid = Guid.NewGuid() };
            Save(new Device { Id = -1, Title = "Gate", Host = "localhost" },
                channel,
                new StorageDirectory { Id = -3, Path = directory, StorageId = 0, ServerId = Globals.CurrentSession.Server.Id });
            return channel;
        }

        [Fact]
        public void ArchiveStatisticsListTheRecordedChannelWhoseIntervalsAreProtectedAndUnprotected()
        {
            Start();
            // A fresh temp directory per run; deleted with its contents in the finally block.
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var channel = AddRecordingChannel(directory);
                // Gives the new channel over a second of recording before its statistics are read.
                System.Threading.Thread.Sleep(1100);
                var model = Model(Open<ArchiveStatsTableItem>(ViewType.MonitorArchiveStats));
                var row = model.Items.Single();
                Assert.Equal("Gate camera", row.ChannelTitle);
                // No interval has been protected yet.
                Assert.Null(row.ProtectedInterval);

                // View: the row's figures per server.
                model.Current = row;
                // Actions work on the selection as well as on the current item, so both are set.
                model.SetSelectedItems(new[] { row });
                ArchiveStatsEntryDetailViewModel entries = null;
                _onDialog = form =>
                {
                    // This is the only dialog so far, so Single finds its model; the detail rows
                    // load asynchronously and are awaited before closing.
                    entries = ((ArchiveStatsEntryDetailDialogViewModel)((IView)_dialogs.Single()).ViewModel).InnerModel;
                    WaitFor(() => !entries.IsUpdating && entries.Items.Count > 0);
                    // Closing the dialog lets the View action's call return to the test.
                    form.Close();
                };
                Action(model, Resources.AuditJournalTableViewModel_Action_View).Execute(null);
                _onDialog = null;
                Assert.Equal(Globals.CurrentSession.Server.Id, entries.Items.Single().ServerId);

                // Two intervals protected by the operator's client; the dialog's model as "Protected
                // intervals" builds it for the selected row reads them.
                var from = row.AggregatedChannelData.BeginTime.Value;
                // Two 200 ms intervals, starting at the first recorded instant and 500 ms later;
                // they do not overlap, so the total is 200 + 200 = 400 ms.
                foreach (var start in new[] { from, from.AddMilliseconds(500) })
                {
                    var request = new Clt.DomainResources.ManageArchiveRequest
                    {
                        ServerId = Globals.CurrentSession.Server.Id, TrackId = row.Guid, RequestType = Clt.DomainResources.ManageArchiveRequest.Type.Protect,
                        TimeFrom = start, TimeTo = start.AddMilliseconds(200)
                    };
                    // Do answers 0 when the server accepted the protect request.
                    Assert.Equal(0, _session.Connection.DataManager.Do(x => x.SendManageArchiveRequest(request, null)));
                }
                // The row only reflects the protection after the table is reloaded; the reload
                // replaces the items, so the row is fetched again.
                Load(model);
                row = model.Items.Single();
                // Expected about 400 ms; the lower bound allows an interval to be cut short by the
                // end of what was actually recorded.
                Assert.InRange(row.ProtectedInterval.Value.TotalMilliseconds, 390, 401);
                model.SetSelectedItems(new[] { row });
                Assert.True(Action(model, Resources.ArchiveStatsTableViewModel_Action_ProtecedIntervals).CanExecute(null));
                // Built directly from the selection, as the Protected intervals action builds it,
                // so the test can inspect it without a dialog.
                var intervals = new ProtectedIntervalDetailViewModel { TableItems = model.GetSelectedItems().ToList() };
                WaitFor(() => !intervals.IsUpdating && intervals.Items.Count == 2 && intervals.Items.All(x => x.IsInterval));

                // Picks the interval that starts at the first recorded instant.
                intervals.SetSelectedItems(new[] { intervals.Items.First(x => x.ServerStartTime == from) });
                Action(intervals, "Unprotect").Execute(null);
                WaitFor(() => intervals.Items.Count == 1);
                // Reassigning TableItems to itself makes the model read the intervals from the
                // server again instead of trusting its local removal.
                intervals.TableItems = intervals.TableItems;
                WaitFor(() => !intervals.IsUpdating && intervals.Items.Count == 1 && intervals.Items.Single().IsInterval);
                // The interval starting 500 ms later is the one left.
                Assert.Equal(from.AddMilliseconds(500), intervals.Items.Single().ServerStartTime);
                // Releases the model's hold before the directory is deleted.
                intervals.Release();
            }
            finally
            {
                // Recursive, since the archive wrote files into it.
                Directory.Delete(directory, true);
            }
        }
        [Fact]
        public void ReportIsConfiguredTestedAndRunAndTheServersPdfIsShown()
        {
            // Licensed, since the reports table is disabled under the free licence.
            Start(licensed: true);
            var model = Model(Open<ReportsTableItem>(ViewType.Reports));
            Assert.True(model.IsEnabled);

            // New report: the report dialog, filled in and saved.
            _onDialog = form =>
            {
                var report = (ReportViewModel)((IView)Find<ReportView>(form)).ViewModel;
                report.Title = "Entrance counts";
                report.ChartType = ReportChartTypes.Line;
                report.OkCommand.Execute(null);
            };
            // The new-item action's text comes from the report object type's info, as the table's
            // own action list builds it.
            Action(model, ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.ReportConfig).NewItemCommandTitle).Execute(null);
            // Reloaded so the saved report shows up as a row.
            Load(model);
            var row = model.Items.Single();
            Assert.Equal("Entrance counts", row.Title);
            var saved = Globals.CurrentSession.DataReader.GetData<ReportConfig>().Values.Single();
            // The chart type is stored inside the report config and is read back by decoding it as
            // a counter report.
            Assert.Equal(ReportChartTypes.Line, saved.DecodeAsCounterReportConfig().ChartType);
            model.SetSelectedItems(new[] { row });

            // Test: the server makes the stored report; the dialog closes itself and tells the outcome.
            _onDialog = form => WaitFor(() => !form.Visible);
            Action(model, "Test").Execute(null);
            // The execute view is next to last; the outcome message box, cancelled but recorded,
            // comes after it.
            Assert.IsType<ExecuteReportView>(_dialogs[_dialogs.Count - 2]);
            Assert.IsType<Garvanex.Views.GarvanexMessageBoxView>(_dialogs.Last());

            // Preview: the PDF the server returns is shown.
            byte[] pdf = null;
            _onDialog = form =>
            {
                var run = ((ExecuteReportViewDialogViewModel)((IView)Find<ExecuteReportView>(form)).ViewModel).Model;
                // The PDF is produced asynchronously; the dialog's model is polled until it is
                // idle and holds data.
                WaitFor(() => !run.IsBusy && run.PdfData != null);
                pdf = run.PdfData;
                form.Close();
            };
            Action(model, "Preview").Execute(null);
            // Decoded as ASCII only to search the raw bytes for text.
            var text = System.Text.Encoding.ASCII.GetString(pdf);
            // Every PDF file starts with the %PDF header.
            Assert.StartsWith("%PDF", text);
            // The title appears as a PDF literal string, enclosed in parentheses.
            Assert.Contains("(Entrance counts)", text);
        }
        [Fact]
        public void MonitoringTablesShowTheStatusesOfServersTracksReportsDoorsAndOpcClients()
        {
            Start(licensed: true);
            var server = Globals.CurrentSession.Server.Id;
            // Map turns each negative id into the id the server assigned.
            var ids = Save(new Device { Id = -1, Title = "Gate", Host = "localhost" },
                new DeviceChannel { Id = -2, ParentId = -1, Title = "Gate camera", Enabled = true, MainStorageId = 0, SourceGuid = Guid.NewGuid() },
                new OpcClientConfig { Id = -3, Title = "Plant OPC", ServerId = server, Enabled = true, Host = "localhost" },
                new OpcClientConfig { Id = -4, Title = "Remote OPC", ServerId = server, Enabled = true, Host = "opc.example.invalid" },
                new AccessControlConfig { Id = -5, Title = "Doors", ServerId = server, Enabled = true, Host = "localhost" },
                new DoorConfig { Id = -6, Title = "Front door", AccessControlId = -5 },
                new ReportConfig { Id = -7, Title = "Daily counts", ReportType = ReportTypes.Counter }).Map;

            var servers = Model(Open<Garvanex.Shell.Views.TableViews.Monitoring.Servers.ServersResourceTableItem>(ViewType.MonitorServers));
            Assert.True(servers.Items.Single(x => x.Id == server).IsConnected);

            // The channel saved above is the only recording track.
            var track = Model(Open<Garvanex.Shell.Views.TableViews.Monitoring.Tracks.TracksTableItem>(ViewType.MonitorTracks)).Items.Single();
            Assert.Equal(ids[-2], track.ChannelId);
            Assert.Equal(RecordingStreamTypes.Main, track.RecordingStreamType);
            // The track records the main stream without error, so its status is Success.
            Assert.Null(track.RecordingError);
            Assert.Equal(TableItemStatus.Success, track.TableItemStatus);

            var opc = Model(Open<Garvanex.Shell.Views.TableViews.Monitoring.Opc.OpcClientResourceTableItem>(ViewType.MonitorOpc));
            Assert.True(opc.Items.Single(x => x.Id == ids[-3]).IsConnected);
            Assert.False(opc.Items.Single(x => x.Id == ids[-4]).IsConnected);
            Assert.Equal("1", opc.Notification);

            var door = Model(Open<Garvanex.Shell.Views.TableViews.Monitoring.AccessControl.AccessControlResourceTableItem>(ViewType.MonitorAccessControl)).Items.Single(x => x.Id == ids[-6]);
            Assert.Equal(Clt.DomainResources.DoorOpenStates.Normal, door.OpenState);

            var report = Model(Open<Garvanex.Shell.Views.TableViews.Monitoring.Reports.ReportsResourceTableItem>(ViewType.MonitorReports)).Items.Single(x => x.Id == ids[-7]);
            Assert.Equal(ReportStatus.ReportStatuses.Idle, report.ReportStatus);

            // The console's own session is an administration connection, which the table leaves out.
            Assert.Empty(Model(Open<Garvanex.Shell.Views.TableViews.Monitoring.UserSessions.UserSessionsResourceTableItem>(ViewType.MonitorUserSessions)).Items);
        }

        [Fact]
        public void WithTheFreeLicenceTheReportOpcAndDoorTablesStayDisabled()
        {
            Start();
            foreach (var viewType in new[] { ViewType.Reports, ViewType.MonitorReports, ViewType.MonitorOpc, ViewType.MonitorAccessControl })
            {
                // Only constructed, not loaded: IsEnabled is already decided by the licence. The
                // view models have different types, hence reflection.
                var view = (IView)Activator.CreateInstance(viewType.GetEnumAttributes<ViewAttribute>().First().ViewType);
                // The view type is the failure message, naming which table stayed enabled.
                Assert.False((bool)view.ViewModel.GetType().GetProperty("IsEnabled").GetValue(view.ViewModel), viewType.ToString());
            }
        }

        [Fact]
        public void AuditFilterTimePageShowsTheOpenFilterAndATypedDateFiltersTheJournal()
        {
            Start();
            // The servers' journal is used because it already has records without any setup.
            var model = Model(Open<AuditJournalTableItem>(ViewType.AuditJournalServers));
            Assert.NotEmpty(model.Items);

            // The journal's filter is open-ended: both boxes are ticked. Then "Until now" is unticked
            // and a day before the first record is typed as the end.
            bool? fromBeginning = null, tillNow = null;
            _onDialog = form =>
            {
                var page = Find<FilterPeriodPageView>(form);
                // The checkboxes and date box are found by control name, anywhere under the page.
                var isTillNow = (Garvanex.Controls.UserControls.GarvanexCheckBox)page.Controls.Find("_isTillNow", true).Single();
                fromBeginning = ((Garvanex.Controls.UserControls.GarvanexCheckBox)page.Controls.Find("_isFromBeginning", true).Single()).CheckEdit.Checked;
                tillNow = isTillNow.CheckEdit.Checked;
                isTillNow.CheckEdit.Checked = false;
                ((Garvanex.Controls.UserControls.GarvanexDateTime1)page.Controls.Find("_to", true).Single()).DateTimeEdit.DateTime = DateTime.Now.AddDays(-1);
                Find<FilterView>(form).FilterViewModel.OkCommand.Execute(null);
            };
            Action(model, Resources.AuditJournalTableViewModel_Action_DefineFilter).Execute(null);
            // An end of yesterday must leave the journal empty, so no record in it may be older
            // than that.
            WaitFor(() => _dialogs.Count == 1 && !model.IsUpdating && model.Items.Count == 0);
            Assert.Equal(true, fromBeginning);
            Assert.Equal(true, tillNow);
        }

        [Fact]
        public void AConfigurationChangeIsListedInTheUsersJournalAndFoundByItsResource()
        {
            Start();
            // Map[-1] is the id the server gave the new user.
            var ann = Save(new User { Id = -1, Title = "ann" }).Map[-1];
            var model = Model(Open<AuditJournalTableItem>(ViewType.AuditJournalUsers));
            // The creation record names the created user as its first resource.
            Assert.Contains(model.Items, x => x.AuditRecord.Event == EventType.UserCreated && x.AuditRecord.ResourceId1 == ann);

            _onDialog = form =>
            {
                var filter = Find<FilterView>(form).FilterViewModel;
                ((FilterResourcesPageViewModel)filter.PageViewModelInfos[PageViewType.FilterSelectResources].ViewModel).Select(ann);
                filter.OkCommand.Execute(null);
            };
            Action(model, Resources.AuditJournalTableViewModel_Action_DefineFilter).Execute(null);
            // Exactly one record, the creation, concerns that user.
            WaitFor(() => !model.IsUpdating && model.Items.Count == 1 && model.Items.Single().AuditRecord.Event == EventType.UserCreated);
        }

        [Fact]
        public void ArchiveStatisticsDetailAndProtectedIntervalsDialogsCloseAcceptedByOk()
        {
            Start();
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var server = Globals.CurrentSession.Server.Id;
                // Only a device and a storage directory are saved; the server's own handling
                // yields the channel that the table reads.
                Save(new Device { Id = -1, Title = "Gate", ModelId = 2, ParentId = server, Host = "localhost" },
                    new StorageDirectory { Id = -3, Path = directory, StorageId = 0, ServerId = server });
                var model = Model(Open<ArchiveStatsTableItem>(ViewType.MonitorArchiveStats));
                // The table must hold exactly one row, which is made current and selected so both
                // actions apply to it.
                model.Current = model.Items.Single();
                model.SetSelectedItems(new[] { model.Current });
                // Clicks the dialog's button named _ok, so each dialog closes through its accept
                // path.
                _onDialog = form => ((IButtonControl)form.Controls.Find("_ok", true).Single()).PerformClick();
                foreach (var action in new[] { Resources.AuditJournalTableViewModel_Action_View, Resources.ArchiveStatsTableViewModel_Action_ProtecedIntervals })
                {
                    Action(model, action).Execute(null);
                    // The dialog's result must report success; the action text names the failing
                    // action.
                    Assert.True(((DialogViewModel)((IView)_dialogs.Last()).ViewModel).Result.IsSuccess, action);
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void ArchiveStatisticsShowOneRowForEachRecordingCameraOfTheServersMaking()
        {
            Start();
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var server = Globals.CurrentSession.Server.Id;
                // Two devices saved the same way; each is expected to give one row.
                Save(new Device { Id = -1, Title = "Gate", ModelId = 2, ParentId = server, Host = "localhost" },
                    new Device { Id = -2, Title = "Yard", ModelId = 2, ParentId = server, Host = "localhost" },
                    new StorageDirectory { Id = -3, Path = directory, StorageId = 0, ServerId = server });
                var model = Model(Open<ArchiveStatsTableItem>(ViewType.MonitorArchiveStats));
                // Ordered by title so the comparison does not depend on row order.
                Assert.Equal(new[] { "Gate", "Yard" }, model.Items.Select(x => x.ChannelTitle).OrderBy(x => x));
            }
            finally
            {
                // Recursive, since recording may have written into it.
                Directory.Delete(directory, true);
            }
        }
    }
}
