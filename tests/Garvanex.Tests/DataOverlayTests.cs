/*
 * Tests a channel's data overlay through the console. Each test creates a device with one channel
 * using AddGateChannel and opens the channel's editor. OpenDataOverlay cancels the overlay dialog
 * before it is shown and hands its view model to a callback, so a test can edit and confirm the
 * overlay without a window. The first test adds a portal, checks the single stored map item, then
 * reopens the overlay and checks that the portal is loaded again. The second test hosts the editor
 * in a real form and checks that no control keeps the keyboard after the mode list closes.
 */
using System;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.D2D.VideoOverlay;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Channel;
using Garvanex.Shell.Views.DetailViews.Channel.Editors;
using Garvanex.Views;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// A channel's data overlay: the portals drawn over its video, opened from the channel's motion
    /// detector page and stored as map items of the channel.
    /// </summary>
    [Collection("Central server")]
    public class DataOverlayTests
    {
        /// <summary>
        /// Opens the data overlay from the channel's editor as the console does; the dialog service
        /// hands its view model to <paramref name="act"/> instead of showing it.
        /// </summary>
        private static void OpenDataOverlay(DeviceChannel channel, Action<DataOverlayDialogViewModel> act)
        {
            var view = ConsoleTestSession.OpenEditor(channel);
            var motion = (MotionDetectorDetailViewModel)((BaseObjectViewModel)view.ViewModel).PageViewModelInfos[PageViewType.MotionDetector].ViewModel;
            var acted = false;
            // Cancelling stops the dialog from being shown modally, so act runs on its view model
            // while the command is still executing; acted records that the dialog was reached.
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = (s, e) =>
            {
                e.Cancel = true;
                act((DataOverlayDialogViewModel)((IDialogView)((ViewDialog)e.Form).Control).DialogViewModel);
                acted = true;
            };
            DialogUtils.DialogShowing += handler;
            // Removing the handler in finally keeps it from catching dialogs in later tests, even
            // when an assertion inside act throws.
            try
            {
                motion.ShowDataOverlayCommand.Execute(null);
            }
            finally
            {
                DialogUtils.DialogShowing -= handler;
            }
            // Without this check, a command that never opened the dialog would pass, because none
            // of the assertions in act would run.
            Assert.True(acted);
        }

        [Fact]
        public void PortalIsStoredForTheChannelAndLoadedOnReopening()
        {
            using (new ConsoleTestSession())
            {
                var channelId = AddGateChannel();
                var server = Globals.CurrentSession.Server.Id;
                var channel = Globals.CurrentSession.DataReader.GetData<DeviceChannel>()[channelId];

                OpenDataOverlay(channel, dialog =>
                {
                    // A new channel's overlay offers portals as its only item type and starts with
                    // no items.
                    Assert.Equal(new[] { VideoOverlayItemType.Portal }, dialog.ViewModel.VideoOverlayItemTypes);
                    Assert.Empty(dialog.ViewModel.VideoOverlayData.Items);
                    var data = dialog.ViewModel.VideoOverlayData;
                    // The portal links to the local server. Its relative location and size are
                    // read back after reopening, to show that they survive storage.
                    var portal = new GarvanexPortal { SceneData = data, LinkedResourceId = server, RelativeSize = new SharpDX.Size2F(0.2f, 0.25f) };
                    portal.RelativeLocation = new SharpDX.Vector2(0.5f, 0.25f);
                    data.Items.Add(portal);
                    dialog.ViewModel.SetIsChanged(true);
                    dialog.OkCommand.Execute(null);
                    Assert.True(dialog.Result.IsSuccess);
                });

                // Every map item on the server is read; Single asserts that exactly one was
                // stored, owned by the channel, typed as a portal and linked to the server.
                var stored = Globals.CurrentSession.DataManager.GetObjects(new ObjectRequestEx { ObjectTypes = { CSObjectTypes.MapItem } })
                    .GetCsObjects<MapItem>().Single();
                Assert.Equal(channelId, stored.ResourceId);
                Assert.Equal((int)VideoOverlayItemType.Portal, stored.Type);
                Assert.Equal(server, stored.LinkedResourceId);

                // Reopening loads the overlay from the stored map item; the precision 3 compares
                // the floats to three decimal places.
                OpenDataOverlay(channel, dialog =>
                {
                    var portal = (GarvanexPortal)dialog.ViewModel.VideoOverlayData.Items.Single();
                    Assert.Equal(server, portal.LinkedResourceId);
                    Assert.Equal(0.5f, portal.RelativeLocation.X, 3);
                    Assert.Equal(0.25f, portal.RelativeSize.Height, 3);
                });
            }
        }

        [Fact]
        public void MotionModePickedFromItsListLeavesTheKeyboardToTheSensitivityTypedNext()
        {
            using (new ConsoleTestSession())
            {
                var channelId = AddGateChannel();
                var view = ConsoleTestSession.OpenEditor(Globals.CurrentSession.DataReader.GetData<DeviceChannel>()[channelId]);
                var editor = (BaseObjectViewModel)view.ViewModel;
                // The view is put in a shown Form so that its controls are created and can be
                // found by name.
                using (var form = new System.Windows.Forms.Form())
                {
                    form.Controls.Add((System.Windows.Forms.Control)view);
                    form.Show();
                    editor.ActiveViewType = PageViewType.MotionDetector;
                    // DoEvents lets the switch to the motion detector page finish before its
                    // controls are searched.
                    System.Windows.Forms.Application.DoEvents();
                    // The mode combo is found by a name built from "_" and the mode caption
                    // resource; Single fails if it is missing or found twice.
                    var mode = ((Garvanex.Controls.UserControls.GarvanexImageComboBox)form.Controls.Find("_" + Garvanex.Shell.Properties.Resources.MotionDetectorDetailView_Mode_Caption, true).Single()).ImageComboBoxEdit;
                    mode.ShowPopup();
                    mode.ClosePopup();

                    // Mono hands every key to the toolstrip that holds the keyboard; the closed list must
                    // not, or the sensitivity typed next is lost while the page saves 0.
                    var capture = typeof(System.Windows.Forms.Application).GetProperty("KeyboardCapture", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                    // KeyboardCapture is a non-public static property, so it is read by
                    // reflection; null means no control holds the keyboard.
                    Assert.Null(capture.GetValue(null));
                }
            }
        }

        /// <summary>A device "Gate" with one channel on the local server; the channel's id.</summary>
        private static int AddGateChannel()
        {
            var server = Globals.CurrentSession.Server.Id;
            var request = new UpdateRequest();
            // Negative ids are temporary: the channel's ParentId -1 points to the device in the
            // same request, and Map turns -2 into the id the server gave the channel.
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create,
                new Device { Id = -1, Title = "Gate", Host = "127.0.0.1", Port = 80, ParentId = server, ServerId = server }));
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create,
                new DeviceChannel { Id = -2, Title = "Gate camera", ParentId = -1, ServerId = server }));
            var channelId = Globals.CurrentSession.DataManager.UpdateObjects(request).Map[-2];
            Globals.CurrentSession.DataReader.GetData<Device>();
            return channelId;
        }
    }
}
