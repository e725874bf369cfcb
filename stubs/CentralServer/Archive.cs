// Stand-in for the central server's client API: archive statistics and protected archive intervals.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Clt;
using Clt.DomainResources;

namespace CentralServer.ArchiveStatistic
{
    [Serializable]
    public class Stream
    {
        public RecordingStreamTypes Type { get; set; }
        /// <summary>Start of the recordings, as an OLE automation date.</summary>
        public double BeginTime { get; set; }
        public double EndTime { get; set; }
        public int SampleCount { get; set; }
        /// <summary>Kilobytes recorded.</summary>
        public double DataSize { get; set; }
        public double ProtectedDataSize { get; set; }
        /// <summary>Days protected.</summary>
        public double ProtectedInterval { get; set; }
    }

    [Serializable]
    public class Channel
    {
        public Channel()
        {
            Streams = new List<Stream>();
        }

        /// <summary>The channel's archive id.</summary>
        public string Id { get; set; }
        public string Title { get; set; }
        public List<Stream> Streams { get; set; }
    }

    [Serializable]
    public class Storage
    {
        public Storage()
        {
            Channels = new List<Channel>();
        }

        public string Path { get; set; }
        public int ErrorCode { get; set; }
        public List<Channel> Channels { get; set; }
    }

    [Serializable]
    public class Server
    {
        public Server()
        {
            Storages = new List<Storage>();
        }

        public int Id { get; set; }
        public DateTime UpdateTime { get; set; }
        public List<Storage> Storages { get; set; }
    }
}

namespace Clt.DomainResources
{
    /// <summary>A request to read, add or remove protected intervals of a channel's archive.</summary>
    [Serializable]
    public class ManageArchiveRequest
    {
        public enum Type
        {
            ReadProtected = 0,
            Protect = 1,
            Unprotect = 2
        }

        public int ServerId { get; set; }
        /// <summary>The channel's archive id.</summary>
        public string TrackId { get; set; }
        public Type RequestType { get; set; }
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    public class ManageArchiveHandlerArgs : EventArgs
    {
        public enum RequestState
        {
            Started = 0,
            Finished = 1,
            Canceled = 2,
            Failed = 3
        }

        public RequestState State { get; set; }
        public int ErrorCode { get; set; }
        /// <summary>The protected intervals (start, end) a read found.</summary>
        public List<KeyValuePair<DateTime, DateTime>> Intervals { get; set; }
    }
}

namespace Clt
{
    public interface IManagedManageArchiveHandler
    {
        void OnManageArchiveProgress(ManageArchiveHandlerArgs args);
    }
}

namespace CentralServer
{
    public partial class AdminSession
    {
        private const string ProtectedIntervalsSetting = "ProtectedIntervals";
        private const int RoundTripMilliseconds = 100;

        /// <summary>The archives of the servers (all for 0): their storage directories and the channels recorded there.</summary>
        public List<ArchiveStatistic.Server> GetArhiveStatistic(int serverId)
        {
            _session.CheckFull();
            var result = new List<ArchiveStatistic.Server>();
            var directories = All<StorageDirectory>(CSObjectTypes.StorageDirectory);
            var devices = All<Device>(CSObjectTypes.Device).ToDictionary(x => x.Id);
            var channels = All<DeviceChannel>(CSObjectTypes.DeviceChannel);
            var protectedIntervals = Server.GetSetting(ProtectedIntervalsSetting, new Dictionary<string, List<KeyValuePair<DateTime, DateTime>>>());
            foreach (var server in All<CentralServer.Server>(CSObjectTypes.Server).Where(x => serverId == 0 || x.Id == serverId))
            {
                var reachable = server.Id == BuiltIn.CentralServerId || LocalServer.IsThisMachine(server.Host);
                var entry = new ArchiveStatistic.Server { Id = server.Id, UpdateTime = DateTime.UtcNow };
                var recorded = new HashSet<int>();
                foreach (var directory in directories.Where(x => x.ServerId == server.Id || (x.ServerId == 0 && server.Id == BuiltIn.CentralServerId)))
                {
                    var exists = reachable && !string.IsNullOrEmpty(directory.Path) && Directory.Exists(directory.Path);
                    var storage = new ArchiveStatistic.Storage
                    {
                        Path = directory.Path,
                        ErrorCode = !reachable ? ErrorCodes.HostUnreachable : exists ? 0 : ErrorCodes.FileNotFound
                    };
                    // A channel of this server whose device answers has recorded into the first
                    // existing directory of its main storage since it was created.
                    foreach (var channel in channels.Where(x => exists && x.Enabled && x.MainStorageId == directory.StorageId
                                                                && GetChannelServerId(x, devices) == server.Id && !recorded.Contains(x.Id)))
                    {
                        Device device;
                        if (!devices.TryGetValue(channel.ParentId, out device) || !LocalServer.IsThisMachine(device.Host))
                            continue;
                        recorded.Add(channel.Id);
                        storage.Channels.Add(RecordedChannel(server.Id, channel, protectedIntervals));
                    }
                    entry.Storages.Add(storage);
                }
                result.Add(entry);
            }
            return result;
        }

        /// <summary>Kilobytes one second of recording takes (one frame a second).</summary>
        private const double RecordedKilobytesPerSecond = 1;

