// Stand-in for the archive-download engine ArchiveBackup: a session that exports the archive of
// the given tracks and time range into a folder. No recording server is asked: a track's streams
// and their sizes follow from the time range (one frame a second at a fixed size per stream type),
// and only tracks whose server is this machine are reachable. Statistics, file creation and
// download each run on a thread of their own; GetProgress reports where they are, and the
// serialized progress lets a later session go on where this one stopped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using CentralServer;

namespace ArchiveBackup
{
    public sealed partial class ArchiveBackupSession : IDisposable
    {
        private const int ChunkSize = 32 * 1024;
        private const int ChunkDelayMs = 5;
        private const int StatisticDelayMs = 100;
        private const int KeyIterations = 10000;
        private const string MdatExtension = ".mdat";
        private const string MixtExtension = ".mixt";

        // HRESULT_FROM_WIN32(ERROR_CONNECTION_REFUSED)
        private const int ConnectionRefused = unchecked((int)0x800704C9);
        // E_FAIL
        private const int Failed = unchecked((int)0x80004005);

        private readonly object _lock = new object();
        private SessionProgress _progress = new SessionProgress();
        private Thread _worker;
        private bool _running;
        private volatile bool _stopRequested;

        private string _user;
        private string _loginPassword;
        private string _path;
        private string _password;
        private string _hint;
        private byte[] _salt;
        private DateTime _start;
        private DateTime _end;

        public ArchiveBackupSession()
        {
            _salt = new byte[16];
            using (var random = new RNGCryptoServiceProvider())
            {
                random.GetBytes(_salt);
            }
        }

        #region Settings

        public void SetLogin(string user, string password)
        {
            _user = user;
            _loginPassword = password;
        }

        public void SetPath(string path)
        {
            _path = path;
        }

        public void SetEncryptionPassword(string password)
        {
            _password = string.IsNullOrEmpty(password) ? null : password;
        }

        public void SetEncryptionPasswordHint(string hint)
        {
            _hint = string.IsNullOrEmpty(hint) ? null : hint;
        }

        /// <summary>
        /// Takes the tracks to export and the time range; the streams are found by RequestStatistic.
        /// </summary>
        public void SetArchiveBackupTracks(ArchiveBackupTracks tracks, DateTime start, DateTime end)
        {
            var servers = tracks.Servers.ToDictionary(x => x.Id, x => x.ConnectionData);

            lock (_lock)
            {
                ThrowIfBusy();

                // Whole seconds, so that every file holds whole frames.
                _start = new DateTime(start.Ticks - start.Ticks % TimeSpan.TicksPerSecond, start.Kind);
                _end = new DateTime(end.Ticks - end.Ticks % TimeSpan.TicksPerSecond, end.Kind);

                _progress = new SessionProgress();
                foreach (var track in tracks.ArchiveTracks)
                {
                    var server = servers[track.ServerId];
                    if (_progress.Tracks.Any(x => x.Guid == track.Id && x.Server == server))
                        continue;

                    _progress.Tracks.Add(new TrackProgress { Guid = track.Id, Title = track.Title, Server = server });
                }
            }
        }

        public void RemoveTrack(string server, string trackGuid)
        {
            lock (_lock)
            {
                _progress.Tracks.RemoveAll(x => x.Server == server && x.Guid == trackGuid);
                _progress.Streams.RemoveAll(x => x.Server == server && x.TrackGuid == trackGuid);
                Recount();
            }
        }

        /// <summary>
        /// The stream stays in the report, disabled: no files are made or downloaded for it.
        /// </summary>
        public void RemoveStream(string server, string streamId)
        {
            lock (_lock)
            {
                foreach (var stream in _progress.Streams.Where(x => x.Server == server && x.Id == streamId))
                {
                    stream.Enabled = false;
                }
                Recount();
            }
        }

        #endregion

        #region Operations

        public void RequestStatistic()
        {
            Start(SessionProgressStatus.Processing, CollectStatistic);
        }

