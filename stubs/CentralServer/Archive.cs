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

        /// <summary>The archives of the servers (all for 0): their storage directories and the channels recorded there.</summary>
        public List<ArchiveStatistic.Server> GetArhiveStatistic(int serverId)
        {
            _session.CheckFull();
            var result = new List<ArchiveStatistic.Server>();
            var directories = All<StorageDirectory>(CSObjectTypes.StorageDirectory);
            foreach (var server in All<CentralServer.Server>(CSObjectTypes.Server).Where(x => serverId == 0 || x.Id == serverId))
            {
                var reachable = server.Id == BuiltIn.CentralServerId || LocalServer.IsThisMachine(server.Host);
                var entry = new ArchiveStatistic.Server { Id = server.Id, UpdateTime = DateTime.UtcNow };
                foreach (var directory in directories.Where(x => x.ServerId == server.Id || (x.ServerId == 0 && server.Id == BuiltIn.CentralServerId)))
                {
                    var exists = reachable && !string.IsNullOrEmpty(directory.Path) && Directory.Exists(directory.Path);
                    entry.Storages.Add(new ArchiveStatistic.Storage
                    {
                        Path = directory.Path,
                        ErrorCode = !reachable ? ErrorCodes.HostUnreachable : exists ? 0 : ErrorCodes.FileNotFound
                    });
                }
                result.Add(entry);
            }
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
            if (handler != null)
                ThreadPool.QueueUserWorkItem(_ => handler.OnManageArchiveProgress(args));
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
