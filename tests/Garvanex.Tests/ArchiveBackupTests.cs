/*
 * Drives the archive backup tool's session and view model, and the backup-and-restore wizard,
 * against a server reached as "localhost" with user "admin" and an empty password. Each test
 * instance gets its own temporary folder, and the constructor points the local server's store
 * there if no store is set yet. The archive tests use Tracks for a one-server, one-track set and
 * StartSession for a session over the last ten minutes. Download then runs statistics, file
 * creation and download in that order, asserting each step's status. The wizard tests use
 * NewWizard, which keeps a UiThreadContext that Dispose releases, and Pump to run queued work
 * until a step or flow kind is reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.ArchiveBackupWizard;
using Garvanex.Wizards.BackupRestore;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The archive backup tool (015) and the backup and restore wizard (018), run against the
    /// archive-download and central-server stand-ins.
    /// </summary>
    [Collection("Central server")]
    public class ArchiveBackupTests : IDisposable
    {
        /// <summary>
        /// Unique to each test instance, because xUnit builds a new instance for every test; all
        /// files the tests write go below it.
        /// </summary>
        private readonly string _folder;

        public ArchiveBackupTests()
        {
            // The "N" format writes the GUID as 32 hex digits without hyphens, so no two instances
            // share a folder name.
            _folder = Path.Combine(Path.GetTempPath(), "garvanex-archive-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            // The variable is process-wide, so only the first instance that finds it empty sets
            // it, and the store stays in that instance's folder for later tests. A value already
            // set in the environment is kept.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(LocalServer.StoreEnvironmentVariable)))
                Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, Path.Combine(_folder, "server.store"));
        }

        /// <summary>
        /// One server with Id 101 and one track whose ServerId of 101 ties it to that server; the
        /// track's Id is a fresh GUID string on each call.
        /// </summary>
        private static ArchiveBackupTracks Tracks()
        {
            var tracks = new ArchiveBackupTracks();
            tracks.Servers.Add(new ArchiveBackupServer { Id = 101, Title = "Local", ConnectionData = "localhost" });
            tracks.ArchiveTracks.Add(new ArchiveBackupTrack { Id = Guid.NewGuid().ToString(), Title = "Entrance", ServerId = 101 });
            return tracks;
        }

        /// <summary>The tool's session over every track of the last ten minutes, as the download page starts it.</summary>
        private static Garvanex.ArchiveBackupWizard.ArchiveBackupSession StartSession(ArchiveBackupTracks tracks, string folder, string password)
        {
            // Same login as the other tests: user "admin", empty password, server "localhost".
            var session = new Garvanex.ArchiveBackupWizard.ArchiveBackupSession(tracks, "admin", "", "localhost");
            // The selection model is built from the same tracks, and every track in every channel
            // is marked selected, so the session covers the whole set.
            var data = new Garvanex.ArchiveBackupWizard.Data();
            data.CreateItems(tracks);
            foreach (var track in data.Channels.SelectMany(x => x.Tracks))
                track.IsSelected = true;

            // A window of the last ten minutes, in UTC, ending at the moment of the call.
            session.StartTime = DateTime.UtcNow.AddMinutes(-10);
            session.EndTime = DateTime.UtcNow;
            session.ExportFolder = folder;
            session.ArchivePassword = password;
            // Times, folder and password are all set before InitializeSession takes the selection.
            session.InitializeSession(data);
            return session;
        }

        /// <summary>Statistics, then the chosen tracks' files downloaded into the chosen folder.</summary>
        private static Garvanex.ArchiveBackupWizard.ArchiveBackupSession Download(string folder, string password)
        {
            var session = StartSession(Tracks(), folder, password);

            // .Result blocks the test thread until the task ends. An hResult of 0 counts as
            // success, and a TotalSize above 0 means the window holds data to fetch.
            var statistics = session.GetStatiscticsAsync().Result;
            Assert.Equal(0, statistics.hResult);
            Assert.True(statistics.TotalSize > 0);

            // PrepareForDownload comes first; file creation must report Created before the
            // download reports Finished.
            session.PrepareForDownload();
            Assert.Equal(ArchiveBackup.SessionProgressStatus.Created, session.CreateFilesAsync().Result.Status);
            Assert.Equal(ArchiveBackup.SessionProgressStatus.Finished, session.DownloadAsync().Result.Status);
            return session;
        }

        [Fact]
        public void Archive_backup_downloads_the_chosen_tracks_into_the_folder()
        {
            var export = Path.Combine(_folder, "export");
            Directory.CreateDirectory(export);

            // A null password, so no archive password is set.
            Download(export, null);

            // The files may be written into subfolders, hence the recursive search.
            Assert.NotEmpty(Directory.GetFiles(export, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void Saved_archive_backup_task_is_offered_again()
        {
            var export = Path.Combine(_folder, "export");
            Directory.CreateDirectory(export);
            var session = Download(export, null);

            // SaveTask stores the session as a task and LoadArchiveBackupTask reads it back.
            // RemoveTask runs before the asserts, so a failed assertion does not leave the task
            // behind for later tests.
            Assert.True(session.SaveTask());
            var task = Garvanex.ArchiveBackupWizard.ArchiveBackupSession.LoadArchiveBackupTask();
            Garvanex.ArchiveBackupWizard.ArchiveBackupSession.RemoveTask();

            Assert.NotNull(task);
            Assert.Equal(export, task.ExportFolder);
            Assert.Equal("localhost", task.Server);
            // Single, because Tracks() holds exactly one track.
            Assert.Single(task.ArchiveBackupTracks.ArchiveTracks);
        }

        [Fact]
        public void Wrong_password_of_a_resumed_archive_backup_is_refused()
        {
            var export = Path.Combine(_folder, "export");
            Directory.CreateDirectory(export);
            // Downloaded with the password "secret", which the resume check must then accept.
            var session = Download(export, "secret");
            string hint;

            // The check is on the ArchiveBackup namespace's session class, not the wizard's. Each
            // SerializedProgress call saves, reads and removes the task again; the hint output is
            // not examined.
            Assert.False(ArchiveBackup.ArchiveBackupSession.IsEncryptionPasswordValid(export, SerializedProgress(session), "wrong", out hint));
            Assert.True(ArchiveBackup.ArchiveBackupSession.IsEncryptionPasswordValid(export, SerializedProgress(session), "secret", out hint));
        }

        /// <summary>
        /// Returns the Progress string of a task saved and read back, and removes the task before
        /// returning.
        /// </summary>
        private static string SerializedProgress(Garvanex.ArchiveBackupWizard.ArchiveBackupSession session)
        {
            // The task file holds the session's progress as the download engine serializes it.
            Assert.True(session.SaveTask());
            var task = Garvanex.ArchiveBackupWizard.ArchiveBackupSession.LoadArchiveBackupTask();
            Garvanex.ArchiveBackupWizard.ArchiveBackupSession.RemoveTask();
            return task.Progress;
        }

        [Fact]
        public void Archive_backup_pages_go_forward_only_with_a_track_a_valid_range_and_a_local_folder()
        {
            // A fresh view model with no track selected, so Next must be disabled.
            var wizard = new ArchiveBackupViewModel(new Garvanex.ArchiveBackupWizard.ArchiveBackupSession(Tracks(), "admin", "", "localhost"));
            var channels = wizard.ChannelSelection;
            Assert.False(wizard.NextCommand.CanExecute(null));

            // Selecting the first track item is enough to enable Next.
            channels.ItemTable.Items.First(x => x.ItemType == ItemType.Track).IsSelected = true;
            Assert.True(wizard.NextCommand.CanExecute(null));

            // An end one hour before the start disables Next; an end one hour after it enables
            // Next again.
            channels.EndDateTime.Value = channels.StartDateTime.Value.AddHours(-1);
            Assert.False(wizard.NextCommand.CanExecute(null));
            channels.EndDateTime.Value = channels.StartDateTime.Value.AddHours(1);
            Assert.True(wizard.NextCommand.CanExecute(null));

            var tracks = wizard.TrackSelection;
            // The relative path "export" is refused; the existing absolute temporary folder is
            // accepted.
            tracks.DestinationFolder = "export";
            Assert.False(tracks.IsValid);
            tracks.DestinationFolder = _folder;
            Assert.True(tracks.IsValid);
        }

        [Fact]
        public void Restart_on_the_archive_backup_failure_page_starts_the_backup_again()
        {
            var wizard = new ArchiveBackupViewModel(new Garvanex.ArchiveBackupWizard.ArchiveBackupSession(Tracks(), "admin", "", "localhost"));
            // The view is hosted in a shown form so its pages exist as child controls that can be
            // inspected.
            var view = new ArchiveBackupDialogView { ViewModel = wizard, Dock = DockStyle.Fill };
            using (var form = new Form { Controls = { view } })
            {
                form.Show();
                // Fail switches to the failure page; exactly one PageView must be present, and it
                // must be a FailedPageView.
                wizard.Fail(new IOException("The export folder cannot be written."));
                Assert.IsType<FailedPageView>(Assert.Single(view.Controls.OfType<Garvanex.ArchiveBackupWizard.PageView>()));

                // The Restart button is found by its text among every control in the form and
                // clicked.
                ConsoleTestSession.AllControls(form).OfType<DevExpress.XtraEditors.SimpleButton>().Single(x => x.Text == "Restart").PerformClick();

                // After Restart, the only page shown is channel selection again.
                Assert.IsType<ChannelSelectionPageView>(Assert.Single(view.Controls.OfType<Garvanex.ArchiveBackupWizard.PageView>()));
            }
        }

        [Fact]
        public void Archive_backup_login_goes_on_when_the_server_answers_before_the_progress_window_shows()
        {
            // shown records the first dialog control other than the progress window; hung is set
            // if the progress window is still open after five seconds.
            Control shown = null;
            var hung = false;
            // A Windows Forms timer ticks on the UI message loop, so it fires while the progress
            // dialog runs modally.
            var timer = new System.Windows.Forms.Timer { Interval = 5000 };
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = (s, e) =>
            {
                // For the marquee progress view, the handler sleeps one second so the server
                // answers before the window has a handle. It then arms the timer, which closes the
                // form and sets hung. Any other dialog is recorded and cancelled.
                var control = (e.Form as ViewDialog)?.Control;
                if (control is Garvanex.Views.MarqueeProgressView)
                {
                    // The server answers while the progress window has no handle yet.
                    System.Threading.Thread.Sleep(1000);
                    timer.Tick += (o, a) => { timer.Stop(); hung = true; e.Form.Close(); };
                    timer.Start();
                    return;
                }
                shown = control;
                // Cancelling keeps the dialog off screen, so Start can return to the test.
                e.Cancel = true;
            };
            DialogUtils.DialogShowing += handler;
            try
            {
                // Logs in and shows its dialogs; the call returns once they are done.
                new ArchiveBackupApplication().Start("localhost", "admin", "");
            }
            finally
            {
                DialogUtils.DialogShowing -= handler;
                timer.Dispose();
            }

            // hung stays false only if the progress window closed on its own before the timer
            // fired; the next dialog must be the archive backup view.
            Assert.False(hung);
            Assert.IsType<ArchiveBackupDialogView>(shown);
        }

        /// <summary>
        /// Set by NewWizard and released by Dispose after each test; it stays null in tests that do
        /// not use the wizard.
        /// </summary>
        private UiThreadContext _wizardThread;

        public void Dispose()
        {
            _wizardThread?.Dispose();
        }

        /// <summary>Runs the wizard's work on this thread until <paramref name="done"/> holds.</summary>
        private static void Pump(Func<bool> done)
        {
            // Pump returns false if done never holds within its limit, which fails the test with
            // the given message.
            Assert.True(UiThreadContext.Pump(done, 60), "The wizard did not finish.");
        }

        private BackupRestoreViewModel NewWizard(FlowKind flowKind)
        {
            // The context is kept in the field so Dispose can release it once the test ends.
            _wizardThread = new UiThreadContext();
            return new BackupRestoreViewModel(flowKind);
        }

        /// <summary>
        /// Reads every object of type User through its own connection and counts those with the
        /// given title.
        /// </summary>
        private static int UserCount(string title)
        {
            using (var connection = GarvanexConnection.CreateConnection("localhost", "admin", "", false))
            {
                connection.ConnectSynchronously();
                var request = new ObjectRequest();
                request.Add(CSObjectTypes.User, 0);
                return connection.DataManager.GetObjects(request).GetCsObjects<User>().Count(x => x.Title == title);
            }
        }

        [Fact]
        public void Backup_then_restore_through_the_wizard()
        {
            // A unique .lxb name in the backup directory, so restore points of earlier runs cannot
            // match it.
            var backupFile = Path.Combine(InformationHelper.GetBackupDirectory(), "test-" + Guid.NewGuid().ToString("N") + ".lxb");
            var title = "after backup " + Guid.NewGuid().ToString("N");

            // The first Next starts the backup. Pump waits for step 2 or a change of flow, so a
            // failure also ends the wait, and the following asserts tell the two apart.
            var wizard = NewWizard(FlowKind.Backup);
            wizard.Backup.Filename = backupFile;
            wizard.ExecuteNextCommand();
            Pump(() => wizard.CurrentStepIndex == 2 || wizard.FlowKind != FlowKind.Backup);
            Assert.Equal(FlowKind.Backup, wizard.FlowKind);
            Assert.True(System.IO.File.Exists(backupFile));

            using (var connection = GarvanexConnection.CreateConnection("localhost", "admin", "", false))
            {
                connection.ConnectSynchronously();
                var request = new UpdateRequest();
                // Id -1 marks the user as new. It is added after the backup, so the restore is
                // expected to remove it.
                request.Add(new User { Id = -1, Title = title, Enabled = true }.ToUpdateRequestObject());
                Assert.Equal(0, connection.DataManager.UpdateObjects(request).ErrorCode);
            }
            Assert.Equal(1, UserCount(title));

            // The restore point is the one the user focuses in the folder's list.
            wizard.Restart(FlowKind.Restore);
            var points = wizard.Restore.RestorePointsViewModel;
            var point = points.Items.Single(x => x.Path == backupFile);
            // The new backup must be found with status Ok before it is focused as the point to
            // restore.
            Assert.Equal(RestorePointStatus.Ok, point.Status);
            points.Current = point;

            // The first Next moves past the point list; CanRestore2 must then hold before the
            // second Next starts the restore, which Pump waits on until step 3.
            wizard.ExecuteNextCommand();
            Assert.True(wizard.Restore.CanRestore2());
            wizard.ExecuteNextCommand();
            Pump(() => wizard.CurrentStepIndex == 3 || wizard.FlowKind != FlowKind.Restore);
            Assert.Equal(FlowKind.Restore, wizard.FlowKind);
            // The user added after the backup is gone, so the restore brought back the data as it
            // was when backed up.
            Assert.Equal(0, UserCount(title));
        }

        [Fact]
        public void Failed_backup_shows_the_failure_page()
        {
            // A plain file named "file" takes the place of a folder, so a backup path beneath it
            // cannot be written.
            var notAFolder = Path.Combine(_folder, "file");
            System.IO.File.WriteAllText(notAFolder, "x");

            var wizard = NewWizard(FlowKind.Backup);
            var view = new Garvanex.Views.Wizards.WizardDialogView { ViewModel = wizard, Dock = DockStyle.Fill };
            using (var form = new Form { Controls = { view } })
            {
                form.Show();
                wizard.Backup.Filename = Path.Combine(notAFolder, "backup.lxb");
                wizard.ExecuteNextCommand();
                // Waiting also ends on step 2, so a backup that succeeds makes the following
                // assert fail instead of timing out.
                Pump(() => wizard.FlowKind == FlowKind.BackupFailed || wizard.CurrentStepIndex == 2);

                Assert.Equal(FlowKind.BackupFailed, wizard.FlowKind);
                Assert.NotEqual(0, wizard.ErrorCode);
                // The failure must have a nonzero error code and be shown as the single
                // BackupFailedView page.
                Assert.IsType<BackupFailedView>(Assert.Single(view.Controls.OfType<BackupRestorePageView>()));
            }
        }

        [Fact]
        public void BackupAsksBeforeOverwritingAFileTypedAfterTheChosenOne()
        {
            var chosen = Path.Combine(_folder, "chosen.lxb");
            var typed = Path.Combine(_folder, "typed.lxb");
            System.IO.File.WriteAllText(chosen, "chosen");
            System.IO.File.WriteAllText(typed, "typed");
            var wizard = NewWizard(FlowKind.Backup);
            // The save dialog: the chosen file's name, Save, then OK to its own overwrite question.
            EventHandler idle = (s, e) =>
            {
                // Runs on each idle moment of the save dialog's loop. It clicks OK in a
                // MessageBoxForm; otherwise, in a form with a Save button and an editable combo
                // box, it types the chosen path and clicks Save.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    var controls = ConsoleTestSession.AllControls(form);
                    // Replace removes the "&" mnemonic marker from the button text before
                    // comparing.
                    var save = controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == "Save");
                    var ok = form.GetType().Name == "MessageBoxForm" ? controls.OfType<Button>().FirstOrDefault(x => x.Text == "OK") : null;
                    if (ok != null)
                        ok.PerformClick();
                    else if (save != null && controls.OfType<ComboBox>().Any(x => x.DropDownStyle != ComboBoxStyle.DropDownList))
                    {
                        var name = controls.OfType<ComboBox>().First(x => x.DropDownStyle != ComboBoxStyle.DropDownList);
                        // Once the box holds the chosen path, later idle calls do not type or
                        // click again.
                        if (name.Text != chosen)
                        {
                            name.Text = chosen;
                            save.PerformClick();
                        }
                    }
                }
            };
            Application.Idle += idle;
            try
            {
                // Shows the save dialog modally; the idle handler runs inside its message loop.
                wizard.Backup.SelectFileCommand.Execute(null);
            }
            finally
            {
                Application.Idle -= idle;
            }
            Assert.Equal(chosen, wizard.Backup.Filename);

            var asked = new List<string>();
            // Records the text of every message box, answers No and cancels the showing, so
            // nothing appears on screen.
            EventHandler<DialogUtils.DialogShowingEventArgs> showing = (s, e) =>
            {
                var message = (Garvanex.Views.GarvanexMessageBoxViewModel)((ViewDialog)e.Form).ViewModel;
                asked.Add(message.Info);
                message.DialogResult = DialogResult.No;
                e.Cancel = true;
            };
            DialogUtils.DialogShowing += showing;
            try
            {
                // The typed file already exists, so Next must ask before overwriting it.
                wizard.Backup.Filename = typed;
                wizard.ExecuteNextCommand();
            }
            finally
            {
                DialogUtils.DialogShowing -= showing;
            }
            // Exactly one question, naming typed.lxb; the No answer keeps the wizard on step 0 and
            // leaves the file's contents as they were.
            Assert.Contains("typed.lxb", Assert.Single(asked));
            Assert.Equal(0, wizard.CurrentStepIndex);
            Assert.Equal("typed", System.IO.File.ReadAllText(typed));
        }

        [Fact]
        public void Backup_of_another_format_is_not_restorable()
        {
            // A succeeded result with version "0.1" and one configuration file must be marked
            // NotCompatible and not applicable.
            var point = new RestorePointGridItem(new BackupResultData
            {
                Succeeded = true,
                Path = Path.Combine(_folder, "old.lxb"),
                Version = "0.1",
                Files = { new BackupFileData { Group = BackupFileGroup.Configuration, Name = "configuration" } }
            });

            Assert.Equal(RestorePointStatus.NotCompatible, point.Status);
            Assert.False(point.IsApplicable);
        }

        [Fact]
        public void Channels_of_devices_of_one_title_are_exported_into_folders_of_their_own()
        {
            ArchiveBackupTracks tracks;
            // Two new devices with the same title "Camera", temporary ids -1 and -2, both under
            // the console session's server.
            using (var console = new ConsoleTestSession())
            {
                var request = new UpdateRequest();
                foreach (var id in new[] { -1, -2 })
                    request.Add(new Device { Id = id, Title = "Camera", ModelId = 2, ParentId = console.Session.Server.Id, ServerId = console.Session.Server.Id, Host = "localhost" }.ToUpdateRequestObject());
                Assert.Equal(0, console.Connection.DataManager.UpdateObjects(request).ErrorCode);
                // The backup resources are read while the console session is open and used after
                // it is disposed.
                tracks = console.Connection.DataManager.Do(x => x.GetUserBackupResourses());
            }
            // The tool's own steps, as the download page takes them.
            var session = StartSession(tracks, _folder, null);
            Assert.Equal(0, session.GetStatiscticsAsync().Result.hResult);
            session.PrepareForDownload();
            Assert.Equal(ArchiveBackup.SessionProgressStatus.Created, session.CreateFilesAsync().Result.Status);
            // Two "Camera_*" folders, one for each device, so channels of devices with the same
            // title are not merged into one folder.
            Assert.Equal(2, Directory.GetDirectories(_folder, "Camera_*", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void Channel_of_a_device_made_in_the_consoles_device_editor_is_offered_for_backup()
        {
            using (var console = new ConsoleTestSession())
            {
                // The resources the main window has read by the time a dialog opens.
                console.Session.DataReader.GetData<Resource>();
                var editor = (Garvanex.Shell.Views.DetailViews.Device.DeviceViewModel)ConsoleTestSession.OpenNewEditor(CSObjectTypes.Device).ViewModel;
                editor.DeviceDetailViewModel.Title = "Gate";
                // Hooked to Shown, so the model "ONVIF camera" is chosen and the selector closed
                // with true only once the dialog is on screen.
                EventHandler<Garvanex.Infrastructure.Bindings.DialogUtils.DialogShowingEventArgs> pick = (s, e) => e.Form.Shown += (s2, e2) =>
                {
                    var control = ((Garvanex.Infrastructure.Bindings.ViewDialog)e.Form).Control;
                    var models = (Garvanex.Shell.Views.Common.ModelSelectorViewModel)((Garvanex.Infrastructure.Bindings.IView)((Garvanex.Views.ViewWrapper)control).View).ViewModel;
                    models.Current = models.Items.First(m => m.Title == "ONVIF camera");
                    ((Garvanex.Infrastructure.Bindings.DialogViewModel)((Garvanex.Infrastructure.Bindings.IDialogView)control).DialogViewModel).Close(true);
                };
                Garvanex.Infrastructure.Bindings.DialogUtils.DialogShowing += pick;
                editor.DeviceDetailViewModel.SelectDeviceModelCommand.Execute(null);
                // The handler is removed right after the command, so later dialogs are not
                // answered.
                Garvanex.Infrastructure.Bindings.DialogUtils.DialogShowing -= pick;
                ((Garvanex.Shell.Views.DetailViews.Device.NetworkPageDetailViewModel)editor.PageViewModelInfos[Garvanex.Shell.Views.DetailViews.PageViewType.DeviceNetwork].ViewModel).Host = "localhost";
                // ApplyChanges(false) saves the new device; it must succeed before the backup
                // resources are read.
                Assert.True(editor.ApplyChanges(false));

                var tracks = console.Connection.DataManager.Do(x => x.GetUserBackupResourses());
                var wizard = new ArchiveBackupViewModel(new Garvanex.ArchiveBackupWizard.ArchiveBackupSession(tracks, "admin", "", "localhost"));
                // Single requires the new device's channel to be the only track offered; selecting
                // it must enable Next.
                wizard.ChannelSelection.ItemTable.Items.Single(x => x.ItemType == ItemType.Track).IsSelected = true;
                Assert.True(wizard.NextCommand.CanExecute(null));
            }
        }
    }
}