        public void RequestCreateFiles()
        {
            Start(SessionProgressStatus.Creating, () => CreateFiles() ? SessionProgressStatus.Created : SessionProgressStatus.Stopped);
        }

        public void RequestDownload()
        {
            Start(SessionProgressStatus.Downloading, Download);
        }

        /// <summary>
        /// A running operation ends at its next step and the status goes through Stopping to
        /// Stopped; with nothing running the session is Stopped at once.
        /// </summary>
        public void RequestStop()
        {
            lock (_lock)
            {
                if (_running)
                {
                    _stopRequested = true;
                    _progress.Status = SessionProgressStatus.Stopping;
                }
                else
                {
                    _progress.Status = SessionProgressStatus.Stopped;
                }
            }
        }

        public void WaitForOperationEnd()
        {
            Thread worker;
            lock (_lock)
            {
                worker = _worker;
            }

            if (worker != null && worker != Thread.CurrentThread)
                worker.Join();
        }

        public SessionProgress GetProgress()
        {
            lock (_lock)
            {
                return _progress.Copy();
            }
        }

        public void Dispose()
        {
            RequestStop();
            WaitForOperationEnd();
        }

        private void ThrowIfBusy()
        {
            if (_running)
                throw new InvalidOperationException("Another operation of the session is running.");
        }

        private void Start(SessionProgressStatus status, Func<SessionProgressStatus> operation)
        {
            lock (_lock)
            {
                ThrowIfBusy();

                _running = true;
                _stopRequested = false;
                _progress.Status = status;
                _progress.hResult = 0;

                _worker = new Thread(() => Run(operation)) { IsBackground = true, Name = "ArchiveBackup " + status };
                _worker.Start();
            }
        }

        private void Run(Func<SessionProgressStatus> operation)
        {
            var result = SessionProgressStatus.Stopped;
            var hResult = 0;
            try
            {
                result = operation();
            }
            catch (Exception ex)
            {
                hResult = ex.HResult != 0 ? ex.HResult : Failed;
            }

            lock (_lock)
            {
                _progress.hResult = hResult;
                _progress.Status = hResult != 0 || _stopRequested ? SessionProgressStatus.Stopped : result;
                _stopRequested = false;
                _running = false;
            }
        }

        /// <summary>
        /// Asks each track's server for the streams recorded in the time range.
        /// </summary>
        private SessionProgressStatus CollectStatistic()
        {
            TrackProgress[] tracks;
            lock (_lock)
            {
                tracks = _progress.Tracks.ToArray();
            }

            foreach (var track in tracks)
            {
                if (_stopRequested)
                    return SessionProgressStatus.Stopped;

                lock (_lock)
                {
                    track.Status = TrackProgressStatus.Started;
                    track.hResult = 0;
                    _progress.Streams.RemoveAll(x => x.Server == track.Server && x.TrackGuid == track.Guid);
                    Recount();
                }

                Thread.Sleep(StatisticDelayMs);

                if (!IsThisMachine(track.Server))
                {
                    lock (_lock)
                    {
                        track.hResult = ConnectionRefused;
                        track.Status = TrackProgressStatus.None;
                    }
                    continue;
                }

                var streams = StreamTypes().Select((type, index) => new StreamProgress
                {
                    Id = track.Guid + "/" + type,
                    TrackGuid = track.Guid,
                    Server = track.Server,
                    Type = type,
                    Enabled = true,
                    TotalSize = Segments().Aggregate(0UL, (sum, x) => sum + FrameCount(x) * (ulong)FrameSize(index))
                }).ToList();

                lock (_lock)
                {
                    _progress.Streams.AddRange(streams);
                    track.Status = TrackProgressStatus.Completed;
                    Recount();
                }
            }

            return SessionProgressStatus.Processing;
        }

