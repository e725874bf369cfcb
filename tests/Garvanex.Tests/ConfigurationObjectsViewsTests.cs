/*
 * Opens the console's configuration editors for recording schedules and configs, users, maps,
 * layouts, walls, clusters, data sources and external services, fills their pages, applies them to
 * the server and reads the stored objects back to check what was saved. Every test calls Start
 * first, which creates the session that the helpers reach through Globals.CurrentSession, and
 * License may follow it to restart that session under another licence. The nested Dialogs class
 * hooks DialogUtils.DialogShowing for the length of a using block. Commands that raise message
 * boxes or editor dialogs can then run without an operator, while the texts and listed objects are
 * kept for the assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Shell.Views.DetailViews.RecordingConfig;
using Garvanex.Shell.Views.DetailViews.RecordingSchedule;
using Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;
using Garvanex.Shell.Views.DetailViews.User;
using Garvanex.Shell.Views.DetailViews.DataSource;
using Garvanex.Shell.Views.DetailViews.DataSourceProfile;
using MapDetailViewModel = Garvanex.Shell.Views.DetailViews.Map.MapDetailViewModel;
using MapMarkingDetailViewModel = Garvanex.Shell.Views.DetailViews.Map.MapMarkingDetailViewModel;
using Garvanex.Views;
using Xunit;
using Action = System.Action;

namespace Garvanex.Tests
{
    /// <summary>
    /// The configuration views of recording, users, maps, layouts and data sources, opened as
    /// the console opens them (each type's default view) and applied against the server.
    /// </summary>
    [Collection("Central server")]
    public class ConfigurationObjectsViewsTests : IDisposable
    {
        /// <summary>
        /// Null until Start runs; each test creates its own session and Dispose releases it.
        /// </summary>
        private ConsoleTestSession _session;

        private void Start()
        {
            // Every test calls this before it touches Globals.CurrentSession, which Open, Stored
            // and CreateTitled all read.
            _session = new ConsoleTestSession();
        }

        public void Dispose()
        {
            // The null-conditional lets a test that failed before Start still be disposed without
            // a second exception.
            _session?.Dispose();
        }

        /// <summary>
        /// The licence is read at login: the test's licence, then the session started anew.
        /// </summary>
        private void License(LicenseFeatures features)
        {
            // The licence must be set before the restart below, because a session started first
            // would still hold the licence it read earlier.
            LocalServer.SetLicense(LicenseTypes.Enterprise, features);
            Globals.StartSession(_session.Connection);
        }

        /// <summary>
        /// Opens the type's default view with a new object, as Utils.CreateCSObject does.
        /// </summary>
        private static BaseObjectViewModel Open(CSObjectTypes type)
        {
            // OpenNewEditor returns the view, and the dialog is its view model, which this code
            // expects to be a BaseObjectViewModel.
            var dialog = (BaseObjectViewModel)ConsoleTestSession.OpenNewEditor(type).ViewModel;
            // The operator steps through the pages, as a click on each in the dialog's bar.
            foreach (var page in dialog.PageViewModelInfos.Keys.Reverse().ToList())
            {
                // Keys are walked in reverse, so the first page is activated last and the dialog
                // ends on it, with every page made active once before a test reads its view model.
                dialog.ActiveViewType = page;
            }
            return dialog;
        }

        private static T Page<T>(BaseObjectViewModel dialog, PageViewType page)
        {
            // Throws KeyNotFoundException when the dialog has no such page and
            // InvalidCastException when the page's view model is not a T.
            return (T)dialog.PageViewModelInfos[page].ViewModel;
        }

        private static Dictionary<int, T> Stored<T>() where T : ICSObject
        {
            // Refreshed first, so the objects a test has just applied are looked up after the
            // reader reloads them.
            Globals.CurrentSession.DataReader.Refresh<T>();
            // A new dictionary, keyed as the reader keys its data, so a later refresh does not
            // change what a test already holds.
            return Globals.CurrentSession.DataReader.GetData<T>().ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Answers the dialogs the code opens: message boxes get Yes (their texts are kept),
        /// other dialogs are filled by the given function once shown and closed by the action
        /// it returns (their OK).
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// Receives the inner view model of each non-message dialog and returns the action that
            /// closes it. When it is null, or returns null, the dialog is closed with OK through
            /// its DialogViewModel.
            /// </summary>
            private readonly Func<object, Action> _fill;
            /// <summary>
            /// Header and info of each message box, in the order the boxes appeared.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// One "ObjectType Id" entry for each object listed in a message box's details tree,
            /// for example "MapItem 7".
            /// </summary>
            public readonly List<string> Details = new List<string>();

            public Dialogs(Func<object, Action> fill = null)
            {
                _fill = fill;
                // DialogShowing is static, so the subscription lasts only until Dispose, and the
                // using block around a command bounds which dialogs are answered.
                DialogUtils.DialogShowing += Showing;
            }

            private void Showing(object sender, DialogUtils.DialogShowingEventArgs e)
            {
                // Every dialog the code shows is expected to be a ViewDialog; any other form makes
                // the cast throw inside the handler.
                var dialog = (ViewDialog)e.Form;
                // A plain as-cast, so editor and selector dialogs fall through to the fill path
                // below.
                var box = ((IView)dialog.Control).ViewModel as GarvanexMessageBoxViewModel;
                if (box != null)
                {
                    Messages.Add(box.Header + " " + box.Info);
                    // Details are read only from a three-part message box whose details area is a
                    // border panel holding a tree list; SingleOrDefault throws if the panel holds
                    // two trees.
                    var tree = ((dialog.Control as GarvanexMessageBoxView3)?.DetailsControl as GarvanexBorder)?.Panel.Controls.OfType<CsObjectTreeListView>().SingleOrDefault();
                    if (tree != null)
                        Details.AddRange(((CsObjectsGridViewModel)tree.ViewModel).Items.Select(x => x.CsObject.ObjectType + " " + x.CsObject.Id));
                    // The Yes is left on the view model as the box's answer, and cancelling the
                    // showing means no operator has to close the box.
                    box.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    e.Cancel = true;
                    return;
                }
                // Wrapped views are unwrapped, so the fill function gets the editor's own view
                // model rather than the wrapper's.
                var inner = (dialog.Control as ViewWrapper)?.View ?? (IView)dialog.Control;
                // The fill runs on Shown, once the modal dialog is on screen, and the action it
                // returns runs right after. With no action the dialog view model is closed with
                // true.
                dialog.Shown += (s, a) => (_fill?.Invoke(inner.ViewModel) ?? (() => ((DialogViewModel)((IDialogView)dialog).DialogViewModel).Close(true)))();
            }

            public void Dispose()
            {
                DialogUtils.DialogShowing -= Showing;
            }
        }

        [Fact]
        public void RecordingScheduleWithWeekItemAndConfigUsingItAreCreated()
        {
            Start();
            // Relies on a profile titled "Continuous recording" that the server already holds;
            // First throws if there is none.
            var profile = Globals.CurrentSession.DataReader.GetData<RecordingProfile>().Values.First(x => x.Title == "Continuous recording");

            var scheduleDialog = Open(CSObjectTypes.RecordingSchedule);
            var schedule = Page<RecordingScheduleDetailViewModel>(scheduleDialog, PageViewType.Details);
            // The title is how the stored schedule is found after the apply.
            schedule.Title = "Weekdays";
            using (new Dialogs(vm =>
            {
                // AddItemCommand opens the item editor; the fill sets its time and profile and
                // then presses the item's own OK.
                var item = (RecordingScheduleItemViewModel)vm;
                item.Time = new DateTime(2000, 1, 1, 8, 30, 0);
                // The profile is passed as the cached Resource with the same id, which is the form
                // the item's selector takes.
                item.RecordingProfile = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(profile.Id);
                return () => item.OkCommand.Execute(null);
            }))
            {
                // Runs inside the using block, so the handler is attached while the item dialog is
                // shown.
                schedule.AddItemCommand.Execute(null);
            }
            Assert.Single(schedule.Items);
            // The schedule and its single item are saved together by the schedule dialog's apply.
            Assert.True(scheduleDialog.ApplyChanges(false));

            var storedSchedule = Stored<RecordingSchedule>().Values.Single(x => x.Title == "Weekdays");
            // The item is tied to its schedule through ResourceId.
            var storedItem = Stored<RecordingScheduleItem>().Values.Single(x => x.ResourceId == storedSchedule.Id);
            Assert.Equal(profile.Id, storedItem.RecordingProfileResourceId);

            // The profile-or-schedule selector reads the resources before one is picked.
            Stored<Resource>();
            var configDialog = Open(CSObjectTypes.RecordingConfig);
            var config = Page<RecordingConfigurationDetailViewModel>(configDialog, PageViewType.Details);
            config.Title = "Office hours";
            // The schedule's id goes into the profile-or-schedule selector. The asserts below show
            // it is stored as ScheduleId, with RecordingProfileId left at 0.
            config.ProfileOrScheduleId.Value = storedSchedule.Id;
            Assert.True(configDialog.ApplyChanges(false));

            var storedConfig = Stored<RecordingConfig>().Values.Single(x => x.Title == "Office hours");
            Assert.Equal(storedSchedule.Id, storedConfig.ScheduleId);
            Assert.Equal(0, storedConfig.RecordingProfileId);
        }

        [Fact]
        public void UserIsCreatedWithPasswordGroupMembershipAndAdministrationProfile()
        {
            Start();
            var groupDialog = Open(CSObjectTypes.UserGroup);
            // The group is created first, because the user's membership page selects it by its
            // stored id.
            Page<IcsObjectGroupDetailPageViewModel<UserGroup>>(groupDialog, PageViewType.Details).Title = "Operators";
            Assert.True(groupDialog.ApplyChanges(false));
            var group = Stored<UserGroup>().Values.Single(x => x.Title == "Operators");

            var userDialog = Open(CSObjectTypes.User);
            var details = Page<UserDetailViewModel>(userDialog, PageViewType.Details);
            details.Login = "operator1";
            details.IsEnabled = true;
            // IsSetPassword has to be true for the password to be applied, and both entries must
            // match.
            details.IsSetPassword = true;
            details.Password = details.Password2 = "s3cret";
            Page<MembershipViewModel>(userDialog, PageViewType.Membership).Select(group.Id);
            // Whichever permission is listed first is set; its Permission value is checked on the
            // stored profile.
            var permission = Page<AdministrationProfilePageViewModel>(userDialog, PageViewType.AdministrationProfile).Permissions.First();
            permission.IsSet = true;
            Assert.True(userDialog.ApplyChanges(false));

            // The stored user's Title is the login.
            var user = Stored<User>().Values.Single(x => x.Title == "operator1");
            // A login as the new user proves that the password was stored.
            using (var connection = GarvanexConnection.CreateConnection("localhost", "operator1", "s3cret", false))
            {
                connection.ConnectSynchronously();
                Assert.True(connection.IsConnected);
            }
            // Membership is stored as a relation with the group as parent and the user as child.
            Assert.Contains(Stored<Relation>().Values, x => x.ParentId == group.Id && x.ChildId == user.Id);
            // The administration profile is a UserProfile whose ResourceId is the user's id.
            Assert.True(Stored<UserProfile>().Values.Single(x => x.ResourceId == user.Id).IsPermissionSet(permission.Permission));
        }

        [Fact]
        public void MapImageIsUploadedWithinLimitsAndPlacedItemsAreSaved()
        {
            Start();
            // Maps are licensed here so that the map editor can be used.
            License(LicenseFeatures.Maps);
            var dialog = Open(CSObjectTypes.Map);
            var details = Page<MapDetailViewModel>(dialog, PageViewType.Details);
            details.Title = "Ground floor";

            var tooLarge = System.IO.Path.GetTempFileName();
            var picture = System.IO.Path.GetTempFileName();
            try
            {
                // 6 × 1024 × 1024 = 6,291,456 zero bytes, large enough that the load is refused
                // with the size message asserted below.
                System.IO.File.WriteAllBytes(tooLarge, new byte[6 * 1024 * 1024]);
                // A real 320 × 200 PNG, which the asserts below expect to be accepted unchanged.
                using (var bitmap = new System.Drawing.Bitmap(320, 200))
                    bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
                using (var dialogs = new Dialogs())
                {
                    // The refused file leaves Image null and raises exactly one message box.
                    details.LoadImage(tooLarge);
                    Assert.Null(details.Image);
                    Assert.Contains("Image size exceeds", Assert.Single(dialogs.Messages));
                    // The valid file raises no message, so the count stays at one.
                    details.LoadImage(picture);
                    Assert.Single(dialogs.Messages);
                }
            }
            finally
            {
                // The temporary files are deleted in finally, even when an assertion inside the
                // try fails.
                System.IO.File.Delete(tooLarge);
                System.IO.File.Delete(picture);
            }
            // The loaded image keeps its pixel size of 320 × 200.
            Assert.Equal(new System.Drawing.Size(320, 200), details.Image.Size);

            var marking = Page<MapMarkingDetailViewModel>(dialog, PageViewType.MapMarking);
            // The link is built by the factory for this page's scene before it is added to the
            // scene's items.
            var link = Globals.ImageMapDataFactory.CreateMapItem(marking.ImageMapScene, Garvanex.D2D.Maps.MapItemType.MapLink);
            // Placed at 100, 50 in scene coordinates.
            link.Location = new System.Windows.Point(100, 50);
            marking.ImageMapScene.Items.Add(link);
            // The item was added straight to the collection, so the page is marked touched for the
            // apply to treat the scene as changed.
            marking.SetTouched();
            Assert.True(dialog.ApplyChanges(false));

            var map = Stored<Map>().Values.Single(x => x.Title == "Ground floor");
            // The uploaded image is stored as non-empty BinaryData whose ResourceId is the map's
            // id.
            Assert.Contains(Stored<BinaryData>().Values, x => x.ResourceId == map.Id && x.Data.Length > 0);
            // Exactly one item belongs to the map: the link placed above.
            Assert.Single(Stored<MapItem>().Values, x => x.ResourceId == map.Id);
        }

        /// <summary>
        /// Opens T's default editor, sets the title on its Details page (a group page or a default
        /// detail page), runs the optional extra step, applies and returns the stored id. Any other
        /// page type makes the cast throw, and Single throws when two stored objects share the
        /// title.
        /// </summary>
        private int CreateTitled<T>(CSObjectTypes type, string title, Action<BaseObjectViewModel> more = null) where T : class, IResource, new()
        {
            var dialog = Open(type);
            var page = dialog.PageViewModelInfos[PageViewType.Details].ViewModel;
            var group = page as IcsObjectGroupDetailPageViewModel<T>;
            if (group != null)
                group.Title = title;
            else
                ((DefaultDetailPageViewModel<T>)page).Title = title;
            // Runs after the title and before the apply, so tests can fill the members page.
            more?.Invoke(dialog);
            Assert.True(dialog.ApplyChanges(false));
            // Refreshed so that the lookup below sees the object that was just applied.
            Globals.CurrentSession.DataReader.Refresh<T>();
            return Globals.CurrentSession.DataReader.GetData<T>().Values.Single(x => x.Title == title).Id;
        }

        [Fact]
        public void LayoutsTemplatesButtonsWallsVisualGroupsClustersAndExternalServicesAreCreated()
        {
            Start();
            // A wider licence than the free one, which the table test below shows leaves these
            // tables disabled.
            License((LicenseFeatures)0x1FF);
            // The layout's id is kept to be selected as the visual group's member.
            var layout = CreateTitled<Layout>(CSObjectTypes.Layout, "Lobby");
            CreateTitled<LayoutTemplate>(CSObjectTypes.LayoutTemplate, "Two by two");
            CreateTitled<UserButton>(CSObjectTypes.UserButton, "Open gate");
            CreateTitled<VideoWall>(CSObjectTypes.VideoWall, "Control room");
            CreateTitled<ExternalService>(CSObjectTypes.ExternalService, "Analytics");
            // The visual group gets the layout, and the cluster gets the local server, through
            // their members pages before the apply.
            var visualGroup = CreateTitled<VisualGroup>(CSObjectTypes.VisualGroup, "Entrance",
                dialog => Page<MembersViewModel>(dialog, PageViewType.Members).Select(layout));
            var cluster = CreateTitled<FailoverCluster>(CSObjectTypes.FailoverCluster, "Cluster A",
                dialog => Page<MembersViewModel>(dialog, PageViewType.Members).Select(LocalServerId));

            // Both memberships are stored as relations from the group or cluster to the member.
            var relations = Stored<Relation>().Values;
            Assert.Contains(relations, x => x.ParentId == visualGroup && x.ChildId == layout);
            Assert.Contains(relations, x => x.ParentId == cluster && x.ChildId == LocalServerId);
        }

        /// <summary>
        /// Used as the failover cluster's member and as the data source's server.
        /// </summary>
        private const int LocalServerId = 101;

        [Fact]
        public void DeleteFromTableAsksFirstAndNamesTheDependents()
        {
            Start();
            License(LicenseFeatures.Maps);
            // Map and item are created directly in one request. The negative ids are resolved by
            // the server, which the later lookup of the item by map.Id confirms.
            var request = new UpdateRequest();
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new Map { Id = -1, Title = "Basement" }));
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new MapItem { Id = -2, ResourceId = -1 }));
            // ErrorCode 0 means the request succeeded.
            Assert.Equal(0, Globals.CurrentSession.DataManager.UpdateObjects(request).ErrorCode);
            var map = Stored<Map>().Values.Single(x => x.Title == "Basement");
            var item = Stored<MapItem>().Values.Single(x => x.ResourceId == map.Id);

            // The table view is created from the type named by the Maps view's ViewAttribute, as
            // the console creates it.
            var view = (IView)Activator.CreateInstance(ViewType.Maps.GetEnumAttributes<ViewAttribute>().Single().ViewType);
            var table = (Garvanex.Shell.Views.TableViews.Configuration.Maps.MapsTableViewModel)view.ViewModel;
            // An empty context followed by a refresh loads the table.
            table.Context = new TableViewContext(new List<string>());
            table.Refresh();
            // The rows arrive after Refresh returns, so UI messages are pumped until the map's row
            // is there.
            Pump(() => table.Items.Any(x => x.Id == map.Id));
            table.SetSelectedItems(table.Items.Where(x => x.Id == map.Id).ToList());
            using (var dialogs = new Dialogs())
            {
                // Both confirmation boxes are answered Yes by Dialogs, and the tree of dependents
                // is read from the first.
                table.Actions.Single(x => x.ActionType == UserActionType.Delete).Execute(null);
                // Exactly two message boxes were raised by the delete.
                Assert.Equal(2, dialogs.Messages.Count);
                // The map item is named among the dependents, as the "MapItem id" entry Dialogs
                // records.
                Assert.Contains("MapItem " + item.Id, dialogs.Details);
            }
            // The map and its item are both gone after the delete.
            Assert.DoesNotContain(map.Id, Stored<Map>().Keys);
            Assert.DoesNotContain(item.Id, Stored<MapItem>().Keys);
        }

        /// <summary>
        /// Polls the condition for up to 10 seconds, handling queued UI messages between checks 10
        /// ms apart. The final assert checks once more, so it fails only if the condition is still
        /// false at the deadline.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            while (!done() && DateTime.UtcNow < end)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        [Fact]
        public void PosProfileMapsFieldsTestsItsDataAndADataSourceUsesIt()
        {
            Start();
            License((LicenseFeatures)0x1FF);
            // The profile dialog is the default view of the DataSourceProfile type, created
            // directly rather than through OpenNewEditor.
            var profileView = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSourceProfile).DefaultViewType);
            var profileDialog = (DataSourceProfileDialogViewModel)profileView.ViewModel;
            // The editor gets a context before CreateObject makes the new profile.
            profileDialog.CsObjectEditor.Context = new ResourceContext();
            profileDialog.CsObjectEditor.CreateObject();
            var profile = profileDialog.DataSourceProfileViewModel;
            profile.DataSourceProfileDetailViewModel.Title = "Till 1";
            var editor = profile.DataSourceProfileConfigurationViewModel.DataProfileEditor;
            // Two lines of sample data, against which the mapping is tested.
            editor.Data = System.Text.Encoding.ASCII.GetBytes("ITEM Apple 1.50\r\nTOTAL 1.50\r\n");

            // CreateCommand opens the mapping editor, and ApplyCommand adds the rule to the
            // mappings table.
            editor.MappingsViewModel.CreateCommand.Execute(null);
            var mapping = editor.MappingsViewModel.EditorViewModel;
            mapping.NameProperty.Value = "Total";
            // The named group Total captures the amount from the second line, for example "1.50"
            // from "TOTAL 1.50".
            mapping.ExpressionProperty.Value = @"TOTAL (?<Total>\d+\.\d+)";
            mapping.ApplyCommand.Execute(null);
            Assert.Contains(editor.MappingsViewModel.TableViewModel.Items, x => x.RuleEditor.Name == "Total");

            TestViewModel test = null;
            // The fill keeps the test dialog's view model and returns null, so Dialogs closes the
            // dialog with OK.
            using (new Dialogs(vm => { test = (TestViewModel)vm; return null; }))
            {
                profile.DataSourceProfileConfigurationViewModel.TestCommand.Execute(null);
            }
            // The sample holds two lines, and two test items are expected.
            Assert.Equal(2, test.Items.Count);
            Assert.Contains(test.Items, x => x.Variables.Contains("Total=\"1.50\""));

            // A unique file name in the temp folder, so runs don't collide.
            var export = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // The save command blocks in a modal file dialog. This UI timer ticks on the same
            // thread during that dialog and answers it.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (o, e) => AnswerFileDialog(export);
            timer.Start();
            profile.DataSourceProfileConfigurationViewModel.SaveToFileCommand.Execute(null);
            // Disposed only after the command returns, that is after the file dialog has closed.
            timer.Dispose();
            // The saved file holds exactly the editor's sample bytes.
            Assert.Equal(editor.Data, System.IO.File.ReadAllBytes(export));
            System.IO.File.Delete(export);

            // The profile is applied through its own view model, with no BaseObjectViewModel
            // dialog in between.
            Assert.True(profile.Apply());
            var storedProfile = Stored<DataSourceProfile>().Values.Single(x => x.Title == "Till 1");
            // The stored configuration, read as a point-of-sale config, holds the Total rule.
            Assert.Contains(storedProfile.GetConfigAsPos().Rules, x => x.VariableName == "Total");

            // The data source editor is created the same way as the profile's: default view,
            // context, then CreateObject.
            var sourceView = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSource).DefaultViewType);
            var sourceDialog = (DataSourceDialogViewModel)sourceView.ViewModel;
            sourceDialog.CsObjectEditor.Context = new ResourceContext();
            sourceDialog.CsObjectEditor.CreateObject();
            var source = sourceDialog.DataSourceViewModel.DataSourceDetailViewModel;
            source.Title = "Till 1 feed";
            // A TCP source on the local server that uses the stored profile.
            source.DataSourceType = DataSourceTypes.TCP;
            source.ServerId.Value = LocalServerId;
            source.DataSourceProfileId.Value = storedProfile.Id;
            Assert.True(sourceDialog.DataSourceViewModel.Apply());
            // The stored source refers to the profile through ProfileId.
            Assert.Equal(storedProfile.Id, Stored<DataSource>().Values.Single(x => x.Title == "Till 1 feed").ProfileId);
        }

        /// <summary>
        /// Types the path into the open file dialog and presses its save button.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            // The last open form is taken to be the file dialog; when there is none, the next
            // timer tick tries again.
            var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault();
            if (form == null)
                return;
            // Walks the form's whole control tree with a stack, so nested combo boxes and buttons
            // are found.
            var all = new List<System.Windows.Forms.Control>();
            var stack = new Stack<System.Windows.Forms.Control>(new[] { (System.Windows.Forms.Control)form });
            while (stack.Count > 0)
            {
                var c = stack.Pop();
                all.Add(c);
                foreach (System.Windows.Forms.Control child in c.Controls)
                    stack.Push(child);
            }
            // The file name box is recognised by its default text "data.txt". Once a path is typed
            // it no longer matches, so later ticks return without acting.
            var name = all.OfType<System.Windows.Forms.ComboBox>().FirstOrDefault(x => x.Text == "data.txt");
            // Ampersands are stripped because they mark mnemonics in button text.
            var save = all.OfType<System.Windows.Forms.Button>().FirstOrDefault(x => x.Text.Replace("&", "") == "Save");
            if (name == null || save == null)
                return;
            name.Text = path;
            save.PerformClick();
        }

        [Fact]
        public void WithTheFreeLicenceTheMapLayoutWallGroupClusterAndServiceTablesStayDisabled()
        {
            Start();
            // Start without License keeps the licence the session started with; each of these six
            // tables is expected to be disabled under it.
            foreach (var viewType in new[] { ViewType.ExternalServices, ViewType.FailoverClusters, ViewType.Maps, ViewType.Layouts, ViewType.VideoWalls, ViewType.VisualGroups })
            {
                var view = (IView)Activator.CreateInstance(viewType.GetEnumAttributes<ViewAttribute>().Single().ViewType);
                // Read by reflection, since the six view models share no type that exposes
                // IsEnabled here; the view type names a failed assertion.
                Assert.False((bool)view.ViewModel.GetType().GetProperty("IsEnabled").GetValue(view.ViewModel), viewType.ToString());
            }
        }

        /// <summary>
        /// The wall's dialog shown in a window on its screens page, as the operator sees it.
        /// </summary>
        private static System.Windows.Forms.Form ShowScreens(IView view, out Garvanex.D2D.BetterWfHost host)
        {
            // A 900 × 650 form gives the view a real window, so the wall's drawing host is created
            // and laid out.
            var form = new System.Windows.Forms.Form { Size = new System.Drawing.Size(900, 650) };
            ((System.Windows.Forms.Control)view).Dock = System.Windows.Forms.DockStyle.Fill;
            form.Controls.Add((System.Windows.Forms.Control)view);
            form.Show();
            ((BaseObjectViewModel)view.ViewModel).ActiveViewType = PageViewType.VideoWallScreens;
            // Lets the page switch to the screens page and create its controls before the host is
            // searched for.
            System.Windows.Forms.Application.DoEvents();
            // Single throws unless exactly one drawing host is on the page.
            host = All(form).OfType<Garvanex.D2D.BetterWfHost>().Single();
            return form;
        }

        /// <summary>
        /// Recursive and depth-first: each child comes before its own descendants, and the root
        /// itself is not included.
        /// </summary>
        private static IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control control)
        {
            return control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        [Fact]
        public void VideoWallScreensAreLaidOutSavedAndShownAgain()
        {
            Start();
            // The same licence-then-restart order as License, but with a Global licence and no
            // features.
            LocalServer.SetLicense(LicenseTypes.Global, LicenseFeatures.None);
            Globals.StartSession(_session.Connection);
            var view = ConsoleTestSession.OpenNewEditor(CSObjectTypes.VideoWall);
            var dialog = (BaseObjectViewModel)view.ViewModel;
            Page<DefaultDetailPageViewModel<VideoWall>>(dialog, PageViewType.Details).Title = "Control room";
            Garvanex.D2D.BetterWfHost host;
            using (var form = ShowScreens(view, out host))
            {
                ((DevExpress.XtraEditors.SpinEdit)All(form).Single(x => x.Name == "_columns")).Value = 3;
                ((DevExpress.XtraEditors.SpinEdit)All(form).Single(x => x.Name == "_rows")).Value = 2;
                // A drag from the first screen of the top row to the second selects both.
                var data = ((Garvanex.D2D.VideoWall.VideoWallController)host.Controller).Data;
                // Centre of the top-row screen in the given column, turned from wall coordinates
                // into the host's pixel coordinates, where the mouse events below land.
                Func<int, System.Windows.Point> centre = column =>
                {
                    var screen = data.Screens.Single(x => x.Cell.X == column && x.Cell.Y == 0);
                    return Garvanex.D2D.Helpers.TransformtPoint(data, screen.Location + new System.Windows.Vector(screen.Size.Width / 2, screen.Size.Height / 2));
                };
                var from = centre(0);
                var to = centre(1);
                // Mouse down on the first screen, move and up on the second, sent by reflection to
                // Control's non-public handlers so no real input is needed.
                foreach (var e in new[] { Tuple.Create("OnMouseDown", from), Tuple.Create("OnMouseMove", to), Tuple.Create("OnMouseUp", to) })
                    typeof(System.Windows.Forms.Control).GetMethod(e.Item1, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(host, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, (int)e.Item2.X, (int)e.Item2.Y, 0) });
                ((System.Windows.Forms.IButtonControl)All(form).Single(x => x.Name == "_merge")).PerformClick();
                ((System.Windows.Forms.IButtonControl)All(form).Single(x => x.Name == "_use")).PerformClick();
                // Apply runs while the form is still open, after the merge and use buttons were
                // clicked.
                Assert.True(dialog.ApplyChanges(false));
            }

            var wall = Stored<VideoWall>().Values.Single(x => x.Title == "Control room");
            // The stored wall is reopened in a new editor to show that the layout was saved.
            using (ShowScreens(ConsoleTestSession.OpenEditor(wall), out host))
            {
                var data = ((Garvanex.D2D.VideoWall.VideoWallController)host.Controller).Data;
                // The grid keeps the 3 columns and 2 rows that were set.
                Assert.Equal(new SharpDX.Size2(3, 2), data.GridSize);
                // Six cells with two merged into one screen: 6 − 1 = 5.
                Assert.Equal(5, data.Screens.Count());
                var wide = Assert.Single(data.Screens, x => x.IsUsed);
                // Rectangle(0, 0, 2, 1) starts at column 0, row 0 and spans two columns of one
                // row, which are the two merged screens.
                Assert.Equal(new SharpDX.Rectangle(0, 0, 2, 1), wide.Cell);
                Assert.Equal(1, wide.Index);
            }
        }

        [Fact]
        public void ExternalServiceDialogShowsTheEventsAndActionsTheServiceOffers()
        {
            Start();
            License(LicenseFeatures.ExternalServices);
            // The service registers itself with the events and actions it offers.
            var request = new UpdateRequest();
            // The service is created directly, with one event and one action target.
            request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, new ExternalService
            {
                Id = -1, Title = "Analytics",
                TargetEvents = new List<ExternalServiceTarget> { new ExternalServiceTarget { Id = "crowd", Title = "Crowd detected" } },
                TargetActions = new List<ExternalServiceTarget> { new ExternalServiceTarget { Id = "count", Title = "Start counting" } }
            }));
            Assert.Equal(0, Globals.CurrentSession.DataManager.UpdateObjects(request).ErrorCode);

            // Single works because this is the only external service the test creates.
            var dialog = (BaseObjectViewModel)ConsoleTestSession.OpenEditor(Stored<ExternalService>().Values.Single()).ViewModel;
            var page = Page<Garvanex.Shell.Views.DetailViews.ExternalService.ExternalServiceEventsAndActionsPageViewModel>(dialog, PageViewType.ExternalServiceEventsAndActions);
            // Each target is listed by its title on the events-and-actions page.
            Assert.Equal("Crowd detected", Assert.Single(page.Events).Text);
            Assert.Equal("Start counting", Assert.Single(page.Actions).Text);
        }
    }
}
