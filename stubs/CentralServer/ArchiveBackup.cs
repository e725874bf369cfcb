// Stand-in for the central server's client API: the recorded channels a user may download, per server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CentralServer
{
    /// <summary>A recording server as an archive download reaches it.</summary>
    [Serializable]
    public class ArchiveBackupServer
    {
        public int Id { get; set; }
        public string Title { get; set; }
        /// <summary>The address the download connects to.</summary>
        public string ConnectionData { get; set; }
    }

    /// <summary>One channel's archive on one server.</summary>
    [Serializable]
    public class ArchiveBackupTrack
    {
        /// <summary>The channel's archive id.</summary>
        public string Id { get; set; }
        public string Title { get; set; }
        public int ServerId { get; set; }
    }

    [Serializable]
    public class ArchiveBackupTracks
    {
        public ArchiveBackupTracks()
        {
            Servers = new List<ArchiveBackupServer>();
            ArchiveTracks = new List<ArchiveBackupTrack>();
        }

        public List<ArchiveBackupServer> Servers { get; private set; }
        public List<ArchiveBackupTrack> ArchiveTracks { get; private set; }
    }

    public partial class AdminSession
    {
        /// <summary>The archive id of a channel, the same on every call; it begins with the channel id, so its first digits tell channels apart.</summary>
        internal static string GetArchiveId(int channelId)
        {
            return new Guid(channelId, 0x4348, 0, new byte[8]).ToString();
        }

        /// <summary>The servers and the channels recorded on them that the session's user may download.</summary>
        public ArchiveBackupTracks GetUserBackupResourses()
        {
            _session.CheckFull();
            var result = new ArchiveBackupTracks();
            var servers = Server.GetAll(CSObjectTypes.Server).Cast<CentralServer.Server>().ToList();
            foreach (var server in servers)
                result.Servers.Add(new ArchiveBackupServer { Id = server.Id, Title = server.Title, ConnectionData = server.Host ?? server.Title });
            var devices = Server.GetAll(CSObjectTypes.Device).Cast<Device>().ToDictionary(x => x.Id);
            foreach (var channel in Server.GetAll(CSObjectTypes.DeviceChannel).Cast<DeviceChannel>())
            {
                Device device;
                var serverId = devices.TryGetValue(channel.ParentId, out device) ? device.ParentId : BuiltIn.CentralServerId;
                if (servers.All(x => x.Id != serverId))
                    continue;
                result.ArchiveTracks.Add(new ArchiveBackupTrack { Id = GetArchiveId(channel.Id), Title = channel.Title, ServerId = serverId });
            }
            return result;
        }
    }
}
