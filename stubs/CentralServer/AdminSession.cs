// Stand-in for the central server's client API: the administration calls of a session.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CentralServer
{
    /// <summary>The administration side of a session: reading and changing configuration objects.</summary>
    public partial class AdminSession
    {
        private readonly LocalServer.SessionState _session;

        internal AdminSession(LocalServer.SessionState session, Modules modules)
        {
            _session = session;
            Modules = modules;
        }

        public Modules Modules { get; private set; }

        private static LocalServer Server
        {
            get { return LocalServer.Instance; }
        }

        public ObjectResult GetObjects(ObjectRequest request)
        {
            _session.CheckFull();
            return Server.GetObjects(request);
        }

        public ObjectResult GetObjects(ObjectRequestEx request)
        {
            _session.CheckFull();
            return Server.GetObjects(request);
        }

        public UpdateResult UpdateObjects(UpdateRequest request)
        {
            _session.CheckFull();
            if (!IsAdministrator())
                return new UpdateResult { ErrorCode = ErrorCodes.AccessDenied };
            return Server.UpdateObjects(_session, request);
        }

        /// <summary>Reads the objects of a configuration file (a backup) without changing the server.</summary>
        public static ObjectResult GetObjectsFromFile(string fileName, ObjectRequest request)
        {
            var store = LocalServer.ReadBackup(fileName);
            var result = new ObjectResult { Version = store.Version };
            foreach (var pair in request.Types)
            {
                var type = ObjectClasses.GetClass(pair.Key);
                if (type == null)
                    continue;
                var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
                Dictionary<int, LocalServer.Entry> kind;
                if (store.Objects.TryGetValue(pair.Key, out kind))
                    foreach (var entry in kind.Values.Where(x => x.Version > pair.Value).OrderBy(x => x.Object.Id))
                        list.Add(LocalServer.CopyForClient(entry.Object));
                result.ListDictionary[pair.Key] = list;
            }
            return result;
        }

        /// <summary>The device models the server's drivers support.</summary>
        public IList<DeviceModel> GetDeviceModels()
        {
            _session.CheckFull();
            return DeviceModels.All.Select(ObjectCopier.DeepCopy).ToList();
        }

        private bool IsAdministrator()
        {
            if (_session.UserId == BuiltIn.AdministratorAccount)
                return true;
            return Server.GetAll(CSObjectTypes.Relation).Cast<Relation>()
                .Any(x => x.ParentId == BuiltIn.AdministratorsGroup && x.ChildId == _session.UserId);
        }

        /// <summary>What the session's user may administer: everything for administrators, nothing otherwise.</summary>
        public EffectiveUserPrivileges GetEffectiveUserPrivileges()
        {
            _session.CheckFull();
            var result = new EffectiveUserPrivileges();
            if (IsAdministrator())
            {
                result.Permissions.AddRange(Enum.GetValues(typeof(AdminPermissions)).Cast<AdminPermissions>());
                result.PermittedObjectTypes.AddRange(ObjectClasses.Kinds);
            }
            return result;
        }
    }

    /// <summary>The device models known to the server.</summary>
    internal static class DeviceModels
    {
        public const int ExternalSourceModelId = 4263;

        public static readonly DeviceModel[] All =
        {
            new DeviceModel { Id = 1, Title = "RTSP camera", Vendor = "Generic", ChannelCount = 1, DriverData = "rtsp", Capabilities = DeviceModelCapabilities.Network | DeviceModelCapabilities.NetworkAttachedDisk | DeviceModelCapabilities.SupportsNetwork | DeviceModelCapabilities.HostAndPort | DeviceModelCapabilities.NetworkHostAllowed | DeviceModelCapabilities.MDConfigurable },
            new DeviceModel { Id = 2, Title = "ONVIF camera", Vendor = "Generic", ChannelCount = 1, DriverData = "onvif", Capabilities = DeviceModelCapabilities.Network | DeviceModelCapabilities.NetworkAttachedDisk | DeviceModelCapabilities.SupportsNetwork | DeviceModelCapabilities.HostAndPort | DeviceModelCapabilities.NetworkHostAllowed | DeviceModelCapabilities.MDConfigurable | DeviceModelCapabilities.WebConfiguring },
            new DeviceModel { Id = 3, Title = "ONVIF video encoder", Vendor = "Generic", ChannelCount = 4, DriverData = "onvif", Capabilities = DeviceModelCapabilities.Network | DeviceModelCapabilities.NetworkAttachedDisk | DeviceModelCapabilities.SupportsNetwork | DeviceModelCapabilities.HostAndPort | DeviceModelCapabilities.NetworkHostAllowed | DeviceModelCapabilities.MDConfigurable | DeviceModelCapabilities.WebConfiguring },
            new DeviceModel { Id = 5, Title = "Replication", Vendor = "Generic", ChannelCount = 1, DriverData = "replication", Capabilities = DeviceModelCapabilities.Replication | DeviceModelCapabilities.Internal },
            new DeviceModel { Id = ExternalSourceModelId, Title = "External source", Vendor = "Generic", ChannelCount = 1, DriverData = "external", Capabilities = DeviceModelCapabilities.None }
        };
    }

    /// <summary>Facts about the connected server's product, and its configuration files.</summary>
    public static partial class InformationHelper
    {
        public static ProductTypes GetServerProductType()
        {
            return ProductTypes.Standard;
        }

        /// <summary>The vendor number of the server's product (0: the product's own make).</summary>
        public static int GetServerProductVendor()
        {
            return 0;
        }

        /// <summary>Brings a configuration file to the current format; files this server writes already are.</summary>
        public static void UpgradeConfigurationDB(string fileName, bool makeBackup)
        {
            LocalServer.ReadBackup(fileName);
        }
    }
}
