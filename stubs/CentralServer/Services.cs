// Stand-in for the central server's client API: the monitoring, schema, storage, OPC, access-control,
// report, archive and upgrade calls of a session. Everything the server would ask another machine
// is answered from the stored objects; a machine counts as reachable only when it is this one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using CentralServer.Audit;

namespace CentralServer
{
    /// <summary>A kind of group and a kind of resource it may hold.</summary>
    [Serializable]
    public class RelationType
    {
        public ResourceType Parent { get; set; }
        public ResourceType Child { get; set; }
    }

    /// <summary>Rights that recipients of some kinds may be given on resources of some kinds.</summary>
    [Serializable]
    public class ResourcesPermission
    {
        [Serializable]
        public class Item
        {
            public Item()
            {
                ResourceTypes = new List<ResourceType>();
                PermissionDict = new Dictionary<UserPermissions, UserPermissions>();
            }

            /// <summary>The kinds of resources the rights are on.</summary>
            public List<ResourceType> ResourceTypes { get; set; }

            /// <summary>Each right, with the right it needs first (<see cref="UserPermissions.None"/> for none).</summary>
            public Dictionary<UserPermissions, UserPermissions> PermissionDict { get; set; }
        }

        public ResourcesPermission()
        {
            ResourceTypes = new List<ResourceType>();
            Items = new List<Item>();
        }

        /// <summary>The kinds of recipients.</summary>
        public List<ResourceType> ResourceTypes { get; set; }

        public List<Item> Items { get; set; }
    }

    [Serializable]
    public class UserSessionStatus
    {
        public long ConnectionId { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public UserConnectionTypes ConnectionType { get; set; }
        public string RemoteAddress { get; set; }
        public DateTime LoginTime { get; set; }
    }

    [Serializable]
    public class RecordingStreamStatus
    {
        public int RecordingStatus { get; set; }
        public int RecordingError { get; set; }
        public string RecordingErrorText { get; set; }
        public string RecordingDirectory { get; set; }
        public int RecordingStorageId { get; set; }
    }

    [Serializable]
    public class ChannelStatus
    {
        public ChannelStatus()
        {
            RecordingStreamStatuses = new Dictionary<RecordingStreamTypes, RecordingStreamStatus>();
        }

        public int ResourceId { get; set; }
        public int ServerId { get; set; }
        /// <summary>0 when the channel's device took its configuration, otherwise the error code.</summary>
        public int ConfigurationUpdateResult { get; set; }
        public string ConfigurationUpdateResultText { get; set; }
        public bool IsVideoLost { get; set; }
        /// <summary>When the video was lost, as an OLE automation date.</summary>
        public double VideoLostTime { get; set; }
        public Dictionary<RecordingStreamTypes, RecordingStreamStatus> RecordingStreamStatuses { get; set; }
        public int MainStreamBitrate { get; set; }
        public double? MainStreamFps { get; set; }
        public System.Windows.Size? MainStreamVideoResolution { get; set; }
        public int SubStreamBitrate { get; set; }
        public double? SubStreamFps { get; set; }
        public System.Windows.Size? SubStreamVideoResolution { get; set; }
        public double? SliMainStreamVideoOnline { get; set; }
    }

    [Serializable]
    public class OpcClientStatus
    {
        public int ClientId { get; set; }
        public bool Connected { get; set; }
        public DateTime UpdateTime { get; set; }
        public int LastError { get; set; }
        public int LastEventError { get; set; }
    }

    [Serializable]
    public class ReportStatus
    {
        public enum ReportStatuses
        {
            Idle = 0,
            Running = 1,
            Failed = 2
        }

        public int ReportId { get; set; }
        public ReportStatuses Status { get; set; }
        /// <summary>When the report last ran, as an OLE automation date.</summary>
        public double ExecutionTime { get; set; }
        /// <summary>When the report runs next, as an OLE automation date.</summary>
        public double NextExecutionTime { get; set; }
        public int ErrorCode { get; set; }
    }

    /// <summary>The state of a server and of what runs on it.</summary>
    [Serializable]
    public class ServerStatus
    {
        public ServerStatus()
        {
            ChannelStatuses = new List<ChannelStatus>();
            OpcClientStatuses = new List<OpcClientStatus>();
            DoorStatuses = new List<Clt.DomainResources.DoorStatus>();
            ReportStatuses = new List<ReportStatus>();
        }

