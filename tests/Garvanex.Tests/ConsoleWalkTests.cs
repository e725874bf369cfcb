/*
 * Drives the console's edit dialogs end to end, each test on a store of its own that a
 * ConsoleTestSession makes inside the test method. A test opens the view the console would open
 * for an object, changes a page's view model and applies the change. It then reads the object
 * back, or reopens a dialog on it, to check that the value reached the server and shows again.
 * Edit shows every page once so each page's view model exists before a test reaches into
 * PageViewModelInfos. Stored refreshes the reader first, so a reopened dialog sees what the server
 * saved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Channel;
using Garvanex.Shell.Views.DetailViews.Server;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// A walk through the Configuration jobs as the console runs them: a server's connection page,
    /// a channel's recording configuration, and the picker of a digital certificate.
    /// </summary>
    [Collection("Central server")]
    public class ConsoleWalkTests : IDisposable
    {
        /// <summary>
        /// Null until Start assigns it, so Dispose uses ?. for a test that threw before or inside
        /// the session's constructor.
        /// </summary>
        private ConsoleTestSession _session;

        /// <summary>The console's session, made in the test method (see <see cref="ConsoleTestSession"/>).</summary>
        private void Start()
        {
            _session = new ConsoleTestSession();
            Globals.CurrentSession.DataReader.GetData<Resource>();
        }

        public void Dispose()
        {
            // Resets the console globals, closes the connection and deletes this test's store
            // file; the next test's session makes a new one.
            _session?.Dispose();
        }

        /// <summary>Opens the dialog the console opens for a stored object, with each page shown once.</summary>
        private static BaseObjectViewModel Edit(ICSObject csObject)
        {
            // Keys are visited in reverse, so the last assignment is the first page: for pages A,
            // B, C the order is C, B, A and the dialog ends on A, as when it opens.
            var dialog = (BaseObjectViewModel)ConsoleTestSession.OpenEditor(csObject).ViewModel;
            foreach (var page in dialog.PageViewModelInfos.Keys.Reverse().ToList())
                dialog.ActiveViewType = page;
            return dialog;
        }

        private static T Stored<T>(int id) where T : class, ICSObject
        {
            // Refreshed before the lookup so the map holds what the server has after an apply, not
            // what the reader read earlier.
            Globals.CurrentSession.DataReader.Refresh<T>();
            return Globals.CurrentSession.DataReader.GetData<T>()[id];
        }

        /// <summary>
        /// Values set on the connection page must come back from the store in a second dialog, not
        /// from the first dialog's view model.
        /// </summary>
        [Fact]
        public void ServerConnectionPageKeepsItsPortsAfterOkAndReopen()
        {
            Start();
            var server = Stored<CentralServer.Server>(Globals.CurrentSession.Server.Id);
            var dialog = Edit(server);
            var page = (ServerConnectionViewModel)dialog.PageViewModelInfos[PageViewType.ServerConnection].ViewModel;
            page.ServerHttpPort = 8081;
            page.SnmpCommunity = "walk";
            Assert.True(dialog.ApplyChanges(false));

            // A new dialog over a freshly refreshed server object, so the ports are read from what
            // ApplyChanges saved.
            var reopened = (ServerConnectionViewModel)Edit(Stored<CentralServer.Server>(server.Id)).PageViewModelInfos[PageViewType.ServerConnection].ViewModel;
            Assert.Equal(8081, reopened.ServerHttpPort);
            Assert.Equal("walk", reopened.SnmpCommunity);
        }

        /// <summary>
        /// The channel's main-stream recording config is set through the details page and must
        /// still show, by id and by name, after reopening.
        /// </summary>
        [Fact]
        public void ChannelShowsItsRecordingConfigAfterReopen()
        {
            Start();
            var request = new UpdateRequest();
            // Id -1 is a placeholder; the server gives the device its real id.
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create,
                new Device { Id = -1, Title = "walk-cam", ModelId = 2, ParentId = Globals.CurrentSession.Server.Id }));
            Assert.NotNull(Utils.UpdateObjects(request));
            // Both maps are refreshed because the test looks for a channel titled like the new
            // device; Single fails if there is none or more than one.
            Globals.CurrentSession.DataReader.Refresh<Device>();
            Globals.CurrentSession.DataReader.Refresh<DeviceChannel>();
            var channel = Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values.Single(x => x.Title == "walk-cam");
            // The new store must hold exactly one config with this title, or Single throws.
            var config = Globals.CurrentSession.DataReader.GetData<RecordingConfig>().Values.Single(x => x.Title == "Continuous recording");

            var dialog = Edit(channel);
            ((ChannelDetailViewModel)dialog.PageViewModelInfos[PageViewType.Details].ViewModel).MainstreamRecordingConfigId.Value = config.Id;
            Assert.True(dialog.ApplyChanges(false));

            var details = (ChannelDetailViewModel)Edit(Stored<DeviceChannel>(channel.Id)).PageViewModelInfos[PageViewType.Details].ViewModel;
            Assert.Equal(config.Id, details.MainstreamRecordingConfigId.Value);
            // The name is looked up from the id, so this also checks that the page resolves the
            // saved id.
            Assert.Equal("Continuous recording", details.MainstreamRecordingConfigName);
        }

        [Fact]
        public void RecordingScheduleShowsItsWeekItemsAfterReopen()
        {
            Start();
            var request = new UpdateRequest();
            // The item's ResourceId of -1 points at the schedule created with placeholder Id -1 in
            // the same request.
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new RecordingSchedule { Id = -1, Title = "walk-sched" }));
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new RecordingScheduleItem { Id = -2, ResourceId = -1, Time = 3600, RecordingProfileResourceId = 22 }));
            Assert.NotNull(Utils.UpdateObjects(request));
            var schedule = Globals.CurrentSession.DataReader.GetData<RecordingSchedule>().Values.Single(x => x.Title == "walk-sched");

            var details = (Garvanex.Shell.Views.DetailViews.RecordingSchedule.RecordingScheduleDetailViewModel)Edit(schedule).PageViewModelInfos[PageViewType.Details].ViewModel;
            // The item's RecordingProfileResourceId shows as ProfileId; Single also requires the
            // page to list exactly one item.
            Assert.Equal(22, details.Items.Single().ProfileId);
        }

        [Fact]
        public void CertificatePickerTakesTheFocusedRowSoOkCanBePressed()
        {
            Start();
            // The certificate exists only in the selector's source delegate; nothing is stored.
            var certificate = new HttpsCertificate { Id = 900, Title = "walk-cert" };
            var selector = new EditableResourceSelectorViewModel(true, () => new IResource[] { certificate }, new[] { CSObjectTypes.HttpsCertificate });
            using (var form = new Form())
            {
                var view = new ResourceView { ViewModel = selector, Dock = DockStyle.Fill };
                form.Controls.Add(view);
                // Showing the form and handling its messages once lets the view bind to the
                // selector; the focused first row must become Current without a click.
                form.Show();
                Application.DoEvents();
                // Same, not Equal: the selector must hold the very object the delegate returned.
                Assert.Same(certificate, selector.Current);
                Assert.True(selector.OkCommand.CanExecute(null));
            }
        }

        [Fact]
        public void ServerTitleChangedAloneIsSavedByOk()
        {
            Start();
            var server = Stored<CentralServer.Server>(Globals.CurrentSession.Server.Id);
            // Only the title changes, and the OK command is used instead of ApplyChanges, so the
            // button's own save path is the one tested.
            var dialog = Edit(server);
            ((ServerViewModel)dialog).ServerDetailViewModel.Title = "walk-vm";
            dialog.OkCommand.Execute(null);

            Assert.Equal("walk-vm", Stored<CentralServer.Server>(server.Id).Title);
        }
    }
}
