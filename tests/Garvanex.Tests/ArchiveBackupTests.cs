using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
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
    public class ArchiveBackupTests
    {
        private readonly string _folder;

        public ArchiveBackupTests()
        {
            _folder = Path.Combine(Path.GetTempPath(), "garvanex-archive-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(LocalServer.StoreEnvironmentVariable)))
                Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, Path.Combine(_folder, "server.store"));
        }

        private static ArchiveBackupTracks Tracks()
        {
            var tracks = new ArchiveBackupTracks();
            tracks.Servers.Add(new ArchiveBackupServer { Id = 101, Title = "Local", ConnectionData = "localhost" });
            tracks.ArchiveTracks.Add(new ArchiveBackupTrack { Id = Guid.NewGuid().ToString(), Title = "Entrance", ServerId = 101 });
            return tracks;
        }

        /// <summary>Statistics, then the chosen tracks' files downloaded into the chosen folder.</summary>
        private static Garvanex.ArchiveBackupWizard.ArchiveBackupSession Download(string folder, string password)
        {
            var tracks = Tracks();
            var session = new Garvanex.ArchiveBackupWizard.ArchiveBackupSession(tracks, "admin", "", "localhost");
            var data = new Garvanex.ArchiveBackupWizard.Data();
            data.CreateItems(tracks);
            foreach (var track in data.Channels.SelectMany(x => x.Tracks))
                track.IsSelected = true;

            session.StartTime = DateTime.UtcNow.AddMinutes(-10);
            session.EndTime = DateTime.UtcNow;
            session.ExportFolder = folder;
            session.ArchivePassword = password;
            session.InitializeSession(data);

            var statistics = session.GetStatiscticsAsync().Result;
            Assert.Equal(0, statistics.hResult);
            Assert.True(statistics.TotalSize > 0);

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

            Download(export, null);

            Assert.NotEmpty(Directory.GetFiles(export, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void Saved_archive_backup_task_is_offered_again()
        {
            var export = Path.Combine(_folder, "export");
            Directory.CreateDirectory(export);
            var session = Download(export, null);

            Assert.True(session.SaveTask());
            var task = Garvanex.ArchiveBackupWizard.ArchiveBackupSession.LoadArchiveBackupTask();
            Garvanex.ArchiveBackupWizard.ArchiveBackupSession.RemoveTask();

            Assert.NotNull(task);
            Assert.Equal(export, task.ExportFolder);
            Assert.Equal("localhost", task.Server);
            Assert.Single(task.ArchiveBackupTracks.ArchiveTracks);
        }

        [Fact]
        public void Wrong_password_of_a_resumed_archive_backup_is_refused()
        {
            var export = Path.Combine(_folder, "export");
            Directory.CreateDirectory(export);
            var session = Download(export, "secret");
            string hint;

            Assert.False(ArchiveBackup.ArchiveBackupSession.IsEncryptionPasswordValid(export, SerializedProgress(session), "wrong", out hint));
            Assert.True(ArchiveBackup.ArchiveBackupSession.IsEncryptionPasswordValid(export, SerializedProgress(session), "secret", out hint));
        }

        private static string SerializedProgress(Garvanex.ArchiveBackupWizard.ArchiveBackupSession session)
        {
            // The task file holds the session's progress as the download engine serializes it.
            Assert.True(session.SaveTask());
            var task = Garvanex.ArchiveBackupWizard.ArchiveBackupSession.LoadArchiveBackupTask();
            Garvanex.ArchiveBackupWizard.ArchiveBackupSession.RemoveTask();
            return task.Progress;
        }

        /// <summary>Runs the wizard's work on this thread's message loop until <paramref name="done"/> holds.</summary>
        private static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "The wizard did not finish.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static BackupRestoreViewModel NewWizard(FlowKind flowKind)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            return new BackupRestoreViewModel(flowKind);
        }

        [Fact]
        public void Backup_of_another_format_is_not_restorable()
        {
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

    }
}