        public int ResourceId { get; set; }
        public double StatusTime { get; set; }
        public bool IsConnected { get; set; }
        public int ErrorCode { get; set; }
        public string Version { get; set; }
        public List<ChannelStatus> ChannelStatuses { get; set; }
        public List<OpcClientStatus> OpcClientStatuses { get; set; }
        public List<Clt.DomainResources.DoorStatus> DoorStatuses { get; set; }
        public List<ReportStatus> ReportStatuses { get; set; }
    }

    /// <summary>A disk of the server's machine that recordings may go to.</summary>
    [Serializable]
    public class RecordingDiskInformation
    {
        public string Path { get; set; }
        public long TotalSpaceMB { get; set; }
        public long FreeSpaceMB { get; set; }
        public bool IsReady { get; set; }
    }

    /// <summary>Whether a directory can hold recordings, and whether its archive needs a password.</summary>
    [Serializable]
    public class DirectoryInfoResult
    {
        public DirectoryInfoResult()
        {
            Keys = new List<DirectoryKey>();
        }

        /// <summary><see cref="ErrorType.Empty"/> when the directory can be used, otherwise the error code.</summary>
        public ErrorType Result { get; set; }
        public bool IsPasswordReqired { get; set; }
        public string Hint { get; set; }
        /// <summary>The directory's settings as stored for the archive found there.</summary>
        public StorageDirectory Directory { get; set; }
        /// <summary>The encryption keys of the archive found there.</summary>
        public List<DirectoryKey> Keys { get; set; }
    }

