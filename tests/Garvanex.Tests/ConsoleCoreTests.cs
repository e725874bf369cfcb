/*
 * Tests the console's shared core pieces and its user-facing jobs against a running central
 * server. The first tests use the small Editor view model on the test thread. The rest go through
 * RunInSession, which runs each job on its own STA thread inside a ConsoleTestSession. Those tests
 * drive modal dialogs with Answer, which must be registered before the call that opens the dialog;
 * an Answer registered inside another answer waits for the dialog that follows. ServerUser reads
 * users back over a separate connection, so the asserts see what the server stored. Several tests
 * change shared settings, the licence or the Globals session, and some put them back before they
 * end.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.AggregatedProperties;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.User;
using Garvanex.Shell.Views.MainView;
using Garvanex.Shell.Views.MainView.About;
using Garvanex.Shell.Views.MainView.Settings;
using Garvanex.Shell.Views.PasswordChange;
using Garvanex.Shell.Views.TableViews.Configuration.Users;
using Garvanex.Views;
using Garvanex.Views.Login2;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's shared core (styles, grid columns, view model updates and edited values) and
    /// its jobs: login, the main window, object dialogs, the user menu, settings, reconnect, About.
    /// </summary>
    [Collection("Central server")]
    public class ConsoleCoreTests
    {
        /// <summary>
        /// Plain object that TitleProperty reads from and saves to in
        /// EditedValueIsReadAndSavedBack.
        /// </summary>
        private class Item
        {
            public string Title { get; set; }
        }

        /// <summary>
        /// Minimal CommandViewModel with one registered plain property, Count, and one child
        /// property, Title, over Item.Title. The tests use it to check UpdateState change
        /// announcements and the read, edit and save cycle without any view.
        /// </summary>
        private class Editor : CommandViewModel
        {
            /// <summary>
            /// The setter below raises no event, so any PropertyChanged for Count must come from
            /// UpdateState.
            /// </summary>
            private int _count;

            public Editor()
            {
                // Registering Count makes UpdateState compare its value between passes and
                // announce it when it differs.
                RegisterProperty((Editor x) => x.Count);
                // Binds the child property to Item.Title through a property wrapper, with this
                // editor as owner.
                TitleProperty = new ChildProperty<Editor, string>(
                    PropertyWrapperFactory.CreatePropertyWrapper<Item, string>(x => x.Title, false), this, x => x.Title);
            }

            public ChildProperty<Editor, string> TitleProperty { get; private set; }

            public string Title
            {
                // Holds whatever TitleProperty holds, so it stays empty until Read copies a value
                // in.
                get { return TitleProperty.Value; }
            }

            public int Count
            {
                get { return _count; }
                set { _count = value; }
            }
        }

        [Fact]
        public void EveryStyleKindHasAStyle()
        {
            // A view that names a kind without settings of its own gets the default look.
            var controlStyles = new Garvanex.Controls.Helpers.ControlStyles();
            // None is skipped. Every other member that Enum.GetValues returns must have a style,
            // so a newly declared kind without one fails here.
            foreach (ControlStyleKind kind in Enum.GetValues(typeof(ControlStyleKind)).Cast<ControlStyleKind>().Where(x => x != ControlStyleKind.None))
            {
                Assert.NotNull(controlStyles[kind]);
            }

            var styleControllers = new StyleControllers();
            // The same rule applies to style controllers: every Style except None must resolve to
            // a non-null controller.
            foreach (StyleControllers.Style style in Enum.GetValues(typeof(StyleControllers.Style)).Cast<StyleControllers.Style>().Where(x => x != StyleControllers.Style.None))
            {
                Assert.NotNull(styleControllers[style]);
            }
        }

        [Fact]
        public void EveryGridColumnTypeGetsItsEditor()
        {
            // No member is skipped here, so every GridColumnType, ReadOnly included, must be
            // accepted by AssignColumnEdit.
            foreach (GridColumnType columnType in Enum.GetValues(typeof(GridColumnType)))
            {
                var column = new DevExpress.XtraGrid.Columns.GridColumn();
                GridColumnBinder.AssignColumnEdit(column, columnType);
                // Only the ReadOnly type may make the column read-only; every other type must
                // leave it editable.
                Assert.Equal(columnType == GridColumnType.ReadOnly, column.OptionsColumn.ReadOnly);
            }
        }

        [Fact]
        public void UpdateAnnouncesRegisteredPropertiesThatChanged()
        {
            var editor = new Editor();
            var changed = new List<string>();
            editor.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // The first pass sets the baseline and whatever it announces is cleared. With nothing
            // changed, a second pass must not mention Count.
            editor.UpdateState();
            changed.Clear();
            editor.UpdateState();
            Assert.DoesNotContain("Count", changed);

            // Setting Count raises nothing by itself. The next UpdateState sees 0 become 5 and
            // announces Count.
            editor.Count = 5;
            editor.UpdateState();
            Assert.Contains("Count", changed);
        }

        [Fact]
        public void AnUpdateThatFailedLetsLaterUpdatesRefreshTheState()
        {
            var editor = new Editor();
            var passes = 0;
            var fail = true;
            // Counts passes. On the first pass it re-enters UpdateState from inside the handler
            // and then throws.
            editor.StateChanged += (s, e) =>
            {
                passes++;
                if (fail)
                {
                    // A handler asks for another pass and then fails.
                    fail = false;
                    editor.UpdateState();
                    throw new InvalidOperationException();
                }
            };
            // The exception from the handler must reach the caller of the outer UpdateState.
            Assert.Throws<InvalidOperationException>(() => editor.UpdateState());

            // With fail now false, a fresh UpdateState must raise StateChanged exactly once.
            // IsUpdating must be false, so the failed pass left no update marked as still running.
            passes = 0;
            editor.UpdateState();
            Assert.Equal(1, passes);
            Assert.False(editor.IsUpdating);
        }

        [Fact]
        public void EditedValueIsReadAndSavedBack()
        {
            var editor = new Editor();
            var item = new Item { Title = "Camera 1" };

            // Read copies "Camera 1" into the value and leaves it marked unchanged.
            editor.TitleProperty.Read(item);
            Assert.Equal("Camera 1", editor.Title);
            Assert.False(editor.TitleProperty.IsChanged);

            // Editing changes only the editor. The item keeps "Camera 1" until Save.
            editor.TitleProperty.Value = "Camera 2";
            Assert.True(editor.TitleProperty.IsChanged);
            Assert.Equal("Camera 1", item.Title);

            // Save writes "Camera 2" back to the item and clears IsChanged.
            editor.TitleProperty.Save(item);
            Assert.Equal("Camera 2", item.Title);
            Assert.False(editor.TitleProperty.IsChanged);
        }

        /// <summary>Runs the job on a window thread of its own, in the session the login starts.</summary>
        private static void RunInSession(Action<ConsoleTestSession> job)
        {
            // An exception on the worker thread would not fail the test by itself. It is kept here
            // and rethrown on the test thread after Join.
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // The session is disposed when the job ends, even when the job throws.
                    using (var session = new ConsoleTestSession())
                    {
                        job(session);
                    }
                }
                catch (Exception e) { error = e; }
            });
            // Windows Forms windows and their message loops need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A job that hangs, for example on a dialog nobody answers, fails the test after 120
            // seconds; the thread itself is not stopped.
            Assert.True(thread.Join(TimeSpan.FromSeconds(120)), "The job did not end.");
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>Answers the next dialog whose view model is a T once it shows.</summary>
        private static void Answer<T>(Action<T> answer) where T : class
        {
            // Declared as null first so the lambda can refer to itself and unsubscribe.
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = null;
            handler = (sender, e) =>
            {
                // Dialogs whose view model is not a T pass through untouched, and the handler
                // stays subscribed.
                var model = (e.Form as IDialogView)?.DialogViewModel as T;
                if (model == null)
                    return;
                // Unsubscribing on the first match answers exactly one dialog. A second dialog of
                // the same type needs another Answer call.
                DialogUtils.DialogShowing -= handler;
                // The answer waits until the form is shown. BeginInvoke then posts it to the
                // form's message loop, so it runs while the modal loop is active.
                e.Form.Shown += (o, a) => e.Form.BeginInvoke(new System.Action(() => answer(model)));
            };
            DialogUtils.DialogShowing += handler;
        }

        private static void Pump(Func<bool> done)
        {
            // Fails the test when UiThreadContext.Pump returns false for the condition.
            Assert.True(UiThreadContext.Pump(done));
        }

        private static T Find<T>(Control control) where T : Control
        {
            // Depth-first search that returns the control itself when it is a T. Otherwise it
            // returns the first match among the children in order, or null.
            return control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);
        }

        private static ApplicationSettingsBase ShellSettings()
        {
            // Reflection finds the shell's settings class by its full name and returns its static
            // Default instance.
            return (ApplicationSettingsBase)typeof(Program).Assembly.GetType("Garvanex.Shell.Properties.Settings").GetProperty("Default").GetValue(null);
        }

        private static object CallPrivate(object target, string method, params object[] arguments)
        {
            // Looks up only non-public instance methods declared on the target's runtime type.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, arguments);
        }

        private static T Page<T>(BaseObjectViewModel dialog)
        {
            // Returns the first page view model of type T among the dialog's pages; First throws
            // when there is none.
            return dialog.PageViewModelInfos.Values.Select(x => x.ViewModel).OfType<T>().First();
        }

        /// <summary>A new user on the server, in the Administrators group when asked.</summary>
        private static User CreateUser(ConsoleTestSession session, string name, bool administrator)
        {
            var request = new UpdateRequest();
            // Id -1 marks a new object. The reply's Map turns -1 into the id the server assigned.
            request.Add(new User { Id = -1, Title = name, FullName = name, Password = "secret", Enabled = true }.ToUpdateRequestObject());
            var id = session.Session.DataManager.UpdateObjects(request).Map[-1];
            request = new UpdateRequest();
            // The group relation is built every time but sent only for administrators.
            request.Add(new Relation { Id = -1, ParentId = SystemId.BuiltInAdministratorsGroup, ChildId = id }.ToUpdateRequestObject());
            if (administrator)
                session.Session.DataManager.UpdateObjects(request);
            return ServerUser(session, id);
        }

        /// <summary>The user as the server holds it, read over a connection of its own.</summary>
        private static User ServerUser(ConsoleTestSession session, int id)
        {
            // Logs in as admin with the session's current password, which may already have been
            // changed by the test, so the read comes straight from the server.
            using (var connection = GarvanexConnection.CreateConnection("localhost", "admin", session.Connection.Password, false))
            {
                connection.ConnectSynchronously();
                var request = new ObjectRequest();
                request.Add(CSObjectTypes.User, 0);
                // Single fails if the id is missing from the returned users or appears more than
                // once.
                return ((System.Collections.IEnumerable)connection.DataManager.GetObjects(request).ListDictionary[CSObjectTypes.User]).Cast<User>().Single(x => x.Id == id);
            }
        }

        [Fact]
        public void LoginSavesServerAndUserAndTheNextStartOffersThemWithTheRecentHosts()
        {
            RunInSession(s =>
            {
                // Seeds the recent-server list with one older host, so the next start must merge
                // the new hosts in front of it.
                ShellSettings()["LoginServerMruList"] = new List<string> { "archive-server" };
                var application = Globals.ConsoleApplication;
                using (var connection = GarvanexConnection.CreateConnection("localhost", "admin", string.Empty, false))
                {
                    Answer<LoginViewModel>(login => { login.Host = "127.0.0.1"; login.OkCommand.Execute(null); });
                    // Login is not public, so it is called through reflection.
                    Assert.True((bool)CallPrivate(application, "Login", connection));
                    Assert.True(connection.IsConnected);
                }

                LoginViewModel offered = null;
                // On the next start the offered login model is captured and then cancelled.
                Answer<LoginViewModel>(login => { offered = login; login.CancelCommand.Execute(null); });
                application.IsFirstRun = false;
                application.Start();
                Assert.Equal("127.0.0.1", offered.Host);
                Assert.Equal("admin", offered.Username);
                // Expected order: the host just used, then localhost, then the seeded
                // "archive-server".
                Assert.Equal(new[] { "127.0.0.1", "localhost", "archive-server" }, offered.ServerList);
            });
        }

        [Fact]
        public void AUserWhosePasswordMustChangeIsAskedForANewOneAndThenLogsIn()
        {
            RunInSession(s =>
            {
                // Flags the built-in administrator so that logging in requires a new password
                // first.
                LocalServer.SetPasswordChangeRequired(SystemId.BuiltInAdministratorAccount, true);
                LoginViewModel second = null;
                // The chain runs first login OK, then the password change dialog, then a second
                // login with the new password. Each Answer is registered inside the previous one,
                // so it only catches the dialog that follows.
                Answer<LoginViewModel>(first =>
                {
                    Answer<ChangePasswordDialogViewModel>(change =>
                    {
                        Answer<LoginViewModel>(login => { second = login; login.Password = "new-secret"; login.OkCommand.Execute(null); });
                        change.NewPassword1 = change.NewPassword2 = "new-secret";
                        change.OkCommand.Execute(null);
                    });
                    first.OkCommand.Execute(null);
                });
                using (var connection = GarvanexConnection.CreateConnection("localhost", "admin", string.Empty, false))
                {
                    Assert.True((bool)CallPrivate(Globals.ConsoleApplication, "Login", connection));
                    Assert.Equal("admin", second.Username);
                    // After the second login the connection reports result 0 and has an admin
                    // session.
                    Assert.Equal(0, connection.Result);
                    Assert.NotNull(connection.DataManager.AdminSession);
                }
            });
        }

        [Fact]
        public void NavigationShowsWhatLicenceAndPermissionsAllowAndGreysOrHidesTheRest()
        {
            RunInSession(s =>
            {
                var settings = ShellSettings();
                // With ShowRestrictedFeatures on, every group is visible. Maps stays visible but
                // greyed, and its text differs from its display name.
                settings["ShowRestrictedFeatures"] = true;
                using (var main = new MainViewModel())
                {
                    Assert.True(main.NavBarGroupViewModels.Values.All(x => x.IsVisible));
                    var maps = main.NavBarItemViewModels[ViewType.Maps];
                    Assert.True(maps.IsVisible);
                    Assert.Equal(UiGlobals.DisabledTextColor, maps.ForeColor);
                    Assert.NotEqual(ViewType.Maps.GetEnumDisplayName(), maps.Text);
                }

                // With it off, Maps and the events and actions group are hidden, while Users stays
                // visible.
                settings["ShowRestrictedFeatures"] = false;
                using (var main = new MainViewModel())
                {
                    Assert.False(main.NavBarItemViewModels[ViewType.Maps].IsVisible);
                    Assert.False(main.NavBarGroupViewModels[CategoryType.EventsActions].IsVisible);
                    Assert.True(main.NavBarItemViewModels[ViewType.Users].IsVisible);
                }

                LocalServer.SetLicense(LicenseTypes.Enterprise, (LicenseFeatures)0x1FF);
                // The session is started again after the licence change. The next MainViewModel
                // must then show Maps with its plain display name and the events group.
                Globals.StartSession(s.Connection);
                using (var main = new MainViewModel())
                {
                    var maps = main.NavBarItemViewModels[ViewType.Maps];
                    Assert.True(maps.IsVisible);
                    Assert.Equal(ViewType.Maps.GetEnumDisplayName(), maps.Text);
                    Assert.True(main.NavBarGroupViewModels[CategoryType.EventsActions].IsVisible);
                }

                // A user outside the Administrators group must not see the Users item.
                CreateUser(s, "viewer", false);
                using (var viewer = GarvanexConnection.CreateConnection("localhost", "viewer", "secret", false))
                {
                    viewer.ConnectSynchronously();
                    Globals.StartSession(viewer);
                    using (var main = new MainViewModel())
                        Assert.False(main.NavBarItemViewModels[ViewType.Users].IsVisible);
                    // The global session is reset before the viewer connection is disposed.
                    Globals.Reset();
                }
                // Restores the setting for later tests.
                settings["ShowRestrictedFeatures"] = true;
            });
        }

        [Fact]
        public void TheMainWindowGoesBetweenTablesBackAndForwardAndRefreshesAndSearches()
        {
            RunInSession(s =>
            {
                using (var form = new MainFormView())
                {
                    form.Show();
                    // The main view model is reached through the single MainView inside the form.
                    var main = form.Controls.OfType<Garvanex.Shell.Views.MainView.MainView>().Single().MainViewModel;
                    // Choosing two views in turn leaves Servers then Users in the history for back
                    // and forward.
                    main.ActiveViewType = ViewType.Servers;
                    main.ActiveViewType = ViewType.Users;
                    var users = (UsersTableViewModel)Find<UsersTableView>(form).ViewModel;
                    main.GoBackCommand.Execute(null);
                    Assert.Equal(ViewType.Servers, main.ActiveViewType);
                    main.GoForwardCommand.Execute(null);
                    Assert.Equal(ViewType.Users, main.ActiveViewType);
                    // Waits until the users table has loaded its three items.
                    Pump(() => users.Items.Count == 3);

                    // Searching hides items rather than removing them, so only "anonymous" stays
                    // visible.
                    main.SetSearchString("anon");
                    Assert.Equal(new[] { "anonymous" }, users.Items.Where(x => x.IsVisible).Select(x => x.Title));

                    // The search is cleared first. The new user is created directly on the server,
                    // so it appears only after RefreshCommand.
                    main.SetSearchString(null);
                    CreateUser(s, "operator", false);
                    main.RefreshCommand.Execute(null);
                    Pump(() => users.Items.Any(x => x.Title == "operator"));
                    form.Close();
                }
            });
        }

        [Fact]
        public void RefreshBeforeAnyViewIsChosenKeepsTheMainWindowOnNoView()
        {
            RunInSession(s =>
            {
                using (var main = new MainViewModel())
                {
                    Assert.Equal(ViewType.None, main.ActiveViewType);
                    // A refresh with no active view must not choose one.
                    Globals.Events.OnRefreshRequested();
                    Assert.Equal(ViewType.None, main.ActiveViewType);
                }
            });
        }

        [Fact]
        public void AssignGroupAndRemoveFromGroupAreGreyUntilTheyCanRun()
        {
            RunInSession(s =>
            {
                using (var form = new MainFormView())
                {
                    form.Show();
                    form.Controls.OfType<Garvanex.Shell.Views.MainView.MainView>().Single().MainViewModel.ActiveViewType = ViewType.Users;
                    var view = Find<UsersTableView>(form);
                    var users = (UsersTableViewModel)view.ViewModel;
                    Pump(() => users.Items.Count == 3);
                    var controls = ConsoleTestSession.AllControls(view);
                    // Buttons are found by their resource text; Single fails if the text appears
                    // on more than one control.
                    var assign = controls.Single(x => x.Text == Resources.ResourceTableViewModel_Actions_AssignGroup);
                    var remove = controls.Single(x => x.Text == Resources.ResourceTableViewModel_Actions_RemoveFromGroup);
                    Assert.False(assign.Enabled);
                    Assert.False(remove.Enabled);

                    // With one user selected, Assign group becomes enabled while Remove from group
                    // stays grey.
                    users.SetSelectedItems(users.Items.Take(1).ToList());
                    Assert.True(assign.Enabled);
                    Assert.False(remove.Enabled);
                    form.Close();
                }
            });
        }

        [Fact]
        public void AnObjectDialogSendsItsChangeOnOkAndLeavesTheServerAloneOnCancel()
        {
            RunInSession(s =>
            {
                var user = CreateUser(s, "operator", false);
                // The answer edits the detail page and presses OK. EditCSObject must report the
                // change as applied.
                Answer<BaseObjectViewModel>(dialog => { Page<UserDetailViewModel>(dialog).Fullname = "Night operator"; dialog.OkCommand.Execute(null); });
                Assert.True(Garvanex.Shell.Views.Common.Utils.EditCSObject(user).IsApplied);
                // Re-reads the user from the server to see what was stored.
                user = ServerUser(s, user.Id);
                Assert.Equal("Night operator", user.FullName);

                // On Cancel, IsApplied is false and the server still holds the value from the
                // first dialog.
                Answer<BaseObjectViewModel>(dialog => { Page<UserDetailViewModel>(dialog).Fullname = "Day operator"; dialog.CancelCommand.Execute(null); });
                Assert.False(Garvanex.Shell.Views.Common.Utils.EditCSObject(user).IsApplied);
                Assert.Equal("Night operator", ServerUser(s, user.Id).FullName);
            });
        }

        [Fact]
        public void TheUserMenuChangesTheOwnPasswordAndEditsTheOwnProfile()
        {
            RunInSession(s =>
            {
                Globals.CurrentSession.DataReader.Refresh<Resource>();
                using (var main = new MainViewModel())
                {
                    Assert.Equal("admin", main.UserDisplayName);
                    Answer<ChangePasswordDialogViewModel>(change => { change.NewPassword1 = change.NewPassword2 = "new-secret"; change.OkCommand.Execute(null); });
                    main.UserCommands.Single(x => x.Text == Resources.MainView_ChangePassword).Execute(null);
                }
                // After the change, the session's connection holds the new password, and a fresh
                // login with it must succeed.
                Assert.Equal("new-secret", s.Connection.Password);
                using (var again = GarvanexConnection.CreateConnection("localhost", "admin", "new-secret", false))
                    again.ConnectSynchronously();

                // The operator is made an administrator and logs in with its own connection to
                // edit its own profile.
                var user = CreateUser(s, "operator", true);
                using (var own = GarvanexConnection.CreateConnection("localhost", "operator", "secret", false))
                {
                    own.ConnectSynchronously();
                    Globals.StartSession(own);
                    Globals.CurrentSession.DataReader.Refresh<Resource>();
                    using (var main = new MainViewModel())
                    {
                        Assert.Equal("operator", main.UserDisplayName);
                        Answer<BaseObjectViewModel>(dialog => { Page<UserDetailViewModel>(dialog).Email = "operator@example.com"; dialog.OkCommand.Execute(null); });
                        main.UserCommands.Single(x => x.Text == Resources.MainView_EditProfile).Execute(null);
                    }
                    // Switches back to the admin session before the operator's connection is
                    // disposed.
                    Globals.StartSession(s.Connection);
                }
                // ServerUser logs in with admin's changed password, which the session connection
                // now holds.
                Assert.Equal("operator@example.com", ServerUser(s, user.Id).EMail);
            });
        }

        [Fact]
        public void SettingsKeepRestrictedFeaturesIdsAndLanguageAndForgetTheAnswersGiven()
        {
            RunInSession(s =>
            {
                var settings = ShellSettings();
                // The current language is kept so the finally block can restore it.
                var language = CultureInfoConfiguration.GetPreferredCultureInfo().LCID;
                var answers = Globals.ConsoleApplication.DialogSettings;
                // One remembered answer is saved so that the reset command can be seen to clear
                // it.
                answers.DialogResults = new List<DefaultDialogResult> { new DefaultDialogResult { Id = "Users.Delete", DialogResult = DialogResult.Yes } };
                answers.Save();

                var model = new SettingsViewModel();
                model.Load();
                var page = model.Pages.OfType<GeneralSettignsPageViewModel>().Single();
                page.ShowRestrictedFeatures = false;
                page.ShowIds = true;
                page.Lcid = new CultureInfo("ru-RU").LCID;
                page.ResetNeverShowAgainCommand.Execute(null);
                // Whatever message box shows during OK is closed with true.
                Answer<GarvanexMessageBoxViewModel>(warning => warning.Close(true));
                try
                {
                    new SettingsDialogViewModel { MultiPageViewModel = model }.OkCommand.Execute(null);
                    // Reload rereads stored values, so the asserts check what was saved rather
                    // than what is in memory.
                    settings.Reload();
                    Assert.False((bool)settings["ShowRestrictedFeatures"]);
                    // With ShowIds on, titles carry the id: 7 and "camera" give "camera (7)".
                    Assert.Equal("camera (7)", CsObjectHelpers.ComposeTitleWithId(7, "camera"));
                    Assert.Equal(new CultureInfo("ru-RU").LCID, CultureInfoConfiguration.GetPreferredCultureInfo().LCID);
                    answers.Reload();
                    // A null list counts as empty.
                    Assert.Empty(answers.DialogResults ?? new List<DefaultDialogResult>());
                }
                finally
                {
                    // Restores the language and both settings and saves them, even when an assert
                    // above failed.
                    CultureInfoConfiguration.SetPreferredCultureInfo(language);
                    settings["ShowRestrictedFeatures"] = true;
                    settings["ShowIds"] = false;
                    settings.Save();
                }
            });
        }

        [Fact]
        public void TheSessionReconnectsAfterTheConnectionDropsAndLogOffReturnsToTheLogin()
        {
            RunInSession(s =>
            {
                // The reconnecting model is created before the drop, and Closed records whether it
                // succeeded.
                var reconnecting = new ReconnectingViewModel(s.Connection);
                bool? reconnected = null;
                reconnecting.Closed += (o, e) => reconnected = reconnecting.Result.IsSuccess;
                s.Connection.Disconnect();
                Assert.False(s.Connection.IsConnected);
                s.Connection.Connect();
                // Pumps until the reconnecting model closes; it must report success.
                Pump(() => reconnected.HasValue);
                Assert.True(reconnected.Value);

                // Restarts the session on the reconnected connection before logging off.
                Globals.StartSession(s.Connection);
                using (var main = new MainViewModel())
                    main.UserCommands.Single(x => x.Text == Resources.MainView_Logoff).Execute(null);
                // Log off must ask for the login screen and mark the session closed.
                Assert.True(Globals.ShowLogin);
                Assert.True(Globals.IsSessionClosed);
            });
        }

        [Fact]
        public void AboutShowsTheVersionsAndTheUpdateCheckStaysSilent()
        {
            RunInSession(s =>
            {
                var about = new AboutViewModel();
                // The client version comes from the console assembly and the server version from
                // the connection.
                Assert.Equal(typeof(ConsoleApplication).Assembly.GetName().Version.ToString(), about.ClientVersion);
                Assert.Equal(s.Connection.GetServerVersionInfo().ProductVersion.ToString(), about.ServerVersion);

                var server = s.Session.DataReader.GetData<Server>().Values.Single();
                // Gives the server the Primary role and saves it before the update check runs.
                server.Roles |= ServerRoles.Primary;
                var request = new UpdateRequest();
                request.Add(server.ToUpdateRequestObject());
                s.Session.DataManager.UpdateObjects(request);
                Globals.StartSession(s.Connection);
                var shown = 0;
                // Counts every dialog shown while the check runs. None may appear and no update
                // notification may be stored.
                EventHandler<DialogUtils.DialogShowingEventArgs> count = (o, e) => shown++;
                DialogUtils.DialogShowing += count;
                // CheckForUpdates is not public and returns a Task, which is pumped until it
                // completes.
                var check = (Task)CallPrivate(Globals.ConsoleApplication, "CheckForUpdates", Globals.CurrentSession);
                Pump(() => check.IsCompleted);
                DialogUtils.DialogShowing -= count;
                Assert.Equal(0, shown);
                Assert.Empty(Globals.ConsoleApplication.UpdateNotificationSettings.UpdateNotifications);
            });
        }
    }
}