        /// <summary>The main stream a channel recorded from its creation (its first audit record) until now.</summary>
        private ArchiveStatistic.Channel RecordedChannel(int serverId, DeviceChannel channel, Dictionary<string, List<KeyValuePair<DateTime, DateTime>>> protectedIntervals)
        {
            var id = channel.SourceGuid.ToString("D");
            var filter = new CentralServer.Audit.AuditJournalFilter { Limit = 1 };
            filter.Resources.Add(channel.Id);
            bool isLimitExceeded;
            var created = Server.GetAuditRecords(filter, out isLimitExceeded).Select(x => x.Time).DefaultIfEmpty(DateTime.Now).First();
            var now = DateTime.Now;
            List<KeyValuePair<DateTime, DateTime>> intervals;
            var protectedSeconds = protectedIntervals.TryGetValue(serverId + "/" + id, out intervals)
                ? intervals.Sum(x => Math.Max(0, ((x.Value < now ? x.Value : now) - (x.Key > created ? x.Key : created)).TotalSeconds))
                : 0;
            var seconds = (now - created).TotalSeconds;
            var result = new ArchiveStatistic.Channel { Id = id, Title = channel.Title };
            result.Streams.Add(new ArchiveStatistic.Stream
            {
                Type = RecordingStreamTypes.Main,
                BeginTime = created.ToOADate(),
                EndTime = now.ToOADate(),
                SampleCount = (int)seconds,
                DataSize = seconds * RecordedKilobytesPerSecond,
                ProtectedDataSize = protectedSeconds * RecordedKilobytesPerSecond,
                ProtectedInterval = protectedSeconds / 86400
            });
            return result;
        }

        /// <summary>
        /// Reads, adds or removes protected intervals of a channel's archive; the handler hears the
        /// outcome on another thread. Returns 0 when the request was accepted.
        /// </summary>
        public int SendManageArchiveRequest(ManageArchiveRequest request, IManagedManageArchiveHandler handler)
        {
            _session.CheckFull();
            var server = Server.Find<CentralServer.Server>(CSObjectTypes.Server, request.ServerId);
            if (server == null)
                return ErrorCodes.ObjectNotFound;
            if (server.Id != BuiltIn.CentralServerId && !LocalServer.IsThisMachine(server.Host))
                return ErrorCodes.HostUnreachable;
            var key = request.ServerId + "/" + request.TrackId;
            var all = Server.GetSetting(ProtectedIntervalsSetting, new Dictionary<string, List<KeyValuePair<DateTime, DateTime>>>());
            List<KeyValuePair<DateTime, DateTime>> intervals;
            if (!all.TryGetValue(key, out intervals))
                intervals = new List<KeyValuePair<DateTime, DateTime>>();
            var args = new ManageArchiveHandlerArgs { State = ManageArchiveHandlerArgs.RequestState.Finished };
            switch (request.RequestType)
            {
                case ManageArchiveRequest.Type.ReadProtected:
                    args.Intervals = intervals.OrderBy(x => x.Key).ToList();
                    break;
                case ManageArchiveRequest.Type.Protect:
                    intervals.Add(new KeyValuePair<DateTime, DateTime>(request.TimeFrom, request.TimeTo));
                    all[key] = Merge(intervals);
                    Server.SetSetting(ProtectedIntervalsSetting, all);
                    break;
                case ManageArchiveRequest.Type.Unprotect:
                    all[key] = Subtract(intervals, request.TimeFrom, request.TimeTo);
                    Server.SetSetting(ProtectedIntervalsSetting, all);
                    break;
            }
            // The answer comes back after the round trip to the recording server, not before the
            // caller has the accepted request in hand.
            if (handler != null)
                ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(RoundTripMilliseconds); handler.OnManageArchiveProgress(args); });
            return 0;
        }

        private static List<KeyValuePair<DateTime, DateTime>> Merge(IEnumerable<KeyValuePair<DateTime, DateTime>> intervals)
        {
            var result = new List<KeyValuePair<DateTime, DateTime>>();
            foreach (var interval in intervals.Where(x => x.Value > x.Key).OrderBy(x => x.Key))
            {
                if (result.Count > 0 && interval.Key <= result[result.Count - 1].Value)
                {
                    var last = result[result.Count - 1];
                    result[result.Count - 1] = new KeyValuePair<DateTime, DateTime>(last.Key, interval.Value > last.Value ? interval.Value : last.Value);
                }
                else
                {
                    result.Add(interval);
                }
            }
            return result;
        }

        private static List<KeyValuePair<DateTime, DateTime>> Subtract(IEnumerable<KeyValuePair<DateTime, DateTime>> intervals, DateTime from, DateTime to)
        {
            var result = new List<KeyValuePair<DateTime, DateTime>>();
            foreach (var interval in intervals)
            {
                if (interval.Value <= from || interval.Key >= to)
                {
                    result.Add(interval);
                    continue;
                }
                if (interval.Key < from)
                    result.Add(new KeyValuePair<DateTime, DateTime>(interval.Key, from));
                if (interval.Value > to)
                    result.Add(new KeyValuePair<DateTime, DateTime>(to, interval.Value));
            }
            return result;
        }
    }
}
