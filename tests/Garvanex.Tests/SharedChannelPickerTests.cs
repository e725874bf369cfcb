/*
 * The shared channel's source picker is driven as an operator would drive it, with a device
 * created first. Each test runs inside a ConsoleTestSession and creates a device through the
 * server with an UpdateRequest. PickSource subscribes to DialogUtils.DialogShowing and waits for
 * the first dialog whose view model is a SelectSingleResourceSelectorViewModel. Once that form is
 * shown, it records the listed titles and then either picks a title and presses OK or closes the
 * form. The returned detail page is then checked for the picked channel's value, text and title. A
 * third test hosts the stored built-in administrator's editor in a form and checks that filling
 * its controls leaves the details page unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.SharedChannel;
using Garvanex.Shell.Views.DetailViews.User;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The new shared channel's source channel picker, and the user dialog opened on a stored user.
    /// </summary>
    [Collection("Central server")]
    public class SharedChannelPickerTests
    {
        /// <summary>A device as the console creates it; the server gives it one channel of the same title.</summary>
        private static void CreateDevice(string title)
        {
            // The request holds a single Create of a Device whose parent is the session's server.
            var request = new UpdateRequest();
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create,
                new Device { Id = -1, Title = title, ModelId = 2, ParentId = Globals.CurrentSession.Server.Id }));
            // If UpdateObjects returns null, this assertion fails the test.
            Assert.NotNull(Utils.UpdateObjects(request));
        }

        /// <summary>
        /// Opens the new shared channel's picker, notes the listed titles and picks the channel
        /// titled <paramref name="pick"/> (OK), as the operator does.
        /// </summary>
        private static SharedChannelDetailViewModel PickSource(string pick, List<string> listed)
        {
            // CreateObject runs before the detail page is read, and the page returned to the
            // caller is the one the picker writes the chosen source into.
            var dialog = new SharedChannelViewModel();
            dialog.CreateObject();
            var page = dialog.SharedChannelDetailViewModel;
            // The handler is declared as null first so that the lambda can refer to itself when it
            // unsubscribes.
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = null;
            handler = (s, e) =>
            {
                var wrapper = (e.Form as ViewDialog)?.Control as ViewWrapper;
                var selector = wrapper?.View.ViewModel as SelectSingleResourceSelectorViewModel;
                // Dialogs that are not the resource selector are left alone, and the handler stays
                // subscribed for them.
                if (selector == null)
                    return;
                // Unsubscribing at once means that only the first selector dialog is driven, and
                // any later one is left to the test.
                DialogUtils.DialogShowing -= handler;
                // The work waits for Shown, so the selector's Items are read once the form is on
                // screen, not while it is still being prepared.
                e.Form.Shown += (f, a) =>
                {
                    // Titles are recorded before picking, so a test can check what was listed even
                    // when no title matches.
                    listed.AddRange(selector.Items.Select(x => x.Title));
                    selector.Current = selector.Items.FirstOrDefault(x => x.Title == pick);
                    // If no item has the title, the form is closed without OK, the source stays
                    // unpicked, and the caller's assertions report it.
                    if (selector.Current != null)
                        selector.OkCommand.Execute(null);
                    else
                        e.Form.Close();
                };
            };
            // The subscription has to be in place before the command opens the picker.
            DialogUtils.DialogShowing += handler;
            try
            {
                // SelectChannelCommand opens the picker, and the handler above answers it.
                page.SelectChannelCommand.Execute(null);
            }
            finally
            {
                // Removal in finally also covers a throwing command or a picker that never
                // appeared. Removing a delegate that was already removed does nothing.
                DialogUtils.DialogShowing -= handler;
            }
            return page;
        }

        [Fact]
        public void PickerListsTheChannelOfANewDeviceBeforeTheChannelsTableWasOpened()
        {
            using (new ConsoleTestSession())
            {
                // No DeviceChannel or channel table data is read before picking, so the new
                // device's channel has to be found by the picker itself.
                CreateDevice("sc-cam");
                var listed = new List<string>();
                var page = PickSource("sc-cam", listed);
                Assert.Contains("sc-cam", listed);
                // The picked channel's id is expected in SourceChannel.Value, and a non-zero value
                // shows that the pick took effect.
                Assert.NotEqual(0, (int)page.SourceChannel.Value);
            }
        }

        [Fact]
        public void PickedSourceChannelShowsItsTitle()
        {
            using (new ConsoleTestSession())
            {
                CreateDevice("sc-cam2");
                // Read as the Channels and Shared channels tables read them.
                Globals.CurrentSession.DataReader.Refresh(new[] { CSObjectTypes.DeviceChannel, CSObjectTypes.SharedChannel, CSObjectTypes.Resource });
                // The data has been read ahead this time, as the tables would read it, so the test
                // covers the cached path rather than a cold one.
                var page = PickSource("sc-cam2", new List<string>());
                Assert.Equal("sc-cam2", page.SourceChannel.Text);
                // The page title follows the picked channel's title.
                Assert.Equal("sc-cam2", page.Title);
            }
        }

        [Fact]
        public void AdministratorWithoutConnectionOverrideOpensUnchanged()
        {
            using (new ConsoleTestSession())
            {
                var user = Globals.CurrentSession.DataReader.GetData<User>()[SystemId.BuiltInAdministratorAccount];
                // This is a precondition: the stored policy holds -1, and the test treats that as
                // having no connection override.
                Assert.Equal(-1, user.GetPolicies().NumberOfMultipleLogins);

                var view = ConsoleTestSession.OpenEditor(user);
                // The details page is reached through the editor's page map, keyed by
                // PageViewType.Details.
                var details = (UserDetailViewModel)((BaseObjectViewModel)view.ViewModel).PageViewModelInfos[PageViewType.Details].ViewModel;
                using (var form = new Form())
                {
                    ((Control)view).Dock = DockStyle.Fill;
                    form.Controls.Add((Control)view);
                    // Showing the form and pumping messages lets the view bind and fill its
                    // controls, which is the point where a change could be raised wrongly.
                    form.Show();
                    Application.DoEvents();
                    // Filling the connection limit box (0 while no override is set) is no edit.
                    Assert.False(details.OverrideDefaultConnectionLimit);
                    Assert.False(details.IsChanged);
                }
            }
        }
    }
}
