/*
 * Runs one archive backup job and keeps its settings: login, server, time range, export folder and
 * archive password. The constructors store those settings and fill in server connection data.
 * InitializeSession or the restoring constructor must create the inner backup session before any
 * other operation, because every operation works on that session. Statistics, file creation and
 * download each run on a worker thread through RunAndWaitTaskAsync, which allows one operation at
 * a time and records which kind is running. UpdateProgress polls the session and raises Updated.
 * SaveTask, LoadArchiveBackupTask and RemoveTask keep the job in an XML file so the restoring
 * constructor can resume it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;

namespace Garvanex.ArchiveBackupWizard
{
    public sealed class ArchiveBackupSession
    {
        private const string PORTABLE_PLAYER_DIRECTORY = "PortablePlayer";
        /// <summary>
        /// File name of the saved job, resolved inside ConfigurationDirectory.GetDir() by SaveTask,
        /// RemoveTask and LoadArchiveBackupTask.
        /// </summary>
        private static readonly string _file = "backupTask.xml";
        private readonly string _password;
        private readonly string _server;
        private readonly CentralServer.ArchiveBackupTracks ArchiveBackupTracks;
        private readonly string _username;
        public readonly bool Restored;
        /// <summary>
        /// By default the range covers the 24 hours before the object was created, converted with
        /// FromUiToServerTime like StartTime below.
        /// </summary>
        public DateTime EndTime = ConversionHelpers.FromUiToServerTime(DateTime.Now);
        public string ExportFolder = "";
        private string Filename;
        /// <summary>
        /// Volatile so that a read of IsBusy on another thread sees the latest value set by
        /// RunAndWaitTaskAsync.
        /// </summary>
        private volatile bool _isBusy;
        private ClientPogress _progress;
        private ArchiveBackup.ArchiveBackupSession _session;
        public DateTime StartTime = ConversionHelpers.FromUiToServerTime(DateTime.Now.AddHours(-24));
        private TaskKind _taskKind;
        public bool IncludePortablePlayer;
        public string ArchivePassword;
        public string ArchivePasswordHint;

        public ArchiveBackupSession
            (CentralServer.ArchiveBackupTracks archiveBackupTracks,
            string user, string pass, string server)
        {
            this.ArchiveBackupTracks = archiveBackupTracks;
            _username = user;
            _password = pass;
            _server = server;

            // Runs after the fields are set because it copies _server into the server list.
            UpdateLoginInfo();
        }

        public ArchiveBackupSession
            (CentralServer.ArchiveBackupTracks archiveBackupTracks,
            ArchiveBackupTask task, string user, string pass, string server, string archievePass)
            : this(archiveBackupTracks, user, pass, server)
        {
            // The resumed job's state comes from the saved progress, not from InitializeSession.
            // The delegated constructor has already run, so _username, _password and the server
            // data are set here.
            Restored = true;
            _session = new ArchiveBackup.ArchiveBackupSession();

            ExportFolder = task.ExportFolder;
            StartTime = task.StartTime;
            EndTime = task.EndTime;

            _session.SetLogin(_username, _password);
            _session.SetPath(ExportFolder);
            _session.SetEncryptionPassword(archievePass);
            // Loads the serialized progress that SaveTask took from GetSerializedProgress, so the
            // session continues where the saved job stopped.
            _session.SetSerializedProgress(task.Progress);
        }

        public ClientPogress Progress
        {
            get { return _progress; }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
        }

        /// <summary>
        /// Returns the byte size of the PortablePlayer folder next to the executing assembly. Any
        /// exception, such as a missing folder, gives 0.
        /// </summary>
        public long CalculatePortablePlayerSize()
        {
            try
            {
                var directory = Path.Combine(
                    ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()),
                    PORTABLE_PLAYER_DIRECTORY);
                return Misc.CalculateDirectorySize(directory);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Each server with Id 101, or with empty ConnectionData, gets the session's server
        /// address. GetArchiveBackupTracks later matches tracks against ConnectionData, so it must
        /// be filled first.
        /// </summary>
        private void UpdateLoginInfo()
        {
            foreach (var s in ArchiveBackupTracks.Servers)
            {
                if (s.Id == 101 || string.IsNullOrEmpty(s.ConnectionData))
                {
                    s.ConnectionData = _server;
                }
            }
        }

        /// <summary>
        /// Asks for a stop only if the status is not already Stopping or Stopped. With wait set,
        /// this call blocks until the status becomes Stopped.
        /// </summary>
        public void Stop(bool wait = true)
        {
            var progress = _session.GetProgress();
            if (progress.Status != ArchiveBackup.SessionProgressStatus.Stopping &&
                progress.Status != ArchiveBackup.SessionProgressStatus.Stopped)
            {
                _session.RequestStop();
            }

            if (wait)
            {
                WaitForConditionAsync(_session, x => x.Status == ArchiveBackup.SessionProgressStatus.Stopped).Wait();
            }
        }

        private static Task<ArchiveBackup.SessionProgress> WaitForConditionAsync(ArchiveBackup.ArchiveBackupSession session, Func<ArchiveBackup.SessionProgress, bool> condition)
        {
            // Runs the blocking poll on a pool thread, then returns the progress read after the
            // condition was met.
            return Task.Factory.StartNew(() =>
            {
                WaitForCondition(session, condition);
                var result = session.GetProgress();
                return result;
            });
        }

        private static void WaitForCondition(ArchiveBackup.ArchiveBackupSession session, Func<ArchiveBackup.SessionProgress, bool> condition)
        {
            var result = session.GetProgress();
            if (condition(result)) return;

            // The event is only used as a timed wait. Each WaitOne(250) times out and returns
            // false, so the loop polls again. Once the condition holds, Set makes the next WaitOne
            // return true at once, and the loop ends.
            using (var manualResetEvent = new ManualResetEvent(false))
            {
                // special kind of Sleep with ability to be interrupted
                while (!manualResetEvent.WaitOne(250))
                {
                    result = session.GetProgress();

                    if (condition(result))
                        manualResetEvent.Set();
                }
            }
        }

        public async Task<ArchiveBackup.SessionProgress> CreateFilesAsync()
        {
            // The argument creates and starts the worker task before RunAndWaitTaskAsync runs.
            var result = await RunAndWaitTaskAsync(
                CreateFilesAsync(_session),
                TaskKind.Session);

            return result;
        }

        public async Task<ArchiveBackup.SessionProgress> CopyPortablePlayerAsync()
        {
            var result = await RunAndWaitTaskAsync(
                CopyPortablePlayerAsync(_session),
                TaskKind.CopyPortablePlayer);

            return result;
        }

        /// <summary>
        /// When IncludePortablePlayer is false, or the source folder does not exist, this returns
        /// an empty progress without copying anything.
        /// </summary>
        private async Task<ArchiveBackup.SessionProgress> CopyPortablePlayerAsync
            (ArchiveBackup.ArchiveBackupSession session)
        {
            if (!IncludePortablePlayer)
            {
                return new ArchiveBackup.SessionProgress();
            }

            try
            {
                return await Task.Factory.StartNew<ArchiveBackup.SessionProgress>(() =>
                {
                    var source = Path.Combine(
                        ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()),
                        PORTABLE_PLAYER_DIRECTORY);
                    // Path.Combine with a single argument gives ExportFolder itself, so the player
                    // files go straight into the export folder.
                    var destination = Path.Combine(ExportFolder);

                    if (!Directory.Exists(source))
                    {
                        return new ArchiveBackup.SessionProgress();
                    }

                    Misc.CopyFilesRecursively(source, destination);

                    return new ArchiveBackup.SessionProgress();
                });
            }
            catch (Exception ex)
            {
                // An exception thrown on the worker comes back through the await and is caught
                // here. Its HResult is passed back in the progress instead of being thrown.
                return new ArchiveBackup.SessionProgress {hResult = ex.HResult};
            }
        }

        public async Task<ArchiveBackup.SessionProgress> DownloadAsync()
        {
            var result = await RunAndWaitTaskAsync(
                DownloadAsync(_session),
                TaskKind.Session);

            return result;
        }

        public async Task<ArchiveBackup.SessionProgress> GetStatiscticsAsync()
        {
            var result = await RunAndWaitTaskAsync(
                GetStatiscticsAsync(_session),
                TaskKind.Session);

            return result;
        }

        /// <summary>
        /// Throws InvalidOperationException if another operation is still marked busy. While the
        /// task runs, _taskKind is readable by UpdateProgress. The finally block clears both flags
        /// even when the task faults, so a failed operation does not leave the session blocked.
        /// </summary>
        private async Task<ArchiveBackup.SessionProgress> RunAndWaitTaskAsync
            (Task<ArchiveBackup.SessionProgress> task, TaskKind taskKind)
        {
            if (_isBusy)
                throw new InvalidOperationException();

            try
            {
                _isBusy = true;
                _taskKind = taskKind;
                await task;

                // The task has already completed, so Result returns at once without blocking.
                return task.Result;
            }
            finally
            {
                _isBusy = false;
                _taskKind = TaskKind.None;
            }
        }

        private static Task<ArchiveBackup.SessionProgress> CreateFilesAsync(ArchiveBackup.ArchiveBackupSession session)
        {
            return Task<ArchiveBackup.SessionProgress>.Factory.StartNew(() =>
            {
                // Each operation follows the same pattern: send the request, block the worker
                // thread until the session reports the end, then read the final progress.
                session.RequestCreateFiles();
                session.WaitForOperationEnd();
                var result = session.GetProgress();

                return result;
            });
        }

        private static Task<ArchiveBackup.SessionProgress> DownloadAsync(ArchiveBackup.ArchiveBackupSession session)
        {
            return Task<ArchiveBackup.SessionProgress>.Factory.StartNew(() =>
            {
                session.RequestDownload();
                session.WaitForOperationEnd();
                var result = session.GetProgress();

                return result;
            });
        }

        private static Task<ArchiveBackup.SessionProgress> GetStatiscticsAsync(ArchiveBackup.ArchiveBackupSession session)
        {
            var task = Task<ArchiveBackup.SessionProgress>.Factory.StartNew(() =>
            {
                session.RequestStatistic();

                session.WaitForOperationEnd();

                var result = session.GetProgress();
                return result;
            });

            return task;
        }

        /// <summary>
        /// Removes whole tracks that are not selected, skipping their streams. In selected tracks,
        /// it removes only the streams that are not selected. Nothing is added back, so selections
        /// can only shrink the session after InitializeSession.
        /// </summary>
        public void UpdateSelection(Data data)
        {
            foreach (var channel in data.Channels)
            {
                foreach (var track in channel.Tracks)
                {
                    if (!track.IsSelected)
                    {
                        _session.RemoveTrack(track.Server, track.Channel.Guid);
                        continue;
                    }

                    foreach (var stream in track.Streams)
                    {
                        if (!stream.IsSelected)
                        {
                            _session.RemoveStream(stream.Track.Server, stream.StreamId);
                        }
                    }
                }
            }
        }

        public void InitializeSession(Data sourceData)
        {
            // Any earlier session is disposed so that only one is active. _progress is cleared
            // below so stale figures are not shown.
            if (_session != null)
            {
                _session.Dispose();
            }

            _session = new ArchiveBackup.ArchiveBackupSession();

            _session.SetPath(ExportFolder);
            _session.SetLogin(_username, _password);

            // Only Track objects from the source data are used to filter the tracks. The filtered
            // set and the time range go to the new session.
            var archiveBackupTracks = GetArchiveBackupTracks(sourceData.Objects.OfType<Track>().ToList());

            _session.SetArchiveBackupTracks(archiveBackupTracks, StartTime, EndTime);
            _progress = null;
        }

        /// <summary>
        /// Applies the current folder, archive password and hint just before a download, because
        /// these can change after InitializeSession.
        /// </summary>
        public void PrepareForDownload()
        {
            _session.SetPath(ExportFolder);
            _session.SetEncryptionPassword(ArchivePassword);
            _session.SetEncryptionPasswordHint(ArchivePasswordHint);
        }

        /// <summary>
        /// Builds a new track set that keeps every server but only the selected archive tracks. A
        /// track matches when its channel Guid equals the archive track Id and its server equals
        /// that server's ConnectionData. Single throws if there is no match or more than one. The
        /// dictionary throws on a duplicate server Id or an unknown ServerId.
        /// </summary>
        private CentralServer.ArchiveBackupTracks GetArchiveBackupTracks(IList<Track> tracks)
        {
            var servers = ArchiveBackupTracks.Servers.ToDictionary(x => x.Id, x => x);

            var result = new CentralServer.ArchiveBackupTracks();

            foreach (var server in ArchiveBackupTracks.Servers)
            {
                result.Servers.Add(server);
            }

            foreach (var archiveTrack in ArchiveBackupTracks.ArchiveTracks)
            {
                var track = tracks.Single(x =>
                    x.Channel.Guid == archiveTrack.Id &&
                    x.Server == servers[archiveTrack.ServerId].ConnectionData);

                if (track.IsSelected)
                {
                    result.ArchiveTracks.Add(archiveTrack);
                }
            }

            return result;
        }

        public CentralServer.ArchiveBackupTracks GetArchiveBackupTracks()
        {
            return ArchiveBackupTracks;
        }

        public event EventHandler<SessionProgressEventArgs> Updated;

        public void UpdateProgress()
        {
            // Copied to a local so that the null check and the call use the same instance even if
            // InitializeSession replaces _session on another thread.
            var session = _session;
            if (session == null)
            {
                throw new InvalidOperationException("No session");
            }

            var progress = session.GetProgress();
            _progress = new ClientPogress
            {
                hResult = progress.hResult,
                ProcessedSize = progress.ProcessedSize,
                Status = progress.Status,
                Streams = progress.Streams,
                TotalSize = progress.TotalSize,
                Tracks = progress.Tracks,
                TaskKind = _taskKind
            };

            // Copying the portable player never goes through the session, so the session's status
            // says nothing about it. For that kind the status is set to Completed.
            if (_taskKind == TaskKind.CopyPortablePlayer)
            {
                _progress.Status = ArchiveBackup.SessionProgressStatus.Completed;
            }

            var e = new SessionProgressEventArgs(_progress);

            OnUpdated(e);
        }

        public ArchiveBackup.SessionProgress GetProgress()
        {
            var session = _session;
            if (session == null)
            {
                throw new InvalidOperationException("No session");
            }

            var result = session.GetProgress();
            return result;
        }

        private void OnUpdated(SessionProgressEventArgs e)
        {
            // Copying the delegate to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a null invocation.
            var handler = Updated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns false if no session exists, or if the file cannot be written. Any I/O exception
        /// is swallowed. The saved job holds the username, server, times, folder, serialized
        /// progress and the full track set.
        /// </summary>
        public bool SaveTask()
        {
            if (_session == null)
            {
                return false;
            }

            var serializedProgress = _session.GetSerializedProgress();

            var archiveTask = new ArchiveBackupTask
            {
                Username = _username,
                Server = _server,
                StartTime = StartTime,
                EndTime = EndTime,
                ExportFolder = ExportFolder,
                Progress = serializedProgress,
                ArchiveBackupTracks = ArchiveBackupTracks
            };

            var serializedBackupTask = archiveTask.SerializeXml();
            try
            {
                var path = Path.Combine(ConfigurationDirectory.GetDir(), _file);
                // Creates the configuration folder if needed. If it already exists, this does
                // nothing.
                Directory.CreateDirectory(ConfigurationDirectory.GetDir());
                System.IO.File.WriteAllText(path, serializedBackupTask);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns true both when the file was deleted and when there was none. It returns false
        /// only if an exception occurred.
        /// </summary>
        public static bool RemoveTask()
        {
            var dir = ConfigurationDirectory.GetDir();
            var path = Path.Combine(dir, _file);

            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns null for a blank directory, a missing file, or any read or XML deserialization
        /// failure, so callers need only check for null.
        /// </summary>
        public static ArchiveBackupTask LoadArchiveBackupTask()
        {
            string dir = ConfigurationDirectory.GetDir();
            if (string.IsNullOrWhiteSpace(dir))
                return null;

            string path = Path.Combine(dir, _file);
            if (!System.IO.File.Exists(path))
                return null;

            try
            {
                string serializedBackupTask = System.IO.File.ReadAllText(path);
                var archiveBackupTask = serializedBackupTask.DeserializeXml<ArchiveBackupTask>();
                return archiveBackupTask;
            }
            catch
            {
            }
            return null;
        }

        #region Nested type: SessionProgressEventArgs

        public class SessionProgressEventArgs : EventArgs
        {
            private readonly ClientPogress _progress;

            public SessionProgressEventArgs(ClientPogress progress)
            {
                _progress = progress;
            }

            public ClientPogress Progress
            {
                get { return _progress; }
            }
        }

        #endregion

        /// <summary>
        /// The folder is computed once and cached in _dir, and it is computed again only while _dir
        /// is null or empty. It is LocalApplicationData, extended with the company name and product
        /// name when the entry assembly (or this assembly) has a company name.
        /// </summary>
        internal static class ConfigurationDirectory
        {
            private static string _dir;
            private static FileVersionInfo _versionInfo;

            public static string GetDir()
            {
                if (String.IsNullOrEmpty(_dir))
                {
                    _versionInfo = FileVersionInfo.GetVersionInfo((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
                    _dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                    // Spaces in the company name become underscores, so "My Company" becomes
                    // "My_Company". The product name gets a trailing backslash.
                    if (!String.IsNullOrEmpty(_versionInfo.CompanyName))
                        _dir = Path.Combine(_dir, _versionInfo.CompanyName.Replace(" ", "_"),
                            _versionInfo.ProductName + @"\");
                }

                return _dir;
            }
        }
    }
}
