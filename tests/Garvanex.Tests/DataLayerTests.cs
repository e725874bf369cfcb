/*
 * Exercises the data layer against a local server whose store file is named by a process
 * environment variable, and in the same file drives the console's dialogs. DataLayerTests points
 * the variable at a new temp file in its constructor and opens connections and sessions through
 * Connect and OpenSession, which records each connection. Dispose closes those connections, clears
 * the variable and deletes the file. DialogTests runs each test body on an STA thread of its own.
 * Before a dialog opens, AnswerNextDialog hooks DialogUtils.DialogShowing once, so the chosen
 * button is clicked after the form shows and the modal call can return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CentralServer;
using CentralServer.Audit;
using Garvanex.Data;
using Garvanex.Data.AuditRecords;
using Garvanex.Infrastructure.Exceptions;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The data layer (004) against the central-server stand-in, each test on a store file of its own.
    /// The store is named by an environment variable of the process, so tests that use the server
    /// share this collection and do not run at the same time.
    /// </summary>
    [Collection("Central server")]
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// Per instance: xunit makes a new instance for each test, so each test reads and writes a
        /// file of its own.
        /// </summary>
        private readonly string _store;
        /// <summary>
        /// Every connection Connect opened, so Dispose can close them even when a test fails after
        /// connecting.
        /// </summary>
        private readonly List<GarvanexConnection> _connections = new List<GarvanexConnection>();

        public DataLayerTests()
        {
            // The guid keeps the file name unique; the variable is set here so it is in place
            // before any test body connects.
            _store = Path.Combine(Path.GetTempPath(), "garvanex-data-" + Guid.NewGuid().ToString("N") + ".store");
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, _store);
        }

        public void Dispose()
        {
            // Connections are closed first; the variable is cleared and the file removed only
            // afterwards.
            foreach (var connection in _connections)
                connection.Dispose();
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, null);
            if (File.Exists(_store))
                File.Delete(_store);
        }

        private GarvanexConnection Connect()
        {
            // Signs in as admin with an empty password, the same credentials the console session
            // uses.
            var connection = GarvanexConnection.CreateConnection("localhost", "admin", string.Empty, false);
            // Recorded before connecting, so a connection whose ConnectSynchronously throws is
            // still disposed.
            _connections.Add(connection);
            connection.ConnectSynchronously();
            return connection;
        }

        private Session OpenSession()
        {
            var session = new Session();
            // The session is filled from a connected connection; its License, Server and User are
            // checked in the sign-in test.
            session.Initialize(Connect());
            return session;
        }

        /// <summary>
        /// Sends all objects in one request, so placeholder ids in one object can refer to
        /// another's.
        /// </summary>
        private static UpdateResult Save(DataManager dataManager, params UpdateRequestObject[] objects)
        {
            var request = new UpdateRequest();
            foreach (var o in objects)
                request.Add(o);
            var result = dataManager.UpdateObjects(request);
            // A nonzero ErrorCode stops the test at the save rather than at a later read; the
            // result is returned for its Map of placeholder to real ids.
            Assert.Equal(0, result.ErrorCode);
            return result;
        }

        [Fact]
        public void SignInLoadsTheSessionAndBadCredentialsOrHostsFailWithTheirMessages()
        {
            // A wrong password throws a GarvanexException with this message and leaves the
            // connection unconnected.
            var wrongPassword = GarvanexConnection.CreateConnection("localhost", "admin", "wrong", false);
            var error = Assert.Throws<GarvanexException>(() => wrongPassword.ConnectSynchronously());
            Assert.Equal("The user name or password is incorrect.", error.Message);
            Assert.False(wrongPassword.IsConnected);

            // The .invalid domain never resolves, so this checks the message for a server that
            // cannot be reached.
            var unknownHost = GarvanexConnection.CreateConnection("no-such-host.invalid", "admin", string.Empty, false);
            error = Assert.Throws<GarvanexException>(() => unknownHost.ConnectSynchronously());
            Assert.Equal("The server cannot be reached.", error.Message);

            // A good sign-in on a fresh store gives a Free license, admin permissions, the server
            // object and the built-in administrator as the user.
            var session = OpenSession();
            Assert.True(session.Connection.IsConnected);
            Assert.Equal(LicenseTypes.Free, session.License.Type);
            Assert.Contains(Feature.Free, session.Features);
            Assert.NotEmpty(session.AdminPermissions);
            Assert.NotNull(session.Server);
            Assert.Equal(SystemId.BuiltInAdministratorAccount, session.UserId);
            Assert.Equal("admin", session.User.Title);
        }

        [Fact]
        public void ASecondReadBringsOnlyTheChangeAndTheRemoval()
        {
            var session = OpenSession();
            var dataManager = session.DataManager;
            var created = Save(dataManager,
                new User { Id = -1, Title = "operator", Enabled = true }.ToUpdateRequestObject(),
                new User { Id = -2, Title = "guest", Enabled = true }.ToUpdateRequestObject());
            // Map turns each placeholder into the id the server gave: -1 becomes operatorId and -2
            // guestId.
            int operatorId = created.Map[-1], guestId = created.Map[-2];

            var users = session.DataReader.GetData<User>();
            Assert.Equal("operator", users[operatorId].Title);
            // Kept so the request below can ask only for what changed after this read.
            int version = users.Version;

            // Another console renames one user and removes the other.
            var other = Connect().DataManager;
            var renamed = (User)users[operatorId].Clone();
            renamed.Title = "night operator";
            // The rename and the guest's removal go in a single update.
            Save(other, renamed.ToUpdateRequestObject(), users[guestId].ToDeleteRequestObject());

            // Asking for User at the old version returns only the change since then: the renamed
            // operator in the list and the guest among the removed objects, with the unchanged
            // admin absent.
            var request = new ObjectRequest();
            request.Add(CSObjectTypes.User, version);
            var delta = dataManager.GetObjects(request);
            // The list's value is read through the non-generic IEnumerable and cast to User.
            var changed = ((System.Collections.IEnumerable)delta.ListDictionary[CSObjectTypes.User]).Cast<User>().ToList();
            Assert.Equal(new[] { operatorId }, changed.Select(x => x.Id));
            Assert.Contains(delta.RemovedObjects, x => x.Id == guestId);

            // A plain GetData on the reader takes in the same change: the new title shows, the
            // guest is gone and the map's version moves past the old one.
            users = session.DataReader.GetData<User>();
            Assert.Equal("night operator", users[operatorId].Title);
            Assert.False(users.ContainsKey(guestId));
            Assert.True(users.Version > version);
        }

        [Fact]
        public void NewObjectsGetTheirIdsAndADeleteTakesItsDependents()
        {
            var session = OpenSession();
            var dataManager = session.DataManager;
            // The config refers to the profile by its placeholder -1; the server resolves it to
            // the profile's real id, as the assert on RecordingProfileId shows.
            var result = Save(dataManager,
                new RecordingProfile { Id = -1, Title = "Weekdays" }.ToUpdateRequestObject(),
                new RecordingConfig { Id = -2, Title = "Weekdays config", RecordingProfileId = -1 }.ToUpdateRequestObject());
            int profileId = result.Map[-1], configId = result.Map[-2];
            Assert.True(profileId > 0 && configId > 0 && profileId != configId);

            var types = new List<CSObjectTypes> { CSObjectTypes.RecordingProfile, CSObjectTypes.RecordingConfig };
            // Both maps are read together, and each map's indices are built before the relation
            // lookup reads the set.
            var set = session.DataReader.GetData(types);
            foreach (var map in set.Values)
                map.CreateIndices();
            var profile = set.GetEntityMap<RecordingProfile>()[profileId];
            Assert.Equal(profileId, set.GetEntityMap<RecordingConfig>()[configId].RecordingProfileId);

            // Cascade dependents of the profile: the config points at it through
            // RecordingProfileId, so it is the single dependent.
            var dependents = CsRelationsHelper.Instance.GetRelatedObjects(profile, set, RelationTypes.Cascade);
            Assert.Equal(new[] { configId }, dependents.Select(x => x.Id));

            // The profile and its dependents are deleted in one request, profile first.
            Save(dataManager, new[] { (ICSObject)profile }.Concat(dependents).Select(x => x.ToDeleteRequestObject()).ToArray());
            set = session.DataReader.GetData(types);
            Assert.False(set.GetEntityMap<RecordingProfile>().ContainsKey(profileId));
            Assert.False(set.GetEntityMap<RecordingConfig>().ContainsKey(configId));
        }

        /// <summary>
        /// Formats every value with Convert.ToString, so the formatted values are the raw ones,
        /// such as "admin".
        /// </summary>
        private class PlainFormatterHelper : IFormatterHelper
        {
            public string FormatValue(object value, FormatType formatType, Type valueType)
            {
                return Convert.ToString(value);
            }
        }

        [Fact]
        public void AuditRecordsOfTheSignInAreReadAndFormatted()
        {
            var session = OpenSession();
            // Only login events; on a fresh store the only login is this session's own, so Single
            // expects one record.
            var filter = new AuditJournalFilter();
            filter.Events.Add(EventType.UserLogin);

            bool isLimitExceeded;
            var records = session.DataManager.GetAuditRecords(filter, out isLimitExceeded);
            // False when every matching record was returned within the limit.
            Assert.False(isLimitExceeded);
            var record = Assert.Single(records);
            Assert.Equal("admin", record.UserName);

            var names = AuditRecordFormatter.Default.FormatNames(record);
            var values = AuditRecordFormatter.Default.FormatValues(record, new PlainFormatterHelper());
            // Names and values must cover the same fields.
            Assert.Equal(names.Keys.OrderBy(x => x), values.Keys.OrderBy(x => x));
            Assert.False(string.IsNullOrEmpty(names[AuditRecordFieldType.UserName]));
            Assert.Equal("admin", values[AuditRecordFieldType.UserName]);
        }

        [Fact]
        public void NewObjectsAreGivenUniqueNames()
        {
            var session = OpenSession();
            var strategy = new ResourceNamingStrategy();
            // The second user's title is the strategy's first successor of "operator", so both
            // that name and "operator" are taken.
            Save(session.DataManager,
                new User { Id = -1, Title = "operator", Enabled = true }.ToUpdateRequestObject(),
                new User { Id = -2, Title = strategy.GetNextItem("operator", 1), Enabled = true }.ToUpdateRequestObject());
            var set = session.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.User });
            set.GetEntityMap<User>().CreateIndices();

            var manager = new ResourceUniqueStringsManager();
            const string indexName = "Title";
            // ValueCount counts titles equal to "operator" exactly, so the successor title is not
            // counted.
            Assert.Equal(1, manager.ValueCount<User>(new[] { set }, indexName, "operator"));
            // A name no user has is returned unchanged.
            Assert.Equal("supervisor", manager.GetUniqueValue<User, string>(new[] { set }, indexName, "supervisor", strategy));

            // "operator" and its first successor are both taken, so the manager moves on to the
            // second successor, GetNextItem("operator", 2).
            string next = manager.GetUniqueValue<User, string>(new[] { set }, indexName, "operator", strategy);
            Assert.NotEqual("operator", next);
            Assert.Equal(strategy.GetNextItem("operator", 2), next);
        }
    }
}

namespace Garvanex.Tests
{
    using System.Threading;
    using System.Windows.Forms;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Views;

    /// <summary>
    /// The dialogs of 002, shown under the test display and answered by clicking their buttons.
    /// </summary>
    [Collection("Central server")]
    public class DialogTests
    {
        /// <summary>Runs the action on a thread of its own that can show windows.</summary>
        private static void RunOnUiThread(System.Action action)
        {
            // Set on the UI thread and read after Join, so an assert that fails inside a dialog
            // reaches the test thread.
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            // WinForms dialogs need a single-threaded apartment thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A dialog nobody closes blocks the thread; the join gives up after a minute and the
            // test fails with this message instead of waiting forever.
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The dialog did not close.");
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Answers the next dialog once it shows: the given function picks the button to click.
        /// Returns the view model of the dialog after it closed.
        /// </summary>
        private static Func<IDialogViewModel> AnswerNextDialog(Func<ViewDialog, IButtonControl> button)
        {
            // Set when the dialog shows; the returned function reads it after the dialog closed,
            // and calling it before any dialog showed hits a null dialog.
            ViewDialog dialog = null;
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = null;
            handler = (sender, e) =>
            {
                // Removes itself first, so it answers exactly one dialog; a dialog opened from
                // inside this one needs its own AnswerNextDialog.
                DialogUtils.DialogShowing -= handler;
                dialog = (ViewDialog)e.Form;
                // The click is posted from Shown, so it runs from the dialog's own modal message
                // loop after the form is up; the button function runs there too and may change the
                // model first.
                e.Form.Shown += (s, a) => e.Form.BeginInvoke(new System.Action(() => button(dialog).PerformClick()));
            };
            DialogUtils.DialogShowing += handler;
            return () => dialog.DialogViewModel;
        }

        private static IButtonControl CancelButtonOf(ViewDialog dialog)
        {
            // The cancel button of the dialog's view, used to dismiss message boxes.
            return ((IDialogView)dialog.Control).CancelButton;
        }

        /// <summary>The visible button of the dialog that shows the given text.</summary>
        private static IButtonControl ButtonOf(ViewDialog dialog, string text)
        {
            // Breadth-first over the control tree from the dialog; the first visible button with
            // the text wins, and no match throws.
            var controls = new Queue<Control>(new[] { (Control)dialog });
            while (controls.Count > 0)
            {
                var control = controls.Dequeue();
                if (control is IButtonControl && control.Visible && control.Text == text)
                    return (IButtonControl)control;
                foreach (Control child in control.Controls)
                    controls.Enqueue(child);
            }

            throw new InvalidOperationException("No button " + text);
        }

        [Fact]
        public void MessageBoxesShowTheirTextAndReturnTheButtonClicked()
        {
            RunOnUiThread(() =>
            {
                var warning = AnswerNextDialog(CancelButtonOf);
                // Clicking the cancel button of a warning still yields OK.
                Assert.Equal(DialogResult.OK, DialogUtils.ShowWarning("The disk is almost full."));
                var model = (GarvanexMessageBoxViewModel)warning();
                Assert.Equal("The disk is almost full.", model.Info);
                Assert.Equal(Garvanex.Properties.Resources.DialogUtils_Warning, model.Caption);

                // An error box is answered the same way; the asserts check its mode and caption.
                var error = AnswerNextDialog(CancelButtonOf);
                Assert.Equal(DialogResult.OK, DialogUtils.ShowError("The connection was lost."));
                model = (GarvanexMessageBoxViewModel)error();
                Assert.Equal(GarvanexMessageBoxViewModel.MessageBoxMode.Warning, model.Mode);
                Assert.Equal(Garvanex.Properties.Resources.DialogUtils_Error, model.Caption);

                var question = AnswerNextDialog(CancelButtonOf);
                // A question's cancel button yields Cancel.
                Assert.Equal(DialogResult.Cancel, DialogUtils.ShowQuestion("Delete the camera?", "Its recordings stay."));
                model = (GarvanexMessageBoxViewModel)question();
                Assert.Equal("Delete the camera?", model.Header);
                Assert.Equal(Garvanex.Properties.Resources.DialogUtils_Question, model.Caption);

                // With cancel: false, the button showing Command1Text is clicked, and the call
                // must return Yes.
                AnswerNextDialog(dialog => ButtonOf(dialog, ((GarvanexMessageBoxViewModel)dialog.DialogViewModel).Command1Text));
                Assert.Equal(DialogResult.Yes, DialogUtils.ShowQuestion("Delete the camera?", "Its recordings stay.", cancel: false));
            });
        }

        [Fact]
        public void TheLoginViewOffersRecentHostsAndRefusesABlankHost()
        {
            RunOnUiThread(() =>
            {
                // The host is only blanks so the first accept is refused; the two recent hosts
                // must show in the host editor.
                var model = new Garvanex.Views.Login2.LoginViewModel { Username = "admin", Host = "   " };
                model.ServerList.Add("localhost");
                model.ServerList.Add("archive-server:8080");
                string[] offered = null;
                bool closedOnBlankHost = true;
                Func<IDialogViewModel> refusal = null;

                AnswerNextDialog(dialog =>
                {
                    // The recent hosts are read from the host editor once the dialog shows.
                    var hostEdit = FindControl<Garvanex.Controls.Controls.GarvanexMRUEdit>(dialog);
                    offered = hostEdit.Properties.Items.Cast<object>().Select(x => x.ToString()).ToArray();

                    // A host of blanks is refused with a message; the dialog stays open.
                    refusal = AnswerNextDialog(CancelButtonOf);
                    ((IDialogView)dialog.Control).AcceptButton.PerformClick();
                    closedOnBlankHost = !dialog.Visible;

                    // An empty host means this machine.
                    model.Host = string.Empty;
                    return ((IDialogView)dialog.Control).AcceptButton;
                });

                var result = (Garvanex.Views.Login2.LoginViewDialogResult)DialogUtils.ShowDialogView(new Garvanex.Views.Login2.LoginView { ViewModel = model });
                // Ordered because the editor's order is not part of what is checked.
                Assert.Equal(new[] { "archive-server:8080", "localhost" }, offered.OrderBy(x => x));
                Assert.False(closedOnBlankHost);
                Assert.Equal(Garvanex.Properties.Resources.ValidationErrorUiInformer_ErrorSourceValidationError_Caption, refusal().Caption);
                Assert.True(result.IsSuccess);
                Assert.Equal("localhost", result.Host);
                Assert.Equal("admin", result.Username);
            });
        }

        [Fact]
        public void PasswordDialogsTakeAPasswordAndRefuseMismatchedOnes()
        {
            RunOnUiThread(() =>
            {
                var enter = new Garvanex.Views.Passwords.EnterPasswordDialogViewModel();
                AnswerNextDialog(dialog =>
                {
                    // The password is set once the dialog shows, then accept closes it with
                    // success.
                    enter.Pass.Value = "secret";
                    return ((IDialogView)dialog.Control).AcceptButton;
                });
                Assert.True(DialogUtils.ShowDialogView(new Garvanex.Views.Passwords.EnterPasswordView { ViewModel = enter }).IsSuccess);
                Assert.Equal("secret", enter.Pass.Value);

                var set = new Garvanex.Views.Passwords.SetPasswordDialogViewModel();
                bool closedOnMismatch = true;
                Func<IDialogViewModel> refusal = null;
                AnswerNextDialog(dialog =>
                {
                    // The two passwords differ, so accept must raise a message box and keep the
                    // dialog open.
                    set.Pass1.Value = "secret1";
                    set.Pass2.Value = "secret2";
                    refusal = AnswerNextDialog(CancelButtonOf);
                    ((IDialogView)dialog.Control).AcceptButton.PerformClick();
                    closedOnMismatch = !dialog.Visible;

                    // Once the passwords match, the accept returned here closes the dialog with
                    // success.
                    set.Pass2.Value = "secret1";
                    return ((IDialogView)dialog.Control).AcceptButton;
                });
                Assert.True(DialogUtils.ShowDialogView(new Garvanex.Views.Passwords.SetPasswordView { ViewModel = set }).IsSuccess);
                Assert.False(closedOnMismatch);
                Assert.Contains(Garvanex.Properties.Resources.PasswordDialogViewModel_Passwords_do_not_match, ((GarvanexMessageBoxViewModel)refusal()).Info);
            });
        }

        /// <summary>
        /// One page kind, shown by a plain GarvanexXtraView through its View attribute, gives each
        /// wizard step a view.
        /// </summary>
        private enum TestPage
        {
            [View(typeof(Garvanex.Controls.Controls.GarvanexXtraView))]
            Page
        }

        private class ThreeStepWizard : Garvanex.Views.Wizards.WizardViewModelBase
        {
            public ThreeStepWizard()
            {
                // Three required steps, each letting the wizard go forward, back or cancel.
                for (int i = 0; i < 3; i++)
                {
                    _steps.Add(new Garvanex.Views.Wizards.WizardStep
                    {
                        ViewKind = TestPage.Page,
                        IsRequired = true,
                        CanExecuteNextStepDelegate = () => true,
                        CanExecutePreviousStepDelegate = () => true,
                        CanExecuteCancelDelegate = () => true
                    });
                }
            }
        }

        [Fact]
        public void TheWizardGoesForwardAndBackAndCancels()
        {
            RunOnUiThread(() =>
            {
                var wizard = new ThreeStepWizard();
                // Started before the dialog shows, so step 0 is current when the handler first
                // reads it.
                wizard.Start();
                var visited = new List<int>();
                // Trace: 0, next to 1, next to 2 (the last step), next on the last step stays at
                // 2, previous goes to 1, then cancel sets the index to -1 and ends the dialog
                // without success.
                AnswerNextDialog(dialog =>
                {
                    visited.Add(wizard.CurrentStepIndex);
                    wizard.NextCommand.Execute(null);
                    visited.Add(wizard.CurrentStepIndex);
                    wizard.NextCommand.Execute(null);
                    visited.Add(wizard.CurrentStepIndex);
                    Assert.True(wizard.IsLastStep);
                    wizard.NextCommand.Execute(null);
                    visited.Add(wizard.CurrentStepIndex);
                    wizard.PreviousCommand.Execute(null);
                    visited.Add(wizard.CurrentStepIndex);
                    wizard.CancelCommand.Execute(null);
                    // Cancel already ended the dialog, so the returned button does nothing.
                    return new NoButton();
                });

                var result = DialogUtils.ShowDialogView(new Garvanex.Views.Wizards.WizardDialogView { ViewModel = wizard });
                Assert.Equal(new[] { 0, 1, 2, 2, 1 }, visited);
                Assert.False(result.IsSuccess);
                Assert.Equal(-1, wizard.CurrentStepIndex);
            });
        }

        /// <summary>A button that does nothing when clicked, for dialogs that closed by themselves.</summary>
        private class NoButton : IButtonControl
        {
            /// <summary>
            /// Members IButtonControl requires; none of them acts.
            /// </summary>
            public DialogResult DialogResult { get; set; }

            public void NotifyDefault(bool value)
            {
            }

            public void PerformClick()
            {
            }
        }

        /// <summary>
        /// Breadth-first from root; returns the first control of type T and throws if the tree has
        /// none.
        /// </summary>
        private static T FindControl<T>(Control root) where T : Control
        {
            var controls = new Queue<Control>(new[] { root });
            while (controls.Count > 0)
            {
                var control = controls.Dequeue();
                if (control is T)
                    return (T)control;
                foreach (Control child in control.Controls)
                    controls.Enqueue(child);
            }

            throw new InvalidOperationException("No " + typeof(T).Name);
        }
    }
}
