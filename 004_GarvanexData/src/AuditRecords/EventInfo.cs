/*
 * Describes one kind of audit event: its type, class, category, subcategory and group, all fixed
 * at construction, plus a map from audit record field types to FieldFormat entries. The
 * constructor creates that map empty and has AuditRecordFormatter.FillFormat populate it for the
 * event type, so the field layout is settled before any property is read. Nothing changes the
 * stored values afterwards, except that callers can edit the map through Fields.
 */
using System.Collections.Generic;
using CentralServer.Audit;

namespace Garvanex.Data.AuditRecords
{
    public class EventInfo
    {
        private readonly EventClass _eventClass;
        private readonly EventGroup _group;
        private readonly EventType _eventType;
        /// <summary>
        /// Filled once in the constructor; Fields hands out this same instance.
        /// </summary>
        private readonly IDictionary<AuditRecordFieldType, FieldFormat> _fields;
        private readonly string _category;
        private readonly string _subcategory;

        /// <summary>
        /// Arguments arrive in a different order from the properties: the fourth argument,
        /// subgroup, becomes Subcategory, and the group comes last.
        /// </summary>
        public EventInfo(EventType eventType, EventClass eventClass, string category, string subgroup, EventGroup group)
        {
            _category = category;
            _subcategory = subgroup;
            _eventClass = eventClass;
            _eventType = eventType;
            _group = group;
            _fields = new Dictionary<AuditRecordFieldType, FieldFormat>();
            // The fresh dictionary goes to FillFormat together with the event type; whatever that
            // call adds is exactly what Fields later returns, since nothing else in this class
            // touches the map.
            AuditRecordFormatter.FillFormat(eventType, _fields);
        }

        public EventType EventType
        {
            get { return _eventType; }
        }

        public EventClass EventClass
        {
            get { return _eventClass; }
        }

        public string Category
        {
            get { return _category; }
        }

        public string Subcategory
        {
            get { return _subcategory; }
        }

        public EventGroup Group
        {
            get { return _group; }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so adding or removing entries here changes the
        /// formats for every holder of this EventInfo; readonly only stops the field from being
        /// reassigned.
        /// </summary>
        public IDictionary<AuditRecordFieldType, FieldFormat> Fields
        {
            get { return _fields; }
        }

        /// <summary>
        /// Members carry no explicit values, so each one's number is its position, with None as 0
        /// and therefore the enum's default value; inserting or reordering members renumbers every
        /// member after it, which matters wherever the numeric value is stored or compared.
        /// </summary>
        public enum EventGroup
        {
            None,
            UserAuthentication,
            UserAdministerDevice,
            UserNavigateDevice,
            UserReceiveDataFromDevice,
            UserPasswordChanged,
            UserUnsuccessfulLogin,
            RemoteUpdateRequested,
            UserVcaDataReceived,
            UserMotionDataReceived,
            UserExternalDataReceived,
            CentralServer,
            FailoverActivating,
            ServerRestartedByWatchdog,
            RecordingServer,
            MirrorServer,
            ServerAction,
            ServerConfigurationLoaded,
            ServerFailoverStatusChanged,
            SyncronizationCompleted,
            UpdatedConfigurationSaved,
            RemoteUpdateInitiated,
            UserDefined,
            Server,
            ExternalUsers,
            AutoBackup,
            ServerConfig,
            ConfigReset,
            OpenVcaNotificationReceived,
            UserServer,
            UserDevice,
            UserChannel,
            UserNetwork,
            UserOrganisation,
            UserUser,
            UserUserGroup,
            UserUserGroupLdap,
            UserServerGroup,
            UserDeviceGroup,
            UserDeviceChannelGroup,
            UserConnection,
            UserRecordingGroup,
            UserRecordingProfile,
            UserRecordingSchedule,
            UserRecordingScheduleItem,
            UserMapGroup,
            UserLayoutGroup,
            UserVisualGroup,
            UserVideoWallGroup,
            UserUserButtonGroup,
            UserLayout,
            UserLayoutTemplate,
            UserVideoWall,
            UserUserButton,
            UserMap,
            UserMapItem,
            UserExternalServiceGroup,
            UserExternalService,
            UserSharedChannel,
            UserGeoMap,
            UserDataSource,
            UserDataSourceProfile,
            UserPolicies,
            UserFailoverCluster,
            UserEvent,
            UserAction,
            UserEventCondition,
            UserEventSchedule,
            UserGlobalEvent,
            UserEventActionRule,
            UserEventScheduleItem,
            UserMailServer,
            UserRelation,
            UserPermissions,
            UserPtzPreset,
            UserPtzTour,
            UserAudioInput,
            UserAudioOutput,
            UserArchiveDataDisplay,
            UserArchiveDataExport,
            UserBookmark,
            UserAuditLog,
            UserMonitoringData,
            UserPtzPanTilt,
            UserPtzZoom,
            UserPtzFocus,
            UserPtzIris,
            UserPtzAutoFocus,
            UserPtzAutoIris,
            UserArchiveDataReplication,
            UserArchiveDataSearch,
            UserArchiveDataTimeline,
            UserVideoWallLayoutSequence,
            UserVideoWallLayoutSequenceCurrent,
            UserVideoWallLayout,
            UserVideoWallObject,
            UserVideoWallViewport,
            UserBookmarkPopup,
            UserBookmarkSearch,
            UserArchiveDataExportSnapshot,
            UserProfileAdminPermissions,
            UserProfileGlobalUserPermissions,
            UserExternalServiceSearch,
            UserCopiedExportedItems,
            UserConfirmedServerWarningNotification,
            UserVcaSearch,
            UserExternalDataSearch,
            UserLiveExportSnapshot,
            ServerAudioOutputAction,
            ServerBookmark,
            UserDoor,
            UserAccessControl,
            UserOpcClient,
            Https,
            Storage,
            /// <summary>
            /// UserGeneric is the last member, so appending new members after it leaves all
            /// existing numbers unchanged.
            /// </summary>
            UserGeneric,
        }
    }
}