    /// <summary>An encryption key of a directory's archive, stored beside the directory.</summary>
    [Serializable]
    public class DirectoryKey : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.DirectoryKey; } }

        /// <summary>The storage directory the key is for.</summary>
        public int DirectoryId { get; set; }
        /// <summary>The key, derived from the password.</summary>
        public string Key { get; set; }
        public string Hint { get; set; }
    }

    /// <summary>A door an access-control system reports.</summary>
    [Serializable]
    public class DoorRaw
    {
        public string SystemId { get; set; }
        public string Title { get; set; }
    }

    /// <summary>An event code an access-control system reports.</summary>
    [Serializable]
    public class AccessControlEventRaw
    {
        public int Code { get; set; }
        public string Description { get; set; }
    }

    [Serializable]
    public class CounterInfo
    {
        public int ChannelId { get; set; }
        public int DeviceCounterId { get; set; }
        public string Name { get; set; }
    }

    [Serializable]
    public class CountersResult
    {
        public CountersResult()
        {
            Counters = new List<CounterInfo>();
        }

        public List<CounterInfo> Counters { get; set; }
    }

    [Serializable]
    public class InstallationPackageData
    {
        public string Path { get; set; }
        public string Version { get; set; }
        public string Md5 { get; set; }
        public string OriginalFileName { get; set; }
    }

    [Serializable]
    public class InstallationServerStatus
    {
        public int ObjectId { get; set; }
        public int ConnectionResult { get; set; }
        public InstallationStates InstalationState { get; set; }
        public int InstalationStateResult { get; set; }
        /// <summary>0 for 32-bit, 1 for 64-bit.</summary>
        public int ProductArchitecture { get; set; }
        public Version ProductVersion { get; set; }
        public Version TargetVersion { get; set; }
        public int Progress { get; set; }
        public int RemoteResultCode { get; set; }
        public string RemoteMessageText { get; set; }

        public static string GetErrorMessage(int errorCode)
        {
            return CSException.GetErrorMessage(errorCode);
        }
    }

    [Serializable]
    public class InstallationStatus
    {
        public InstallationStatus()
        {
            ServerStatuses = new List<InstallationServerStatus>();
        }

        public List<InstallationServerStatus> ServerStatuses { get; set; }
    }

    [Serializable]
    public class InstallationTaskRequest
    {
        public int ObjectId { get; set; }
        public InstallationTaskCommands Command { get; set; }
        public int TargetArhitecture { get; set; }
        public Version TargetVersion { get; set; }
    }

    /// <summary>When and where the server backs itself up.</summary>
    [Serializable]
    public class AutoBackupConfigurationData
    {
        /// <summary>How many backups are kept.</summary>
        public int HistoryDepth { get; set; }
        /// <summary>Seconds between backups; 0 for none.</summary>
        public int Interval { get; set; }
        /// <summary>Second of the day to back up at.</summary>
        public int PreferredTime { get; set; }
        public string Directory { get; set; }
        public BackupFileGroup FileGroups { get; set; }
        /// <summary>When the last automatic backup ran (default when never).</summary>
        public DateTime LastTime { get; set; }
        public DateTime NextTime { get; set; }
        public int LastError { get; set; }
    }

    public partial class AdminSession
    {
        private const string InstallationPackagesSetting = "InstallationPackages";
        private const string InstallationTasksSetting = "InstallationTasks";
        private const string AutoBackupSetting = "AutoBackupConfiguration";
        private const string GeoMapUrlSetting = "GeoMapUrl";

        private List<T> All<T>(CSObjectTypes type) where T : CSObject
        {
            return Server.GetAll(type).Cast<T>().ToList();
        }

        /// <summary>The server a channel's device is on.</summary>
        private int GetChannelServerId(DeviceChannel channel, Dictionary<int, Device> devices)
        {
            if (channel.ServerId != 0)
                return channel.ServerId;
            Device device;
            return devices.TryGetValue(channel.ParentId, out device) && device.ServerId != 0 ? device.ServerId : BuiltIn.CentralServerId;
        }

        /// <summary>The state of the given servers (all when the list is empty).</summary>
        public List<ServerStatus> GetServerStatuses(IList<IResource> servers, ServerStatusRequestFlags flags = ServerStatusRequestFlags.None)
        {
            _session.CheckFull();
            var ids = new HashSet<int>((servers ?? new List<IResource>()).Select(x => x.Id));
            var devices = All<Device>(CSObjectTypes.Device).ToDictionary(x => x.Id);
            var channels = All<DeviceChannel>(CSObjectTypes.DeviceChannel);
            var result = new List<ServerStatus>();
            foreach (var server in All<CentralServer.Server>(CSObjectTypes.Server).Where(x => ids.Count == 0 || ids.Contains(x.Id)))
            {
                var reachable = server.Id == BuiltIn.CentralServerId || LocalServer.IsThisMachine(server.Host);
                var status = new ServerStatus
                {
                    ResourceId = server.Id,
                    StatusTime = DateTime.UtcNow.ToOADate(),
                    IsConnected = reachable,
                    ErrorCode = reachable ? 0 : ErrorCodes.HostUnreachable,
                    Version = reachable ? typeof(AdminSession).Assembly.GetName().Version.ToString() : null
                };
                foreach (var channel in channels.Where(x => GetChannelServerId(x, devices) == server.Id))
                {
                    Device device;
                    var connected = reachable && channel.Enabled && devices.TryGetValue(channel.ParentId, out device)
                                    && LocalServer.IsThisMachine(device.Host);
                    var channelStatus = new ChannelStatus
                    {
                        ResourceId = channel.Id,
                        ServerId = server.Id,
                        ConfigurationUpdateResult = connected ? 0 : ErrorCodes.HostUnreachable,
                        ConfigurationUpdateResultText = connected ? null : CSException.GetErrorMessage(ErrorCodes.HostUnreachable),
                        IsVideoLost = !connected,
                        VideoLostTime = connected ? 0 : DateTime.UtcNow.ToOADate()
                    };
                    channelStatus.RecordingStreamStatuses[RecordingStreamTypes.Main] = new RecordingStreamStatus
                    {
                        RecordingStatus = 0,
                        RecordingError = connected ? 0 : ErrorCodes.HostUnreachable,
                        RecordingErrorText = connected ? null : CSException.GetErrorMessage(ErrorCodes.HostUnreachable),
                        RecordingStorageId = channel.MainStorageId
                    };
                    status.ChannelStatuses.Add(channelStatus);
                }
                if (flags.HasFlag(ServerStatusRequestFlags.OpcClientStatus))
                {
                    foreach (var client in All<OpcClientConfig>(CSObjectTypes.OpcClientConfig).Where(x => x.ServerId == server.Id))
                    {
                        var connected = reachable && client.Enabled && LocalServer.IsThisMachine(client.Host);
                        status.OpcClientStatuses.Add(new OpcClientStatus { ClientId = client.Id, Connected = connected, UpdateTime = DateTime.UtcNow, LastError = connected ? 0 : ErrorCodes.HostUnreachable });
                    }
                }
                if (flags.HasFlag(ServerStatusRequestFlags.AccessControl))
                {
                    var systems = All<AccessControlConfig>(CSObjectTypes.AccessControlConfig).Where(x => x.ServerId == server.Id).ToDictionary(x => x.Id);
                    foreach (var door in All<DoorConfig>(CSObjectTypes.DoorConfig).Where(x => systems.ContainsKey(x.AccessControlId)))
                    {
                        var system = systems[door.AccessControlId];
                        var connected = reachable && system.Enabled && LocalServer.IsThisMachine(system.Host);
                        status.DoorStatuses.Add(new Clt.DomainResources.DoorStatus
                        {
                            DoorId = door.Id,
                            OpenState = connected ? Clt.DomainResources.DoorOpenStates.Normal : Clt.DomainResources.DoorOpenStates.Offline,
                            LockState = connected ? Clt.DomainResources.DoorLockStates.Normal : Clt.DomainResources.DoorLockStates.Unknown,
                            AlertFlags = Clt.DomainResources.DoorAlertFlags.None,
                            Time = DateTime.UtcNow
                        });
                    }
                }
                if (server.Id == BuiltIn.CentralServerId)
                {
                    foreach (var report in All<ReportConfig>(CSObjectTypes.ReportConfig))
                        status.ReportStatuses.Add(new ReportStatus { ReportId = report.Id, Status = ReportStatus.ReportStatuses.Idle });
                }
                result.Add(status);
            }
            return result;
        }

        /// <summary>The open sessions of this server.</summary>
        public List<UserSessionStatus> GetUserSessionStatus()
        {
            _session.CheckFull();
            return Server.GetSessions().Select(x => new UserSessionStatus
            {
                ConnectionId = x.Id,
                UserId = x.UserId,
                UserName = x.UserName,
                ConnectionType = UserConnectionTypes.Admin,
                RemoteAddress = x.Host,
                LoginTime = x.LoginTime
            }).ToList();
        }

        private static readonly ResourceType[][] GroupKinds =
        {
            new[] { ResourceType.ServerGroup, ResourceType.Server },
            new[] { ResourceType.UserGroup, ResourceType.User },
            new[] { ResourceType.UserGroupLdap, ResourceType.User },
            new[] { ResourceType.DeviceGroup, ResourceType.Device },
            new[] { ResourceType.DeviceChannelGroup, ResourceType.DeviceChannel },
            new[] { ResourceType.LayoutGroup, ResourceType.Layout },
            new[] { ResourceType.MapGroup, ResourceType.Map },
            new[] { ResourceType.MapGroup, ResourceType.GeoMap },
            new[] { ResourceType.VideoWallGroup, ResourceType.VideoWall },
            new[] { ResourceType.UserButtonGroup, ResourceType.UserButton },
            new[] { ResourceType.ExternalServiceGroup, ResourceType.ExternalService },
            new[] { ResourceType.VisualGroup, ResourceType.DeviceChannel },
            new[] { ResourceType.VisualGroup, ResourceType.Layout },
            new[] { ResourceType.VisualGroup, ResourceType.Map },
            new[] { ResourceType.VisualGroup, ResourceType.GeoMap },
            new[] { ResourceType.VisualGroup, ResourceType.UserButton },
            new[] { ResourceType.FailoverCluster, ResourceType.Server }
        };

        /// <summary>Which kinds of groups may hold which kinds of resources.</summary>
        public List<RelationType> GetRelationTypes()
        {
            _session.CheckFull();
            return GroupKinds.Select(x => new RelationType { Parent = x[0], Child = x[1] }).ToList();
        }

        /// <summary>Which rights users and user groups may be given on which kinds of resources.</summary>
        public List<ResourcesPermission> GetResourcesPermissions()
        {
            _session.CheckFull();
            var viewing = new ResourcesPermission.Item
            {
                ResourceTypes = { ResourceType.DeviceChannel, ResourceType.DeviceChannelGroup, ResourceType.SharedChannel },
                PermissionDict =
                {
                    { UserPermissions.View, UserPermissions.None },
                    { UserPermissions.Playback, UserPermissions.View },
                    { UserPermissions.Export, UserPermissions.Playback },
                    { UserPermissions.Control, UserPermissions.View }
                }
            };
            var using_ = new ResourcesPermission.Item
            {
                ResourceTypes = { ResourceType.Layout, ResourceType.LayoutGroup, ResourceType.Map, ResourceType.GeoMap, ResourceType.MapGroup, ResourceType.UserButton, ResourceType.UserButtonGroup, ResourceType.VisualGroup },
                PermissionDict = { { UserPermissions.View, UserPermissions.None } }
            };
            var managing = new ResourcesPermission.Item
            {
                ResourceTypes = { ResourceType.VideoWall, ResourceType.VideoWallGroup, ResourceType.Device, ResourceType.DeviceGroup, ResourceType.Server, ResourceType.ServerGroup },
                PermissionDict =
                {
                    { UserPermissions.View, UserPermissions.None },
                    { UserPermissions.Control, UserPermissions.View },
                    { UserPermissions.Configure, UserPermissions.View },
                    { UserPermissions.Manage, UserPermissions.Configure }
                }
            };
            return new List<ResourcesPermission>
            {
                new ResourcesPermission
                {
                    ResourceTypes = { ResourceType.User, ResourceType.UserGroup, ResourceType.UserGroupLdap },
                    Items = { viewing, using_, managing }
                }
            };
        }

        /// <summary>True when the session runs on the server's own machine.</summary>
        public bool IsConnectedToLocalServer()
        {
            _session.CheckFull();
            return LocalServer.IsThisMachine(_session.Host);
        }

        /// <summary>0 when the OPC client's server answers, otherwise the error code.</summary>
        public int TestOpcClient(int opcClientId)
        {
            _session.CheckFull();
            var client = Server.Find<OpcClientConfig>(CSObjectTypes.OpcClientConfig, opcClientId);
            if (client == null)
                return ErrorCodes.ObjectNotFound;
            return LocalServer.IsThisMachine(client.Host) ? 0 : ErrorCodes.HostUnreachable;
        }

        private OpcClientConfig ReachOpcClient(int opcClientId)
        {
            var client = Server.Find<OpcClientConfig>(CSObjectTypes.OpcClientConfig, opcClientId);
            if (client == null)
                throw new CSException(ErrorCodes.ObjectNotFound);
            if (!LocalServer.IsThisMachine(client.Host))
                throw new CSException(ErrorCodes.HostUnreachable);
            return client;
        }

        /// <summary>The items under a node of the OPC server (the root for an empty id); this machine runs no OPC server items.</summary>
        public List<OpcItemNode> GetOpcItems(int opcClientId, string nodeId)
        {
            _session.CheckFull();
            ReachOpcClient(opcClientId);
            return new List<OpcItemNode>();
        }

        public OpcItemProperties GetOpcItemProperties(int opcClientId, string itemId)
        {
            _session.CheckFull();
            ReachOpcClient(opcClientId);
            throw new CSException(ErrorCodes.ObjectNotFound);
        }

        private AccessControlConfig ReachAccessControl(int accessControlId)
        {
            var system = Server.Find<AccessControlConfig>(CSObjectTypes.AccessControlConfig, accessControlId);
            if (system == null)
                throw new CSException(ErrorCodes.ObjectNotFound);
            if (!LocalServer.IsThisMachine(system.Host))
                throw new CSException(ErrorCodes.HostUnreachable);
            return system;
        }

        /// <summary>The doors the access-control system knows: those configured for it.</summary>
        public List<DoorRaw> GetDoors(int accessControlId)
        {
            _session.CheckFull();
            ReachAccessControl(accessControlId);
            return All<DoorConfig>(CSObjectTypes.DoorConfig).Where(x => x.AccessControlId == accessControlId && !string.IsNullOrEmpty(x.SystemId))
                .Select(x => new DoorRaw { SystemId = x.SystemId, Title = x.Title }).ToList();
        }

        private static readonly AccessControlEventRaw[] AccessControlEvents =
        {
            new AccessControlEventRaw { Code = 1, Description = "Access granted" },
            new AccessControlEventRaw { Code = 2, Description = "Access denied" },
            new AccessControlEventRaw { Code = 3, Description = "Door opened" },
            new AccessControlEventRaw { Code = 4, Description = "Door closed" },
            new AccessControlEventRaw { Code = 5, Description = "Door forced open" },
            new AccessControlEventRaw { Code = 6, Description = "Door held open" }
        };

        /// <summary>The event codes the access-control system reports.</summary>
        public List<AccessControlEventRaw> GetAccessControlEvents(int accessControlId)
        {
            _session.CheckFull();
            ReachAccessControl(accessControlId);
            return AccessControlEvents.Select(ObjectCopier.DeepCopy).ToList();
        }

        /// <summary>Clears the upgrade task of a server.</summary>
        public int ResetRemoteServer(int serverId)
        {
            _session.CheckFull();
            var tasks = Server.GetSetting(InstallationTasksSetting, new Dictionary<int, InstallationTaskRequest>());
            tasks.Remove(serverId);
            Server.SetSetting(InstallationTasksSetting, tasks);
            return 0;
        }

        /// <summary>The address of the map tile server.</summary>
        public string GetGeoMapUrl()
        {
            _session.CheckFull();
            return Server.GetSetting(GeoMapUrlSetting, "https://tile.openstreetmap.org/");
        }

        /// <summary>The counters of the software counter objects.</summary>
        public CountersResult GetCounters()
        {
            _session.CheckFull();
            var result = new CountersResult();
            foreach (var counter in All<SoftwareCounter>(CSObjectTypes.SoftwareCounter))
                result.Counters.Add(new CounterInfo { ChannelId = counter.ChannelId, DeviceCounterId = counter.Id, Name = counter.Title });
            return result;
        }

        /// <summary>The disks of this machine.</summary>
        public List<RecordingDiskInformation> GetRecordingDiskInformation()
        {
            _session.CheckFull();
            var result = new List<RecordingDiskInformation>();
            foreach (var drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (drive.DriveType != DriveType.Fixed && drive.DriveType != DriveType.Network && drive.DriveType != DriveType.Removable)
                        continue;
                    result.Add(new RecordingDiskInformation
                    {
                        Path = drive.RootDirectory.FullName,
                        IsReady = drive.IsReady,
                        TotalSpaceMB = drive.IsReady ? drive.TotalSize / (1024 * 1024) : 0,
                        FreeSpaceMB = drive.IsReady ? drive.AvailableFreeSpace / (1024 * 1024) : 0
                    });
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Checks a directory for recordings: it must be on this machine; an encrypted archive
        /// already there needs its password.
        /// </summary>
        public DirectoryInfoResult GetDirectoryInfo(StorageDirectory directory, string password)
        {
            _session.CheckFull();
            var result = new DirectoryInfoResult();
            if (directory == null || string.IsNullOrWhiteSpace(directory.Path))
            {
                result.Result = (ErrorType)ErrorCodes.InvalidPath;
                return result;
            }
            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(directory.Path);
            }
            catch (Exception exception) when (exception is ArgumentException || exception is NotSupportedException || exception is PathTooLongException)
            {
                result.Result = (ErrorType)ErrorCodes.InvalidPath;
                return result;
            }
            if (!Directory.Exists(fullPath))
            {
                result.Result = (ErrorType)ErrorCodes.FileNotFound;
                return result;
            }
            var existing = All<StorageDirectory>(CSObjectTypes.StorageDirectory)
                .FirstOrDefault(x => x.Id != directory.Id && !string.IsNullOrEmpty(x.Path)
                                     && string.Equals(x.Path.TrimEnd('/', '\\'), directory.Path.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                var keys = All<DirectoryKey>(CSObjectTypes.DirectoryKey).Where(x => x.DirectoryId == existing.Id).ToList();
                if (existing.IsEncryptionEnabled && keys.Count > 0)
                {
                    var key = password == null ? null : StorageDirectory.MakeKey(password, existing.Path);
                    result.IsPasswordReqired = keys.All(x => x.Key != key);
                    result.Hint = keys.Select(x => x.Hint).FirstOrDefault(x => !string.IsNullOrEmpty(x));
                }
                if (!result.IsPasswordReqired)
                {
                    result.Directory = existing;
                    foreach (var key in keys)
                        result.Keys.Add(new DirectoryKey { Id = key.Id, DirectoryId = directory.Id, Key = key.Key, Hint = key.Hint });
                }
            }
            else
                result.Directory = directory; // a directory holding no archive yet is taken as given
            return result;
        }

        public Dictionary<InstallationPackages, InstallationPackageData> GetInstallationPackages()
        {
            _session.CheckFull();
            return Server.GetSetting(InstallationPackagesSetting, new Dictionary<InstallationPackages, InstallationPackageData>());
        }

        public void SetInstallationPackages(Dictionary<InstallationPackages, InstallationPackageData> packages)
        {
            _session.CheckFull();
            Server.SetSetting(InstallationPackagesSetting, packages ?? new Dictionary<InstallationPackages, InstallationPackageData>());
        }

        /// <summary>The product on each server and its upgrade task.</summary>
        public InstallationStatus GetInstallationStatus()
        {
            _session.CheckFull();
            var tasks = Server.GetSetting(InstallationTasksSetting, new Dictionary<int, InstallationTaskRequest>());
            var packages = GetInstallationPackages();
            var result = new InstallationStatus();
            foreach (var server in All<CentralServer.Server>(CSObjectTypes.Server))
            {
                var reachable = server.Id == BuiltIn.CentralServerId || LocalServer.IsThisMachine(server.Host);
                var status = new InstallationServerStatus
                {
                    ObjectId = server.Id,
                    ConnectionResult = reachable ? 0 : ErrorCodes.HostUnreachable,
                    InstalationState = reachable ? InstallationStates.Installed : InstallationStates.NotInstalled,
                    ProductArchitecture = Environment.Is64BitOperatingSystem ? 64 : 32,
                    ProductVersion = reachable ? typeof(AdminSession).Assembly.GetName().Version : null
                };
                InstallationTaskRequest task;
                if (tasks.TryGetValue(server.Id, out task))
                {
                    status.TargetVersion = task.TargetVersion;
                    var package = packages.Values.FirstOrDefault(x => x != null && x.Version == (task.TargetVersion == null ? null : task.TargetVersion.ToString()));
                    if (package == null || string.IsNullOrEmpty(package.Path) || !File.Exists(package.Path))
                    {
                        status.InstalationState = InstallationStates.PackageDoesNotExist;
                        status.InstalationStateResult = ErrorCodes.FileNotFound;
                    }
                    else if (!reachable)
                    {
                        status.InstalationStateResult = ErrorCodes.HostUnreachable;
                    }
                }
                result.ServerStatuses.Add(status);
            }
            return result;
        }

        /// <summary>Starts or cancels the upgrade of a server.</summary>
        public int ManageInstallationTask(InstallationTaskRequest request)
        {
            _session.CheckFull();
            var tasks = Server.GetSetting(InstallationTasksSetting, new Dictionary<int, InstallationTaskRequest>());
            if (request.Command == InstallationTaskCommands.Cancel)
                tasks.Remove(request.ObjectId);
            else
                tasks[request.ObjectId] = request;
            Server.SetSetting(InstallationTasksSetting, tasks);
            return 0;
        }

        public AutoBackupConfigurationData GetAutoBackupConfiguration()
        {
            _session.CheckFull();
            return Server.GetSetting(AutoBackupSetting, new AutoBackupConfigurationData
            {
                HistoryDepth = 5,
                Interval = 0,
                Directory = InformationHelper.GetBackupDirectory(),
                FileGroups = BackupFileGroup.Configuration
            });
        }

        public void SetAutoBackupConfiguration(AutoBackupConfigurationData configuration)
        {
            _session.CheckFull();
            Server.SetSetting(AutoBackupSetting, configuration);
        }

        /// <summary>The number of enabled channels, which the licence counts.</summary>
        public int GetActiveChannelCount()
        {
            _session.CheckFull();
            return All<DeviceChannel>(CSObjectTypes.DeviceChannel).Count(x => x.Enabled);
        }

        /// <summary>Where recordings go when no directory is chosen: a folder beside the server's store.</summary>
        public string GetDefaultRecordingPath()
        {
            _session.CheckFull();
            return Path.Combine(Path.GetDirectoryName(LocalServer.StorePath) ?? Path.GetTempPath(), "Recordings");
        }

        /// <summary>A server with the address clients reach it at: that of its connection object, when it has one.</summary>
        public CentralServer.Server GetServerWithConnection(int serverId)
        {
            _session.CheckFull();
            var server = Server.Find<CentralServer.Server>(CSObjectTypes.Server, serverId);
            if (server == null)
                throw new CSException(ErrorCodes.ObjectNotFound);
            var connection = All<Connection>(CSObjectTypes.Connection).FirstOrDefault(x => x.ResourceId == serverId && !string.IsNullOrEmpty(x.Address));
            if (connection != null)
                server.Host = connection.Address;
            return server;
        }

        /// <summary>A ping of a host, made from the server's machine.</summary>
        public HostPing CreateHostPing()
        {
            _session.CheckFull();
            return new HostPing();
        }
    }

    public interface IHostPingHandler
    {
        void OnHostPingComplete(HostPingResponse response);
    }

    [Serializable]
    public class HostPingResponse
    {
        public string Host { get; set; }
        /// <summary>0 when the host answered, otherwise the error code.</summary>
        public int ErrorCode { get; set; }
        public long TimeMs { get; set; }
    }

    /// <summary>Pings a host and tells the handler the answer.</summary>
    public class HostPing : IDisposable
    {
        private IHostPingHandler _handler;
        private Ping _ping;

        public void SetHandler(IHostPingHandler handler)
        {
            _handler = handler;
        }

        public void StartPing(string host, int timeoutMs)
        {
            var thread = new Thread(() => Run(host, timeoutMs)) { IsBackground = true, Name = "Host ping" };
            thread.Start();
        }

        private void Run(string host, int timeoutMs)
        {
            var response = new HostPingResponse { Host = host };
            try
            {
                using (_ping = new Ping())
                {
                    var reply = _ping.Send(host, timeoutMs);
                    response.ErrorCode = reply.Status == IPStatus.Success ? 0 : ErrorCodes.HostUnreachable;
                    response.TimeMs = reply.RoundtripTime;
                }
            }
            catch (Exception exception) when (exception is PingException || exception is ArgumentException || exception is InvalidOperationException || exception is NotSupportedException)
            {
                response.ErrorCode = ErrorCodes.HostUnreachable;
            }
            var handler = _handler;
            if (handler != null)
                handler.OnHostPingComplete(response);
        }

        public void Dispose()
        {
            _handler = null;
        }
    }
}

namespace Clt.DomainResources
{
    public enum DoorOpenStates
    {
        Unknown = 0,
        Normal = 1,
        Closed = 2,
        Opened = 3,
        OpenForced = 4,
        Offline = 5
    }

    public enum DoorLockStates
    {
        Unknown = 0,
        Normal = 1,
        Locked = 2,
        Unlocked = 3
    }

    [Flags]
    public enum DoorAlertFlags
    {
        None = 0,
        HeldOpen = 1,
        Forced = 2,
        Tamper = 4
    }

    [Serializable]
    public class DoorStatus
    {
        public int DoorId { get; set; }
        public DoorOpenStates OpenState { get; set; }
        public DoorLockStates LockState { get; set; }
        public DoorAlertFlags AlertFlags { get; set; }
        /// <summary>When the server took the status (UTC).</summary>
        public DateTime Time { get; set; }
    }
}

namespace Clt
{
    /// <summary>What changed in a set of items: added, updated and removed (by id).</summary>
    public class ObjectUpdate<T>
    {
        public ObjectUpdate()
        {
            Added = new List<T>();
            Updated = new List<T>();
            Removed = new List<int>();
        }

        public List<T> Added { get; private set; }
        public List<T> Updated { get; private set; }
        public List<int> Removed { get; private set; }
    }
}

namespace CentralServer
{
    /// <summary>An action or event an external service offers.</summary>
    [Serializable]
    public class ExternalServiceTarget
    {
        public string Id { get; set; }
        public string Title { get; set; }
    }
}

namespace CentralServer
{
    /// <summary>A group of a directory service (LDAP) that a user group may stand for.</summary>
    [Serializable]
    public class ExternalUserGroup
    {
        public string Title { get; set; }
    }
}