        /// <summary>
        /// Makes the files of every enabled stream: the index file whole and the data file empty.
        /// Files already made keep what they hold, as far as the progress says it was written.
        /// </summary>
        private bool CreateFiles()
        {
            if (string.IsNullOrEmpty(_path))
                throw new DirectoryNotFoundException("No export folder is set.");

            Directory.CreateDirectory(_path);

            lock (_lock)
            {
                foreach (var track in EnabledTracks())
                {
                    track.Status = TrackProgressStatus.None;
                }
            }

            foreach (var track in EnabledTracks())
            {
                lock (_lock)
                {
                    track.Status = TrackProgressStatus.Started;
                }

                foreach (var stream in EnabledStreams(track))
                {
                    var index = StreamIndex(stream.Type);
                    var offset = 0UL;

                    lock (_lock)
                    {
                        stream.hResult = 0;
                    }

                    foreach (var segment in Segments())
                    {
                        if (_stopRequested)
                            return false;

                        var size = FrameCount(segment) * (ulong)FrameSize(index);
                        var name = FileName(track, stream, segment.Item1);
                        FileProgress file;
                        lock (_lock)
                        {
                            file = stream.Files.FirstOrDefault(x => x.MdatFileName == name + MdatExtension);
                        }

                        try
                        {
                            var mdatPath = Path.Combine(_path, name + MdatExtension);
                            Directory.CreateDirectory(Path.GetDirectoryName(mdatPath));
                            File.WriteAllText(Path.Combine(_path, name + MixtExtension), IndexText(track, stream, segment, index, offset), new UTF8Encoding(false));

                            if (file == null)
                            {
                                using (File.Create(mdatPath))
                                {
                                }

                                lock (_lock)
                                {
                                    stream.Files.Add(new FileProgress
                                    {
                                        MdatFileName = name + MdatExtension,
                                        MixtFileName = name + MixtExtension,
                                        OffsetFrom = offset,
                                        OffsetTo = offset + size,
                                        TotalSize = size
                                    });
                                }
                            }
                            else
                            {
                                var length = File.Exists(mdatPath) ? (ulong)new FileInfo(mdatPath).Length : 0UL;
                                if (length == 0)
                                {
                                    using (File.Open(mdatPath, FileMode.OpenOrCreate))
                                    {
                                    }
                                }

                                lock (_lock)
                                {
                                    file.hResult = 0;
                                    file.ProcessedSize = Math.Min(file.ProcessedSize, length);
                                    Recount();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            lock (_lock)
                            {
                                stream.hResult = ex.HResult;
                                if (file != null)
                                    file.hResult = ex.HResult;
                            }
                            throw;
                        }

                        offset += size;
                    }
                }

                lock (_lock)
                {
                    track.Status = TrackProgressStatus.Completed;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the data files from where each one stopped.
        /// </summary>
        private SessionProgressStatus Download()
        {
            if (!CreateFiles())
                return SessionProgressStatus.Stopped;

            lock (_lock)
            {
                foreach (var track in EnabledTracks())
                {
                    track.Status = TrackProgressStatus.None;
                }
            }

            var key = _password == null ? null : DeriveKey(_password, _salt).Item1;
            var buffer = new byte[ChunkSize];

            foreach (var track in EnabledTracks())
            {
                lock (_lock)
                {
                    track.Status = TrackProgressStatus.Started;
                }

                foreach (var stream in EnabledStreams(track))
                {
                    var index = StreamIndex(stream.Type);
                    FileProgress[] files;
                    lock (_lock)
                    {
                        files = stream.Files.ToArray();
                    }

                    foreach (var file in files)
                    {
                        if (_stopRequested)
                            return SessionProgressStatus.Stopped;

                        if (file.ProcessedSize >= file.TotalSize)
                            continue;

                        var from = _start.AddSeconds((double)(file.OffsetFrom / (ulong)FrameSize(index)));
                        try
                        {
                            using (var content = new ArchiveContent(file.MdatFileName, from, FrameSize(index), track.Guid, index, key))
                            using (var output = new FileStream(Path.Combine(_path, file.MdatFileName), FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                var position = Math.Min(file.ProcessedSize, (ulong)output.Length);
                                // Bytes past the recorded progress may be half written: they are written again.
                                output.SetLength((long)position);
                                output.Position = (long)position;

                                while (position < file.TotalSize)
                                {
                                    if (_stopRequested)
                                        return SessionProgressStatus.Stopped;

                                    var count = (int)Math.Min((ulong)ChunkSize, file.TotalSize - position);
                                    content.Read(position, buffer, count);
                                    output.Write(buffer, 0, count);
                                    output.Flush();
                                    position += (ulong)count;

                                    lock (_lock)
                                    {
                                        file.ProcessedSize = position;
                                        Recount();
                                    }

                                    Thread.Sleep(ChunkDelayMs);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            lock (_lock)
                            {
                                file.hResult = ex.HResult;
                                stream.hResult = ex.HResult;
                            }
                            throw;
                        }
                    }
                }

                lock (_lock)
                {
                    track.Status = TrackProgressStatus.Completed;
                }
            }

            return SessionProgressStatus.Finished;
        }

        #endregion

        #region Helpers

        private IList<TrackProgress> EnabledTracks()
        {
            lock (_lock)
            {
                return _progress.Tracks.Where(t => _progress.Streams.Any(s => s.Enabled && s.Server == t.Server && s.TrackGuid == t.Guid)).ToList();
            }
        }

        private IList<StreamProgress> EnabledStreams(TrackProgress track)
        {
            lock (_lock)
            {
                return _progress.Streams.Where(s => s.Enabled && s.Server == track.Server && s.TrackGuid == track.Guid).ToList();
            }
        }

        /// <summary>
        /// Sums the enabled streams and their files into the stream and session sizes; called under
        /// the lock.
        /// </summary>
        private void Recount()
        {
            _progress.TotalSize = 0;
            _progress.ProcessedSize = 0;

            foreach (var stream in _progress.Streams)
            {
                if (stream.Files.Count > 0)
                {
                    stream.ProcessedSize = stream.Files.Aggregate(0UL, (sum, x) => sum + x.ProcessedSize);
                }

                if (stream.Enabled)
                {
                    _progress.TotalSize += stream.TotalSize;
                    _progress.ProcessedSize += stream.ProcessedSize;
                }
            }
        }

        /// <summary>
        /// The stream types a channel records; a zero value of a flags type stands for none.
        /// </summary>
        private static IList<RecordingStreamTypes> StreamTypes()
        {
            var type = typeof(RecordingStreamTypes);
            var flags = type.IsDefined(typeof(FlagsAttribute), false);
            return Enum.GetValues(type).Cast<RecordingStreamTypes>()
                .Where(x => !flags || Convert.ToInt64(x) != 0)
                .Distinct()
                .ToList();
        }

        private static int StreamIndex(RecordingStreamTypes type)
        {
            return StreamTypes().IndexOf(type);
        }

        /// <summary>
        /// Bytes of one second: the first stream type is recorded at twice the rate of the others.
        /// </summary>
        private static int FrameSize(int streamIndex)
        {
            return streamIndex <= 0 ? 64 : 32;
        }

        /// <summary>
        /// The time range cut at whole hours, one export file each.
        /// </summary>
        private IEnumerable<Tuple<DateTime, DateTime>> Segments()
        {
            var from = _start;
            while (from < _end)
            {
                var hour = new DateTime(from.Ticks - from.Ticks % TimeSpan.TicksPerHour, from.Kind).AddHours(1);
                var to = hour < _end ? hour : _end;
                yield return Tuple.Create(from, to);
                from = to;
            }
        }

        private static ulong FrameCount(Tuple<DateTime, DateTime> segment)
        {
            return (ulong)((segment.Item2 - segment.Item1).Ticks / TimeSpan.TicksPerSecond);
        }

        private static string FileName(TrackProgress track, StreamProgress stream, DateTime from)
        {
            var channel = SafeName(string.IsNullOrEmpty(track.Title) ? track.Guid : track.Title) + "_" + ArchiveContent.ShortId(track.Guid);
            return Path.Combine(SafeName(track.Server), channel,
                stream.Type + "_" + from.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture));
        }

        private static string SafeName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return "_";

            var invalid = Path.GetInvalidFileNameChars();
            var result = new StringBuilder(name.Length);
            foreach (var c in name)
            {
                result.Append(invalid.Contains(c) || c == ':' || c == '\\' || c == '/' ? '_' : c);
            }
            return result.ToString();
        }

        /// <summary>
        /// The index file of one data file: what it holds, then the byte offset of each minute.
        /// </summary>
        private string IndexText(TrackProgress track, StreamProgress stream, Tuple<DateTime, DateTime> segment, int index, ulong offset)
        {
            var frameSize = FrameSize(index);
            var text = new StringBuilder();
            text.AppendLine("channel=" + track.Guid);
            text.AppendLine("title=" + track.Title);
            text.AppendLine("server=" + track.Server);
            text.AppendLine("stream=" + stream.Type);
            text.AppendLine("from=" + segment.Item1.ToString("s", CultureInfo.InvariantCulture));
            text.AppendLine("to=" + segment.Item2.ToString("s", CultureInfo.InvariantCulture));
            text.AppendLine("frameSize=" + frameSize.ToString(CultureInfo.InvariantCulture));
            text.AppendLine("streamOffset=" + offset.ToString(CultureInfo.InvariantCulture));
            text.AppendLine("user=" + _user);
            text.AppendLine("encrypted=" + (_password != null ? "yes" : "no"));
            if (_password != null && _hint != null)
                text.AppendLine("hint=" + _hint);

            for (var t = segment.Item1; t < segment.Item2; t = t.AddMinutes(1))
            {
                var position = (ulong)((t - segment.Item1).Ticks / TimeSpan.TicksPerSecond) * (ulong)frameSize;
                text.AppendLine(t.ToString("s", CultureInfo.InvariantCulture) + " " + position.ToString(CultureInfo.InvariantCulture));
            }

            return text.ToString();
        }

        /// <summary>
        /// A recording server is reachable only on this machine.
        /// </summary>
        private static bool IsThisMachine(string connectionData)
        {
            var host = HostOf(connectionData);
            if (string.IsNullOrEmpty(host))
                return false;

            if (host == "." ||
                string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;

            try
            {
                if (string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
                    return true;

                IPAddress address;
                if (IPAddress.TryParse(host, out address))
                {
                    return IPAddress.IsLoopback(address) ||
                           Dns.GetHostAddresses(Dns.GetHostName()).Any(x => x.Equals(address));
                }
            }
            catch (SocketException)
            {
            }

            return false;
        }

        /// <summary>
        /// "host", "host:port", "[v6]:port" or "scheme://host:port/path" give the host.
        /// </summary>
        private static string HostOf(string connectionData)
        {
            var host = (connectionData ?? "").Trim();
            var scheme = host.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
                host = host.Substring(scheme + 3);

            var slash = host.IndexOf('/');
            if (slash >= 0)
                host = host.Substring(0, slash);

            if (host.StartsWith("["))
            {
                var close = host.IndexOf(']');
                return close > 0 ? host.Substring(1, close - 1) : host;
            }

            var colon = host.IndexOf(':');
            if (colon >= 0 && colon == host.LastIndexOf(':'))
                host = host.Substring(0, colon);

            return host;
        }

        /// <summary>
        /// The file key and the password check value, both from the password and the salt.
        /// </summary>
        private static Tuple<byte[], byte[]> DeriveKey(string password, byte[] salt)
        {
            using (var derive = new Rfc2898DeriveBytes(password, salt, KeyIterations))
            {
                var bytes = derive.GetBytes(64);
                return Tuple.Create(bytes.Take(32).ToArray(), bytes.Skip(32).ToArray());
            }
        }

        private static bool SameBytes(byte[] a, byte[] b)
        {
            if (a == null || b == null || a.Length != b.Length)
                return false;

            var difference = 0;
            for (var i = 0; i < a.Length; i++)
            {
                difference |= a[i] ^ b[i];
            }
            return difference == 0;
        }

        #endregion
    }
}
