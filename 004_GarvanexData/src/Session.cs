/*
 * Keeps the client-side state of one logged-in connection: the license, the features it unlocks,
 * the admin permissions, the current user, server and organization, and a DataReader scoped to
 * that organization. Initialize must be called first; it stores the connection, subscribes to its
 * state changes and, if already connected, loads everything through UpdateConnection.
 * UpdateConnection runs a fixed chain: product vendor and license give Features, and Features give
 * AllAdminPermissions, ActionTypeMap and EventTypeMap. After that the user's privileges, server
 * and organization are loaded. Reconnecting reruns that chain, changing the organization rebuilds
 * only the reader, and both raise DataChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using License = CentralServer.License;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Data
{
    /// <summary>
    /// Session for one connection; Dispose only detaches from the connection's StateChanged event.
    /// </summary>
    public class Session : IDisposable
    {
        /// <summary>
        /// Filled in place by UpdateConnection, so the instance handed out by AllowedObjectTypes
        /// stays current across reconnects.
        /// </summary>
        private readonly ICollection<CSObjectTypes> _allowedObjectTypes;

        /// <summary>
        /// One tracker per object type, except that every IResource-derived type shares the
        /// IResource entry (see GetIdTracker).
        /// </summary>
        private readonly Dictionary<Type, CsObjectIdTracker> _idTrackers;

        /// <summary>
        /// Filled in place like _allowedObjectTypes, so callers holding AdminPermissions see
        /// refreshed values after a reconnect.
        /// </summary>
        private readonly ICollection<AdminPermissions> _userPermissions;

        /// <summary>
        /// Filled by GetCurrentServer together with _server; it is not read anywhere in this class.
        /// </summary>
        private Clt.DomainResources.Server _centralServer;

        /// <summary>
        /// Raw server record from GetCurrentServer; UpdateConnection copies it into the public
        /// Server property.
        /// </summary>
        private Clt.DomainResources.Server _server;

        private int _currentOrganizationId;

        /// <summary>
        /// Null until UpdateConnection has run while connected; IsAdmin checks for null before
        /// using it.
        /// </summary>
        private Resource _user;

        /// <summary>
        /// Must be set before LoadFeatures runs, because the BolidOrion feature depends on it.
        /// </summary>
        private Vendors _productVendor;

        private ProductTypes _productType;

        ///<summary>
        /// Data changed event.
        ///</summary>
        public event EventHandler DataChanged;


        public Session()
        {
            // Seeded with -100 and shared with ObjectFactory, so objects the factory creates take
            // ids from this generator.
            IdGenerator = new IdGenerator(-100);
            ObjectFactory = new CsObjectFactory(IdGenerator);
            // The IResource tracker is created before any connection exists and gets its
            // DataManager only when UpdateConnection runs.
            _idTrackers = new Dictionary<Type, CsObjectIdTracker> {{typeof (IResource), new CsObjectIdTracker()}};
            _userPermissions = new SortedSet<AdminPermissions>();
            _allowedObjectTypes = new SortedSet<CSObjectTypes>();
        }

        public CsObjectFactory ObjectFactory { get; private set; }

        public IdGenerator IdGenerator { get; private set; }
 
        public License License { get; private set; }

        /// <summary>
        /// Null until a connected UpdateConnection completes, like License, AllAdminPermissions and
        /// the two type maps.
        /// </summary>
        public ICollection<Feature> Features { get; private set; }

        /// <summary>
        /// Permissions the license makes available at all; AdminPermissions holds those actually
        /// granted to the user.
        /// </summary>
        public ICollection<AdminPermissions> AllAdminPermissions { get; private set; }

        /// <summary>
        /// Replaced, not mutated, every time the organization or connection changes, so callers
        /// should not keep an old instance.
        /// </summary>
        public DataReader DataReader { get; private set; }

        public bool IsActive { get; private set; }

        public GarvanexConnection Connection { get; private set; }

        public ICollection<AdminPermissions> AdminPermissions
        {
            get { return _userPermissions; }
        }

        public ICollection<CSObjectTypes> AllowedObjectTypes
        {
            get { return _allowedObjectTypes; }
        }

        public DataManager DataManager
        {
            // Requires Initialize to have been called first, since Connection is null until then.
            get { return Connection.DataManager; }
        }

        /// <summary>
        /// Current user id
        /// </summary>
        public int UserId
        {
            get
            {
                return _user.Get(x => x.Id);
            }
        }

        public IResource User
        {
            get { return _user; }
        }

        /// <summary>
        /// Gets a value indicating whether the current user is an administrator (does not mean that he has an Administrator role in any organization).
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                // Organization id 0 means the user is not bound to any organization, so a user
                // with no organization counts as admin.
                return _user != null && _user.OrganizationId == 0;
            }
        }

        public bool IsOrganizationMode
        {
            // Organization id 0 means no organization is selected; any other value turns
            // organization mode on.
            get { return !(_currentOrganizationId == 0); }
        }

        public int CurrentOrganizationId
        {
            get { return _currentOrganizationId; }
            set
            {
                // UpdateReader runs only when SetField reports a change, so setting the same id
                // again keeps the current reader and raises no DataChanged.
                if(PropertyChangedNotifier.SetField(ref _currentOrganizationId, value))
                {
                    UpdateReader();
                }
            }
        }

        public Server Server
        {
            get; private set;
        }

        public bool IsCentralServer
        {
            get
            {
                // Roles is a flags value, so a server with several roles still counts as central
                // if the CentralServer bit is set.
                return Server.Roles.HasFlag(ServerRoles.CentralServer);
            }
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            // Repeated Dispose calls return here, so the handler is removed only once.
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            // Requires Initialize to have run first, since Connection is dereferenced without a
            // check.
            Connection.StateChanged -= _connection_StateChanged;
        }

        public void Initialize(GarvanexConnection connection)
        {
            Connection = connection;
            Connection.StateChanged += _connection_StateChanged;
            // Seeds IsActive from the current state so the first StateChanged is compared against
            // it and an already-connected session does not load twice.
            IsActive = Connection.IsConnected;

            UpdateConnection();
        }

        public CsObjectIdTracker GetIdTracker<T>()
        {
            var type = typeof (T);
            // For example, a tracker requested for any IResource-derived type resolves to the
            // shared IResource entry created in the constructor.
            if (typeof (IResource).IsAssignableFrom(type))
            {
                type = typeof (IResource);
            }
            CsObjectIdTracker idTracker;
            if (_idTrackers.TryGetValue(type, out idTracker))
            {
                return idTracker;
            }
            // A new tracker takes the current DataManager; later reconnects update it through the
            // loop in UpdateConnection.
            idTracker = new CsObjectIdTracker {DataManager = Connection.DataManager};
            _idTrackers.Add(type, idTracker);
            return idTracker;
        }

        private void UpdateConnection()
        {
            // With no connection or no central server client nothing is loaded, and License,
            // Features and the other values keep their previous values or stay null.
            if (!Connection.IsConnected || Connection.DataManager.CentralServerClient == null)
            {
                return;
            }

            _productType = CentralServer.InformationHelper.GetServerProductType();
            // The vendor is read before LoadFeatures because LoadFeatures checks _productVendor
            // for the BolidOrion feature.
            _productVendor = (Vendors) CentralServer.InformationHelper.GetServerProductVendor();
            License = Connection.DataManager.CentralServerClient.GetLicense();

            // Order matters: permissions, actions and events are all derived from the feature set
            // computed here.
            Features = LoadFeatures(License);
            AllAdminPermissions = LoadAdminPermissions(Features);
            ActionTypeMap = GetActions(Features);
            EventTypeMap = GetEvents(Features);


            //currently we use a single data manager for all the modules, but that may not be the case in the future
            foreach (var idTracker in _idTrackers)
            {
                idTracker.Value.DataManager = Connection.DataManager;
            }

            var userPrivileges = Connection.DataManager.AdminSession.GetEffectiveUserPrivileges();
            // Clear and refill instead of replacing the set, so references already handed out
            // through AdminPermissions see the new contents.
            _userPermissions.Clear();
            foreach (AdminPermissions p in userPrivileges.Permissions)
            {
                _userPermissions.Add(p);
            }
            _allowedObjectTypes.Clear();
            foreach (CSObjectTypes t in userPrivileges.PermittedObjectTypes)
            {
                _allowedObjectTypes.Add(t);
            }

            Connection.DataManager.Do(
                x =>
                {
                    x.Modules.Client.GetCurrentServer(out _server, out _centralServer);
                });

            // A new Server object is built on each connect; Key holds the server GUID as a string.
            Server = new Server
                         {
                             Id = _server.Id,
                             Title = _server.Title,
                             Roles = _server.Roles,
                             Key = _server.ServerGuid.ToString()
                         };

            int organizationId = 0;
            Connection.DataManager.Do(x => x.Modules.Client.GetCurrentUser(out organizationId, out _user));
            // Writes the field directly instead of using the setter, so UpdateReader runs exactly
            // once below even if the organization id did not change.
            _currentOrganizationId = organizationId;
            UpdateReader();
        }

        /// <summary>
        /// Example: a Standalone license with only the Maps flag gives Standalone, Maps, Audio and
        /// the Standalone/Global extras (Reports through GpsTracking), but not Networks or
        /// VideoWalls. A Free license gets only Free, its flag features and Audio.
        /// </summary>
        private ICollection<Feature> LoadFeatures(License license)
        {
            var result = new SortedSet<Feature>();

            if (license.Type == LicenseTypes.Free)
            {
                result.Add(Feature.Free);
            }
            if (license.Type == LicenseTypes.Standalone)
            {
                result.Add(Feature.Standalone);
            }
            if (license.Type == LicenseTypes.Global)
            {
                result.Add(Feature.Global);
            }

            // Each license feature flag is tested on its own with HasFlag, so any combination of
            // flags maps to matching features.
            if (license.FeatureFlags.HasFlag(LicenseFeatures.Organizations))
            {
                result.Add(Feature.Organizations);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.ServerFailover))
            {
                result.Add(Feature.Failovers);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.Maps))
            {
                result.Add(Feature.Maps);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.AdLdap))
            {
                result.Add(Feature.AdLdap);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.ExternalServices))
            {
                result.Add(Feature.ExternalServices);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.VisualGroups))
            {
                result.Add(Feature.VisualGroups);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.EventsActions))
            {
                result.Add(Feature.EventsActions);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.DataReplication))
            {
                result.Add(Feature.Replication);
            }
            if (license.FeatureFlags.HasFlag(LicenseFeatures.VideoContentAnalytics))
            {
                result.Add(Feature.Vca);
            }

            // Audio is added for every license type and flag set.
            result.Add(Feature.Audio);

            if (license.Type == LicenseTypes.Global || license.Type == LicenseTypes.Standalone)
            {
                result.Add(Feature.Reports);
                result.Add(Feature.SharedLayouts);
                result.Add(Feature.Multicast);
                result.Add(Feature.UserButtons);
                result.Add(Feature.ExternalData);
                result.Add(Feature.MailServers);
                result.Add(Feature.AccessControl);
                result.Add(Feature.AccessControlConfigTemp);
                // BolidOrion requires both a Standalone or Global license and the BolidOrion
                // vendor; without it GetActions and GetEvents leave out the BolidOrion entries.
                if (_productVendor == Vendors.BolidOrion)
                {
                    result.Add(Feature.BolidOrion);
                }
                result.Add(Feature.Opc);
                result.Add(Feature.GpsTracking);
            }
            if (license.Type == LicenseTypes.Global)
            {
                result.Add(Feature.Networks);
                result.Add(Feature.VideoWalls);
                result.Add(Feature.Connections);
                result.Add(Feature.Servers);
                result.Add(Feature.AddMultipleDevices);
            }
            return result;
        }

        /// <summary>
        /// Returns whether the license features allow an admin permission. Permissions without a
        /// feature check, including any not listed here, fall to true.
        /// </summary>
        private bool IsPermissionAvailable(AdminPermissions adminPermission, ICollection<Feature> features)
        {
            switch (adminPermission)
            {
                case CentralServer.AdminPermissions.Organizations:
                    return features.Contains(Feature.Organizations);
                case CentralServer.AdminPermissions.Users:
                    return true;
                case CentralServer.AdminPermissions.Visuals:
                    return features.Contains(Feature.UserButtons);
                case CentralServer.AdminPermissions.VisualGroups:
                    return features.Contains(Feature.VisualGroups);
                case CentralServer.AdminPermissions.EventLogs:
                    return true;
                case CentralServer.AdminPermissions.ExternalData:
                    return features.Contains(Feature.ExternalData);
                case CentralServer.AdminPermissions.Maps:
                    return features.Contains(Feature.Maps);
                case CentralServer.AdminPermissions.Networks:
                    return features.Contains(Feature.Networks);
                case CentralServer.AdminPermissions.ExternalServices:
                    return features.Contains(Feature.ExternalServices);
                case CentralServer.AdminPermissions.Storages:
                    return true;
                case CentralServer.AdminPermissions.Layouts:
                    return features.Contains(Feature.SharedLayouts);
                case CentralServer.AdminPermissions.VideoWalls:
                    return features.Contains(Feature.VideoWalls);
                case CentralServer.AdminPermissions.Devices:
                    return true;
                case CentralServer.AdminPermissions.RecordingProfiles:
                    return true;
                case CentralServer.AdminPermissions.Clusters:
                    return true;
                case CentralServer.AdminPermissions.RecordingConfigurations:
                    return true;
                case CentralServer.AdminPermissions.EventsActions:
                    return features.Contains(Feature.EventsActions);
                case CentralServer.AdminPermissions.Licences:
                    return true;
                case CentralServer.AdminPermissions.AdLdapSchema:
                    // Both the AD/LDAP schema and the domain configuration mode permissions depend
                    // on a Global license, not on the AdLdap flag.
                    return features.Contains(Feature.Global);
                case CentralServer.AdminPermissions.DomainConfigurationMode:
                    return features.Contains(Feature.Global);
                case CentralServer.AdminPermissions.ServerLDAP:
                    return true;
                case CentralServer.AdminPermissions.ServerUpdates:
                    return true;
                case CentralServer.AdminPermissions.Connections:
                    return true;
                default:
                    return true;
            }
        }

        private ICollection<AdminPermissions> LoadAdminPermissions(ICollection<Feature> features)
        {
            var result = new SortedSet<AdminPermissions>();
            // Walks every value of the enum, so a new permission value appears in
            // AllAdminPermissions unless IsPermissionAvailable rejects it.
            foreach (AdminPermissions adminPermission in Enum.GetValues(typeof(AdminPermissions)).Cast<AdminPermissions>())
            {
                if (IsPermissionAvailable(adminPermission, features))
                {
                    result.Add(adminPermission);
                }
            }
            return result;
        }

        private void _connection_StateChanged(object sender, EventArgs e)
        {
            // IsActive records the last state seen, so repeated notifications for the same state
            // do nothing.
            if (!Connection.IsConnected)
            {
                if (!IsActive)
                {
                    return;
                }
                IsActive = false;
                OnDisconnected();
                return;
            }

            if (IsActive)
            {
                return;
            }

            IsActive = true;
            // Reloads all state before raising Connected, so Connected handlers see the refreshed
            // license, permissions and reader.
            UpdateConnection();
            OnConnected();
        }

        protected void OnDataChanged()
        {
            // Copies the delegate to a local first so that a handler unsubscribing between the
            // null check and the call cannot cause a null call.
            var handler = DataChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void UpdateReader()
        {
            // Requires Connection to be set. A CurrentOrganizationId set before Initialize would
            // fail here.
            DataReader = new DataReader {DataManager = Connection.DataManager, OrganizationId = CurrentOrganizationId};
            DataReader.Initialize();
            // Raised after the new reader is initialized, so DataChanged handlers read data for
            // the new organization.
            OnDataChanged();
        }

        ///<summary>
        /// Disconnected event.
        ///</summary>
        public event EventHandler Disconnected;

        private void OnDisconnected()
        {
            var handler = Disconnected;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        ///<summary>
        /// Connected event.
        ///</summary>
        public event EventHandler Connected;

        private void OnConnected()
        {
            var handler = Connected;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps each action type to the resource types it applies to; rebuilt on every connect from
        /// the current features.
        /// </summary>
        public IDictionary<ActionTypes, IList<ResourceType>> ActionTypeMap
        {
            get; private set;
        }

        public IDictionary<EventTypes, IList<ResourceType>> EventTypeMap
        {
            get; private set;
        }
        
        /// <summary>
        /// Builds a new dictionary on each call. Each key is added with Add, so a repeated key
        /// would throw; BolidOrion device control is included only when that feature is present.
        /// </summary>
        private IDictionary<ActionTypes, IList<ResourceType>> GetActions(ICollection<Feature> features)
        {
            var actions = new Dictionary<ActionTypes, IList<ResourceType>>();
            actions.Add(ActionTypes.SELECT_LAYOUT, new List<ResourceType>() { ResourceType.UserButton });
            actions.Add(ActionTypes.PLAY_SOUND_LOOPED, new List<ResourceType>() { ResourceType.User });
            actions.Add(ActionTypes.PLAY_SOUND_ON_UBCLICK, new List<ResourceType>() { ResourceType.User });
            actions.Add(ActionTypes.START_MOTION_RECORDING, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.STOP_MOTION_RECORDING, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.SHOW_RECORDING, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.SET_BOOLEAN_RESOURCE_STATE, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.SET_NUMERIC_RESOURCE_STATE, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.ADD_BOOKMARK, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.SEND_GLOBAL_EVENT, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.SET_CONDITION, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.SELECT_VIDEOWALL_SCREENSHOT, new List<ResourceType>() { ResourceType.VIDEOWALLITEM });
            actions.Add(ActionTypes.DISPLAY_VIDEOWALL_MESSAGE, new List<ResourceType>() { ResourceType.VIDEOWALLITEM });
            actions.Add(ActionTypes.UNSET_CONDITION, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.SETPTZ, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.SET_ITEM_TAG, new List<ResourceType>() { ResourceType.CLUSTER, ResourceType.Device, ResourceType.IOPORT, ResourceType.SOFTTRIGGER });
            actions.Add(ActionTypes.SELECT_MAP, new List<ResourceType>() { ResourceType.CLUSTER, ResourceType.CUSTOMFUNCTION });
            actions.Add(ActionTypes.SET_SERVER_MODE, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.GENERATE_ALERT, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.SHOW_IN_EXTERNAL_SERVICE, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.POPUP_MESSAGE, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.EXECUTE_PROGRAM, new List<ResourceType>() { ResourceType.Server });
            actions.Add(ActionTypes.RESET_NUMERIC_RESOURCE_STATE, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.CHANGE_RESOURCE_COLOR, new List<ResourceType>() { ResourceType.CLUSTER });
            actions.Add(ActionTypes.CONTROL_WIEGAND, new List<ResourceType> { ResourceType.GENERIC_DEVICE});
            actions.Add(ActionTypes.CONTROL_GENERIC_DEVICE, new List<ResourceType> { ResourceType.GENERIC_DEVICE });
            actions.Add(ActionTypes.SET_GENERIC_DEVICE_STATE, new List<ResourceType> { ResourceType.GENERIC_DEVICE });
            if (features.Contains(Feature.BolidOrion))
            {
                actions.Add(ActionTypes.CONTROL_BOLID_ORION_DEVICE, new List<ResourceType> {ResourceType.BOLID_ORION_DEVICE});
            }
            actions.Add(ActionTypes.SHARE_MEDIA_FILE, new List<ResourceType> { ResourceType.MEDIA_FILE });
            actions.Add(ActionTypes.CONTROL_ACCESS_POINT, new List<ResourceType> { ResourceType.ACCESS_POINT });
            return actions;
        }

        /// <summary>
        /// Same pattern as GetActions for event types; the two BolidOrion entries are added only
        /// when the BolidOrion feature is present.
        /// </summary>
        private IDictionary<EventTypes, IList<ResourceType>> GetEvents(ICollection<Feature> features)
        {
            var events = new Dictionary<EventTypes, IList<ResourceType>>();
            events.Add(EventTypes.SERVER_EVENT, new List<ResourceType>() { ResourceType.UserButton });
            events.Add(EventTypes.CLUSTER_CONFIG_CHANGE, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.CLUSTER_ADD_DEVICE, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.CLUSTER_ADD_IOPORT, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.CLUSTER_REMOVE_DEVICE, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.CLUSTER_REMOVE_IOPORT, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.CLUSTER_CREATE, new List<ResourceType>() { ResourceType.Server });
            events.Add(EventTypes.CLUSTER_DELETE, new List<ResourceType>() { ResourceType.Server });
            events.Add(EventTypes.CLUSTER_ADD_SOFTTRIGGER, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.CLUSTER_REMOVE_SOFTTRIGGER, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.IOPORT_EVENT, new List<ResourceType>() { ResourceType.CUSTOMFUNCTION });
            events.Add(EventTypes.EVENTLOG_EVENT, new List<ResourceType>() { ResourceType.CLUSTER });
            events.Add(EventTypes.SHOWMESSAGE_EVENT, new List<ResourceType>() { ResourceType.Server });
            events.Add(EventTypes.SERVER_MODE_CHANGED, new List<ResourceType>() { ResourceType.Server });
            events.Add(EventTypes.DEVICE_EVENT, new List<ResourceType>() { ResourceType.CLUSTER });
            if (features.Contains(Feature.BolidOrion))
            {
                events.Add(EventTypes.BOLID_ORION_DEVICE_EVENT, new List<ResourceType> { ResourceType.CLUSTER});
            }
            if (features.Contains(Feature.BolidOrion))
            {
                events.Add(EventTypes.CONTROL_BOLID_ORION_DEVICE, new List<ResourceType> {ResourceType.BOLID_ORION_DEVICE});
            }
            events.Add(EventTypes.VIRTUAL_POINT_EVENT, new List<ResourceType>() { ResourceType.VIRTUAL_POINT });
            events.Add(EventTypes.ACCESS_POINT_EVENT, new List<ResourceType> { ResourceType.ACCESS_POINT });

            return events;
        }
    }
}
