/*
 * Stored objects are opened in the console's editors, and the state of their pages is checked,
 * alongside a few dialogs driven by commands. Show hosts the editor in a form and activates each
 * page from last to first, pumping messages so that each page's view is built. Create sends a
 * single Create request, refreshes that type's cache and returns the cached copy found by title.
 * The tests cover the built-in administrator's greyed page, saving a shared channel's type, the
 * commands of a schedule's week item, the setup wizard's user editor, per-user administration
 * profiles, and Assign group. Dialogs raised by commands are answered through
 * DialogUtils.DialogShowing handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Local;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.RecordingSchedule;
using Garvanex.Shell.Views.DetailViews.SharedChannel;
using Garvanex.Shell.Views.DetailViews.User;
using Garvanex.Infrastructure.Bindings;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// Pages of the user, shared channel and recording schedule dialogs, opened on stored objects
    /// and shown as the console shows them.
    /// </summary>
    [Collection("Central server")]
    public class UserPagesTests
    {
        /// <summary>The dialog the console opens for a stored object, shown in a form with each page shown once.</summary>
        private static Form Show(ICSObject csObject, out object dialog)
        {
            // The view comes from the same editor-opening call the other tests use, and its view
            // model is handed back to the caller.
            var view = ConsoleTestSession.OpenEditor(csObject);
            dialog = view.ViewModel;
            var form = new Form();
            ((Control)view).Dock = DockStyle.Fill;
            form.Controls.Add((Control)view);
            form.Show();
            // An editor whose view model is not a BaseObjectViewModel is shown without switching
            // pages.
            var pages = dialog as BaseObjectViewModel;
            if (pages != null)
                foreach (var page in pages.PageViewModelInfos.Keys.Reverse().ToList())
                {
                    // The keys are walked in reverse, so the first key's page is the one left
                    // active: with keys A, B, C the order is C, B, A. Each DoEvents lets the newly
                    // active page load.
                    pages.ActiveViewType = page;
                    Application.DoEvents();
                }
            Application.DoEvents();
            // The caller owns the form and disposes it through using.
            return form;
        }

        private static IEnumerable<Control> All(Control control)
        {
            // This yields every descendant in pre-order, without the control itself.
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        private static T Create<T>(T csObject) where T : Resource
        {
            var request = new UpdateRequest();
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, csObject));
            // If UpdateObjects returns null, this assertion fails the test.
            Assert.NotNull(Utils.UpdateObjects(request));
            // Only T's cache is refreshed, so data of other types stays as it was.
            Globals.CurrentSession.DataReader.Refresh<T>();
            // The cached copy is returned, not the argument, so callers go on with the id the
            // server stored. Single fails if the title is missing or not unique.
            return Globals.CurrentSession.DataReader.GetData<T>().Values.Single(x => x.Title == csObject.Title);
        }

        [Fact]
        public void AdministratorPageIsGreyedButItsPageStillScrolls()
        {
            using (new ConsoleTestSession())
            {
                var admin = Globals.CurrentSession.DataReader.GetData<User>()[SystemId.BuiltInAdministratorAccount];
                object dialog;
                using (var form = Show(admin, out dialog))
                {
                    // Exactly one UserDetailView is expected among the form's controls.
                    var page = All(form).OfType<UserDetailView>().Single();
                    // The built-in administrator is a system object: its fields are not editable.
                    Assert.False(All(page).OfType<Garvanex.Controls.UserControls.GarvanexTextBox>().First().Enabled);
                    // The page itself stays enabled while its fields are disabled.
                    Assert.True(page.Enabled);
                    // The single scrollable container stays enabled, so the page can still scroll.
                    Assert.True(All(page).OfType<Garvanex.Controls.Controls.GarvanexScrollableControl>().Single().Enabled);
                }
            }
        }

        [Fact]
        public void SharedChannelServiceChangeMarksTheDialogChangedAndIsSaved()
        {
            using (new ConsoleTestSession())
            {
                // The device brings a channel of the same title. Create refreshed only devices, so
                // channels are refreshed next.
                Create(new Device { Id = -1, Title = "perm-cam", ModelId = 2, ParentId = Globals.CurrentSession.Server.Id });
                Globals.CurrentSession.DataReader.Refresh<DeviceChannel>();
                var source = Globals.CurrentSession.DataReader.GetData<DeviceChannel>().Values.Single(x => x.Title == "perm-cam");
                // The shared channel's source is the new device's channel, found by title.
                var shared = new CentralServer.SharedChannel { Id = -2, Title = "perm-share", SourceId = source.Id };
                // The RTMP configuration is set before the object is created.
                shared.SetGenericRtmpConfig(new GenericRtmpConfig { Url = "rtmp://127.0.0.1/live/perm" });
                // shared is replaced by the cached copy, so shared.Id at the end is the id the
                // server stored.
                shared = Create(shared);

                object dialog;
                using (Show(shared, out dialog))
                {
                    var shell = (SharedChannelDialogViewModel)dialog;
                    var page = shell.SharedChannelViewModel.SharedChannelDetailViewModel;
                    // A freshly shown dialog must not count as changed.
                    Assert.False(shell.IsChanged);
                    page.SharedChannelType = SharedChannelTypes.Wowza;
                    // The type change has to mark the page, its nav bar item and the whole dialog
                    // as changed.
                    Assert.True(page.IsChanged);
                    Assert.True(page.NavBarItem.IsChanged);
                    Assert.True(shell.IsChanged);
                    // OK saves the change, and the refreshed cache is then read for the new type.
                    shell.OkCommand.Execute(null);
                }
                Globals.CurrentSession.DataReader.Refresh<CentralServer.SharedChannel>();
                Assert.Equal(SharedChannelTypes.Wowza, Globals.CurrentSession.DataReader.GetData<CentralServer.SharedChannel>()[shared.Id].Type);
            }
        }

        [Fact]
        public void ScheduleWeekItemShownFocusedCanBeEditedAndRemovedWithoutAClick()
        {
            using (new ConsoleTestSession())
            {
                var request = new UpdateRequest();
                // The schedule and its item travel in one request. The item's ResourceId -1
                // matches the schedule's Id -1.
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new CentralServer.RecordingSchedule { Id = -1, Title = "perm-sched" }));
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new RecordingScheduleItem { Id = -2, ResourceId = -1, Time = 3600, RecordingProfileResourceId = 22 }));
                // If UpdateObjects returns null, this assertion fails the test.
                Assert.NotNull(Utils.UpdateObjects(request));
                // Single fails if no cached schedule has this title, or more than one does.
                var schedule = Globals.CurrentSession.DataReader.GetData<CentralServer.RecordingSchedule>().Values.Single(x => x.Title == "perm-sched");

                object dialog;
                using (Show(schedule, out dialog))
                {
                    var details = (RecordingScheduleDetailViewModel)((BaseObjectViewModel)dialog).PageViewModelInfos[PageViewType.Details].ViewModel;
                    // The week item saved with the schedule is expected to be its only item.
                    Assert.Single(details.Items);
                    // Both commands are expected to be available straight after Show, with no row
                    // clicked.
                    Assert.True(details.EditItemCommand.CanExecute(null));
                    Assert.True(details.RemoveItemCommand.CanExecute(null));
                }
            }
        }

        [Fact]
        public void SetupWizardUserWithAMismatchedConfirmationIsRefusedWithTheRuleMessage()
        {
            using (new ConsoleTestSession())
            {
                var editor = new Garvanex.Shell.Views.Wizards.InitialSetup.Users.UserEditorViewModel();
                // A new user with an empty title is edited, marked IsNew.
                editor.TableItem = new Garvanex.Shell.Views.Wizards.InitialSetup.Users.UserTableItem(new User { Title = string.Empty, Enabled = true }) { IsNew = true };
                editor.Login = "jsmith";
                editor.FullName = "John Smith";
                editor.Password = "secret1";
                // The confirmation deliberately differs from the password.
                editor.Password2 = "secret2";
                var messages = new List<string>();
                EventHandler<DialogUtils.DialogShowingEventArgs> answer = (s, e) =>
                {
                    // The message box's Info text is recorded, and setting Cancel keeps the box
                    // from being shown.
                    messages.Add(((Garvanex.Views.GarvanexMessageBoxViewModel)((IView)((ViewDialog)e.Form).Control).ViewModel).Info);
                    e.Cancel = true;
                };
                // The handler has to be subscribed before Apply, which is what raises the message.
                DialogUtils.DialogShowing += answer;
                // The editor view is hosted in a shown form, bound to the same view model.
                using (var form = new Form { Controls = { new Garvanex.Shell.Views.Wizards.InitialSetup.Users.UserEditorView { ViewModel = editor } } })
                {
                    form.Show();
                    editor.ApplyCommand.Execute(null);
                }
                // Unsubscribing here keeps the handler out of later tests.
                DialogUtils.DialogShowing -= answer;
                // Exactly one message is expected, and it must be the confirmation rule's resource
                // text.
                Assert.Equal(new[] { Garvanex.Shell.Properties.Resources.UserEditorViewModel_Password2Field_Error }, messages);
            }
        }

        [Fact]
        public void SetupWizardUserKeepsItsPasswordWhenSetPasswordIsAppliedEmpty()
        {
            using (new ConsoleTestSession())
            {
                // The editor is taken from the first page of a user wizard built on an empty
                // CsObjectDataSet.
                var editor = ((Garvanex.Shell.Views.Wizards.InitialSetup.Users.UserDetailPageViewModel)new Garvanex.Shell.Views.Wizards.InitialSetup.Users.UserWizardViewModel(new CsObjectDataSet()).Pages[0]).EditorViewModel;
                editor.Login = "jsmith";
                editor.FullName = "John Smith";
                editor.Password = "secret1";
                editor.Password2 = "secret1";
                editor.ApplyCommand.Execute(null);
                var user = editor.TableItem.User;
                // The first Apply, with matching fields, sets the password on the table item's
                // user.
                Assert.Equal("secret1", user.Password);

                // This second Apply has IsSetPassword on and an empty confirmation.
                editor.IsSetPassword = true;
                editor.Password2 = string.Empty;
                editor.ApplyCommand.Execute(null);

                // The password from the first Apply has to survive the second one.
                Assert.Equal("secret1", user.Password);
            }
        }

        [Fact]
        public void UserOpensWithItsOwnAdministrationProfileOnceTwoUsersHaveOne()
        {
            using (new ConsoleTestSession())
            {
                // The first permission in the enumeration is the one granted to ann.
                var permission = Shell.Views.DetailViews.Shared.AdministrationProfile.AdministrationProfilePageViewModel.EnumerateAllPermissions().First();
                var request = new UpdateRequest();
                // ann's profile has ResourceId -1, which matches ann's Id -1 in the same request.
                var annProfile = new UserProfile { Id = -3, ResourceId = -1 };
                Shell.Views.DetailViews.Shared.AdministrationProfile.AdministrationProfileHelpers.SetPermission(annProfile, permission);
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new User { Id = -1, Title = "ann" }));
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new User { Id = -2, Title = "bob" }));
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, annProfile));
                // bob's profile has ResourceId -2, which matches bob's Id -2, and it has no
                // permission set, so both users have a profile.
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new UserProfile { Id = -4, ResourceId = -2 }));
                Assert.NotNull(Utils.UpdateObjects(request));
                // Users are refreshed so that both new users can be found by title.
                Globals.CurrentSession.DataReader.Refresh<User>();

                foreach (var title in new[] { "ann", "bob" })
                {
                    object dialog;
                    using (Show(Globals.CurrentSession.DataReader.GetData<User>().Values.Single(x => x.Title == title), out dialog))
                    {
                        // Exactly one administration profile page is expected among the editor's
                        // pages.
                        var page = ((BaseObjectViewModel)dialog).PageViewModelInfos.Values.Select(x => x.ViewModel).OfType<Shell.Views.DetailViews.Shared.AdministrationProfile.AdministrationProfilePageViewModel>().Single();
                        // The permission must show as set for ann only. If the pages were mixed
                        // up, bob would show ann's profile.
                        Assert.Equal(title == "ann", page.Permissions.Single(x => Equals(x.Permission, permission)).IsSet);
                    }
                }
            }
        }

        [Fact]
        public void AssignGroupPutsTheSelectedUsersInTheGroupClickedInTheSelector()
        {
            using (new ConsoleTestSession())
            {
                // Both users use Id -1, but they go in separate requests, and Create returns the
                // cached copies with the ids the server stored.
                var users = new[] { Create(new User { Id = -1, Title = "ann" }), Create(new User { Id = -1, Title = "bob" }) };
                var table = new Shell.Views.TableViews.Configuration.Users.UsersTableViewModel();
                table.Context = new Shell.Views.TableViews.TableViewContext(new List<string>());
                // Refresh is asynchronous here, so messages are pumped until IsUpdating clears or
                // the limit of 10 is reached.
                table.Refresh();
                UiThreadContext.Pump(() => !table.IsUpdating, 10);
                // Only the two new users' rows are selected.
                table.SetSelectedItems(table.Items.Where(x => users.Any(u => u.Id == x.Resource.Id)).ToList());
                // The handler acts once the selector is on screen, through BeginInvoke, and it is
                // not removed from inside itself.
                EventHandler<DialogUtils.DialogShowingEventArgs> pick = (s, e) => e.Form.Shown += (s2, e2) => e.Form.BeginInvoke(new System.Action(() =>
                {
                    // The user clicks the group's row, then OK.
                    var grid = All(e.Form).OfType<DataGridView>().Single();
                    // This is the display rectangle of column 2, row 0. The simulated click lands
                    // 5 pixels inside its top-left corner.
                    var cell = grid.GetCellDisplayRectangle(2, 0, false);
                    // OnMouseDown and OnMouseUp are protected, so they are invoked by reflection
                    // to stand in for a real click.
                    foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
                        typeof(DataGridView).GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0) });
                    ((IDialogView)((ViewDialog)e.Form).Control).AcceptButton.PerformClick();
                    // A selector whose OK stayed disabled is closed here.
                    e.Form.Close();
                }));
                // The handler is removed only after the action returns, so any selector shown
                // meanwhile is answered.
                DialogUtils.DialogShowing += pick;
                // The Assign group action is found by its resource text.
                table.Actions.First(x => x.Text == Shell.Properties.Resources.ResourceTableViewModel_Actions_AssignGroup).Execute(null);
                DialogUtils.DialogShowing -= pick;
                var request = new ObjectRequestEx { ObjectTypes = { CSObjectTypes.Relation } };
                // Membership is read as Relation objects whose parent is the built-in
                // administrators group.
                var members = Globals.CurrentSession.DataManager.GetObjects(request).GetCsObjects<Relation>().Where(r => r.ParentId == SystemId.BuiltInAdministratorsGroup).Select(r => r.ChildId);
                // The group is expected to hold exactly the built-in administrator and the two new
                // users, with order ignored. This shows the clicked row 0 was that group.
                Assert.Equal(new[] { SystemId.BuiltInAdministratorAccount }.Concat(users.Select(u => u.Id)).OrderBy(x => x), members.OrderBy(x => x));
            }
        }
    }
}
