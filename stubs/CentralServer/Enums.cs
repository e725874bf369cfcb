// Stand-in for the central server's client API: the enumerations of object kinds, resource kinds,
// permissions, events, actions, licences and server roles.
using System;

namespace CentralServer
{
    /// <summary>Kinds of configuration objects. Each member is named after its object class.</summary>
    public enum CSObjectTypes
    {
        None = 0,
        Server = 1,
        ServerGroup = 2,
        User = 3,
        UserGroup = 4,
        UserGroupLdap = 5,
        DeviceChannel = 6,
        DeviceChannelGroup = 7,
        Device = 8,
        DeviceGroup = 9,
        RecordingProfile = 10,
        RecordingConfig = 11,
        RecordingSchedule = 12,
        RecordingScheduleItem = 13,
        Layout = 14,
        LayoutGroup = 15,
        Organization = 16,
        Resource = 17,
        Relation = 18,
        Permission = 19,
        Connection = 20,
        Event = 21,
        Action = 22,
        EventActionRule = 23,
        EventCondition = 24,
        EventSchedule = 25,
        EventScheduleItem = 26,
        GlobalEvent = 27,
        Map = 28,
        GeoMap = 29,
        MapGroup = 30,
        MapItem = 31,
        MailServer = 32,
        LayoutTemplate = 33,
        FailoverCluster = 34,
        BinaryData = 35,
        Network = 36,
        VisualGroup = 37,
        VideoWall = 38,
        VideoWallGroup = 39,
        UserButton = 40,
        UserButtonGroup = 41,
        ServerStorage = 42,
        ExternalService = 43,
        ExternalServiceGroup = 44,
        Policies = 45,
        SharedChannel = 46,
        DataSource = 47,
        DataSourceProfile = 48,
        UserProfile = 49,
        SoftwareCounter = 50,
        ReportConfig = 51,
        DoorConfig = 52,
        AccessControlConfig = 53,
        BolidOrionConfig = 54,
        OpcClientConfig = 55,
        HttpsCertificate = 56,
        StorageDirectory = 57,
        DirectoryKey = 58,
        /// <summary>In a request by resources: the relations in which the requested resources are the parent.</summary>
        ResourceRelations = 59,
        DeviceModel = 10006
    }

    /// <summary>
    /// Kinds of resources. The members shared with <see cref="CSObjectTypes"/> have the same
    /// numbers; the others are parts of devices and client-side items that have no object class.
    /// </summary>
    public enum ResourceType
    {
        /// <summary>Any kind, where a kind is asked for as a filter.</summary>
        Any = -1,
        None = 0,
        Server = 1,
        ServerGroup = 2,
        User = 3,
        UserGroup = 4,
        UserGroupLdap = 5,
        DeviceChannel = 6,
        DeviceChannelGroup = 7,
        Device = 8,
        DeviceGroup = 9,
        RecordingProfile = 10,
        RecordingConfig = 11,
        RecordingSchedule = 12,
        Layout = 14,
        LayoutGroup = 15,
        Organization = 16,
        Resource = 17,
        Connection = 20,
        Event = 21,
        Action = 22,
        EventActionRule = 23,
        EventCondition = 24,
        EventSchedule = 25,
        GlobalEvent = 27,
        Map = 28,
        GeoMap = 29,
        MapGroup = 30,
        MailServer = 32,
        LayoutTemplate = 33,
        FailoverCluster = 34,
        Network = 36,
        VisualGroup = 37,
        VideoWall = 38,
        VideoWallGroup = 39,
        UserButton = 40,
        UserButtonGroup = 41,
        ServerStorage = 42,
        ExternalService = 43,
        ExternalServiceGroup = 44,
        SharedChannel = 46,
        DataSource = 47,
        DataSourceProfile = 48,
        UserProfile = 49,
        SoftwareCounter = 50,
        ReportConfig = 51,
        DoorConfig = 52,
        AccessControlConfig = 53,
        BolidOrionConfig = 54,
        OpcClientConfig = 55,
        HttpsCertificate = 56,
        StorageDirectory = 57,
        CLUSTER = 101,
        IOPORT = 102,
        SOFTTRIGGER = 103,
        CUSTOMFUNCTION = 104,
        VIDEOWALLITEM = 105,
        ACCESS_POINT = 106,
        BOLID_ORION_DEVICE = 107,
        GENERIC_DEVICE = 108,
        MEDIA_FILE = 109,
        VIRTUAL_POINT = 110,
        PORTAL_ITEM = 111
    }

    /// <summary>What an <see cref="UpdateRequestObject"/> does with its object.</summary>
    public enum RequestOperationType
    {
        Create = 0,
        Update = 1,
        Delete = 2
    }

    /// <summary>Licence kinds, lowest first.</summary>
    public enum LicenseTypes
    {
        Free = 0,
        SmallBusiness = 1,
        Standalone = 2,
        SecurePro = 3,
        Enterprise = 4,
        SecureEnt = 5,
        Global = 6,
        Upgrade = 7
    }

    [Flags]
    public enum LicenseFeatures
    {
        None = 0,
        Organizations = 1,
        ServerFailover = 2,
        Maps = 4,
        AdLdap = 8,
        ExternalServices = 16,
        VisualGroups = 32,
        EventsActions = 64,
        DataReplication = 128,
        VideoContentAnalytics = 256
    }

    [Flags]
    public enum ServerRoles
    {
        None = 0,
        CentralServer = 1,
        Failover = 2,
        Mirror = 4,
        ReplicationServer = 8,
        ArchiveServer = 16,
        Basis = 32,
        Local = 64,
        LocalAdmin = 128,
        Master = 256,
        Primary = 512
    }

    public enum ProductTypes
    {
        Standard = 0,
        Inspector = 1,
        Upgrade = 2
    }

    public enum FailoverServerStatus
    {
        Unknown = 0,
        Standby = 1,
        Active = 2,
        Failed = 3
    }

    [Flags]
    public enum BackupFileGroup
    {
        None = 0,
        Configuration = 1,
        Events = 2,
        Audit = 4,
        VCA = 8
    }

    public enum RecordingStreamTypes
    {
        Main = 0,
        Substream = 1,
        EdgeStream = 2
    }

    public enum UserConnectionTypes
    {
        Unknown = 0,
        Admin = 1,
        Client = 2,
        Web = 3,
        Mobile = 4
    }

    [Flags]
    public enum DeviceModelCapabilities
    {
        None = 0,
        DirectAttachedStorage = 1 << 0,
        FixedServer = 1 << 1,
        FixedTitle = 1 << 2,
        HostAndPort = 1 << 3,
        Internal = 1 << 4,
        MDConfigurable = 1 << 5,
        MDServerSide = 1 << 6,
        MotionDetectorHardware = 1 << 7,
        Network = 1 << 8,
        NetworkAttachedDisk = 1 << 9,
        NetworkDAS = 1 << 10,
        NetworkHostAllowed = 1 << 11,
        NetworkStorage = 1 << 12,
        Replication = 1 << 13,
        ReplicationGateway = 1 << 14,
        SeasonalityGenerator = 1 << 15,
        SupportsNetwork = 1 << 16,
        UdpReceiver = 1 << 17,
        UdpSender = 1 << 18,
        WebConfiguring = 1 << 19
    }


    public enum ActionTypes
    {
        UnknownAction = 0,
        ADDLIVEMARKER = 1,
        ADDRECORDINGMARKER = 2,
        ADD_BOOKMARK = 3,
        ActivatePtzPreset = 4,
        ActivateRecordingProfile = 5,
        ActivateSubstreamRecordingProfile = 6,
        BolidOrion = 7,
        CHANGE_RESOURCE_COLOR = 8,
        CONTROL_ACCESS_POINT = 9,
        CONTROL_BOLID_ORION_DEVICE = 10,
        CONTROL_GENERIC_DEVICE = 11,
        CONTROL_WIEGAND = 12,
        ControlAIManageAccessControlDoorAction = 13,
        ControlBolidOrionCamera = 14,
        ControlDigitalOutput = 15,
        CreateBookmark = 16,
        CreateBookmarkInArchive = 17,
        CreateVideoSnapshotAndSendToRecipient = 18,
        CreateVideoSnapshotAndStoreToArchive = 19,
        DISPLAY_VIDEOWALL_MESSAGE = 20,
        Disable = 21,
        EXECUTE_PROGRAM = 22,
        ExportSnapshot = 23,
        ExternalService = 24,
        GENERATE_ALERT = 25,
        HighlightOnMap = 26,
        ManageAccessControlDoor = 27,
        OpcClient = 28,
        PLAY_SOUND_LOOPED = 29,
        PLAY_SOUND_ON_UBCLICK = 30,
        POPUP_MESSAGE = 31,
        PopupObject = 32,
        RESET_NUMERIC_RESOURCE_STATE = 33,
        RunProgram = 34,
        SELECT_LAYOUT = 35,
        SELECT_MAP = 36,
        SELECT_VIDEOWALL_SCREENSHOT = 37,
        SENDALERT = 38,
        SEND_GLOBAL_EVENT = 39,
        SETPTZ = 40,
        SET_BOOLEAN_RESOURCE_STATE = 41,
        SET_CONDITION = 42,
        SET_GENERIC_DEVICE_STATE = 43,
        SET_ITEM_TAG = 44,
        SET_NUMERIC_RESOURCE_STATE = 45,
        SET_SERVER_MODE = 46,
        SHARE_MEDIA_FILE = 47,
        SHOW_IN_EXTERNAL_SERVICE = 48,
        SHOW_RECORDING = 49,
        STARTRECORDING = 50,
        START_MOTION_RECORDING = 51,
        STOP_MOTION_RECORDING = 52,
        SendEventAndInterestingPictureToClients = 53,
        SendEventToClient = 54,
        SendHttpRequest = 55,
        SendMail = 56,
        SendMailAndSnapshot = 57,
        SnmpTrap = 58,
        StartAudioOutput = 59,
        StopAudioOutput = 60,
        UNSET_CONDITION = 61,
        WriteToApplicationLog = 64,
        WriteToAuditLog = 65
    }

    public enum EventTypes
    {
        None = 0,
        ACCESS_POINT_EVENT = 1,
        AccessControlDoorOpen = 2,
        BOLID_ORION_DEVICE_EVENT = 3,
        BolidOrion = 4,
        BolidOrionCameraAlarm = 5,
        CLUSTER_ADD_DEVICE = 6,
        CLUSTER_ADD_IOPORT = 7,
        CLUSTER_ADD_SOFTTRIGGER = 8,
        CLUSTER_CONFIG_CHANGE = 9,
        CLUSTER_CREATE = 10,
        CLUSTER_DELETE = 11,
        CLUSTER_REMOVE_DEVICE = 12,
        CLUSTER_REMOVE_IOPORT = 13,
        CLUSTER_REMOVE_SOFTTRIGGER = 14,
        CONTROL_BOLID_ORION_DEVICE = 15,
        Condition = 16,
        DEVICE_EVENT = 17,
        DatabaseLogInScheduled = 18,
        EVENTLOG_EVENT = 19,
        IOPORT_EVENT = 20,
        OpcClientEvent = 21,
        SERVER_EVENT = 22,
        SERVER_MODE_CHANGED = 23,
        SHOWMESSAGE_EVENT = 24,
        VIRTUAL_POINT_EVENT = 25
    }

    /// <summary>Administration rights; each value is a bit number of <see cref="Flags{T}"/>, negative values are no bit.</summary>
    public enum AdminPermissions
    {
        None = -1,
        ActionRules = 0,
        AdLdapSchema = 1,
        AdministrationProfiles = 2,
        AmeAutodiscoverDevices = 3,
        AutomatedBackup = 4,
        CanConfigureDevices = 5,
        ChannelsConfig = 6,
        Clusters = 7,
        Connections = 8,
        Devices = 9,
        DevicesConfig = 10,
        DomainConfigurationMode = 11,
        EventAction = 12,
        EventLogs = 13,
        EventsActions = 14,
        ExternalData = 15,
        ExternalServices = 16,
        ImportConfiguration = 17,
        Layouts = 18,
        Licences = 19,
        ManagingNewDevices = 20,
        Maps = 21,
        Networks = 22,
        Organizations = 23,
        OrganizationsWrite = 24,
        QuickSetupWizard = 25,
        RecordingConfigurations = 26,
        RecordingProfiles = 27,
        ServerLDAP = 28,
        ServerUpdates = 29,
        ServersAdd = 30,
        Storages = 31,
        SystemUpgrade = 32,
        UseView = 33,
        UserManagement = 34,
        Users = 35,
        UsersAdd = 36,
        VMSAdminControl = 37,
        VideoWalls = 38,
        ViewAccessControl = 39,
        ViewAuditJournal = 40,
        ViewChannels = 41,
        ViewDataSource = 42,
        ViewDevices = 43,
        ViewEvents = 44,
        ViewExternalService = 45,
        ViewLayoutTemplates = 46,
        ViewLayouts = 47,
        ViewMailServer = 48,
        ViewMaps = 49,
        ViewMonitoring = 50,
        ViewNetworks = 51,
        ViewReport = 52,
        ViewScheduledRecording = 53,
        ViewSharedSource = 54,
        ViewUserButtons = 55,
        ViewUsers = 56,
        ViewVideoWall = 57,
        ViewVisualGroups = 58,
        VisualGroups = 59,
        Visuals = 60
    }

    /// <summary>Rights on one resource; each value is a bit number of <see cref="Flags{T}"/>, negative values are no bit.</summary>
    public enum UserPermissions
    {
        None = -1,
        All = -2,
        View = 0,
        Control = 1,
        Playback = 2,
        Export = 3,
        Configure = 4,
        Manage = 5
    }

    /// <summary>Client rights of a user profile; each value is a bit number of <see cref="Flags{T}"/>, negative values are no bit.</summary>
    public enum GlobalUserPermissions
    {
        None = -1,
        LiveView = 0,
        Playback = 1,
        Export = 2,
        PtzControl = 3,
        AudioListen = 4,
        AudioTalk = 5,
        Bookmarks = 6,
        Layouts = 7,
        Maps = 8,
        VideoWalls = 9
    }

}

namespace CentralServer
{
    /// <summary>Makers of the server product.</summary>
    public enum Vendors
    {
        Default = 0,
        BolidOrion = 1
    }
}

namespace CentralServer
{
    public enum ServerSyncMode
    {
        None = 0,
        Configuration = 1,
        Full = 2
    }

    public enum MotionDetectorModes
    {
        None = 0,
        Disabled = 1,
        Always = 2,
        Client = 3,
        ClientSide = 4,
        ServerSide = 5,
        Hardware = 6,
        External = 7,
        AutomaticRestricted = 8,
        HardwareOrSoftwareHighAccuracy = 9,
        HardwareOrSoftwareHighPerformance = 10
    }

    [Flags]
    public enum UserFlags
    {
        None = 0,
        ChangePasswordAtLogon = 1,
        CannotChangePassword = 2,
        NeverExpirePassword = 4,
        PasswordNeverValid = 8
    }

    public enum SharedChannelTypes
    {
        Unknown = 0,
        GenericRTMP = 1,
        Youtube = 2,
        Wowza = 3
    }

    public enum EventActionRulePauseMode
    {
        Resets = 0,
        CreateSeparateAction = 1,
        ExtendPostponedActionPauseTime = 2
    }

    public enum AccessControlTypes
    {
        None = 0,
        NetAxUtility = 1,
        KeyReader = 2
    }

    /// <summary>The period a report covers, which is also how often an automatic report runs.</summary>
    public enum ReportDateRanges
    {
        Day = 0,
        Week = 1,
        Month = 2
    }

    public enum ReportTypes
    {
        Counter = 0
    }

    public enum DataSourceTypes
    {
        NONE = 0,
        COM = 1,
        TCP = 2,
        UDP = 3
    }

    public enum MailServerSecurityMode
    {
        None = 0
    }
}

namespace CentralServer
{
    public enum UserDescriptionRequestModes
    {
        None = 0,
        Request = 1
    }

    public enum ReportChartTypes
    {
        Bar = 0,
        Line = 1,
        Pie = 2
    }

    public enum ReportValueTypes
    {
        Sum = 0,
        Average = 1
    }

    public enum ReportGroupingIntervals
    {
        Counters = 0,
        Minute = 1,
        Hour = 2,
        Day = 3,
        Week = 4,
        Month = 5
    }

    public enum ReportPieGroupTypes
    {
        Hour = 0,
        Day = 1
    }

    [Flags]
    public enum PosConfigRuleFlags
    {
        None = 0,
        CaseInsensitive = 1 << 0,
        FieldMapping = 1 << 1,
        IgnoreCase = 1 << 2,
        IgnoreErrors = 1 << 3,
        IsCardTypeFilter = 1 << 4,
        IsMapping = 1 << 5,
        IsRedacted = 1 << 6,
        IsRegExp = 1 << 7,
        Pattern = 1 << 8,
        PostProcessing = 1 << 9,
        PreProcessing = 1 << 10,
        RuleOrder = 1 << 11,
        StaticHeader = 1 << 12,
        Text = 1 << 13,
        TransactionEnd = 1 << 14,
        TransactionStart = 1 << 15,
        User = 1 << 16,
        VerifyStaticHeader = 1 << 17
    }

    [Flags]
    public enum ServerStatusRequestFlags
    {
        None = 0,
        OpcClientStatus = 1,
        AccessControl = 2
    }

    public enum ExportSnapshotType
    {
        Local = 0,
        Network = 1,
        Ftp = 2
    }

    public enum ExportSnapshotStreamType
    {
        LivedataMainstreamPage = 0,
        LivedataSubstreamPage = 1
    }

    public enum InstallationStates
    {
        NotInstalled = 0,
        Installed = 1,
        PackageDoesNotExist = 2
    }

    public enum InstallationPackages
    {
        Server = 0,
        Vms = 1,
        Console32 = 2,
        Console64 = 3,
        Monitor32 = 4,
        Monitor64 = 5,
        Recording32 = 6,
        Recording64 = 7,
        X86 = 8,
        X64 = 9
    }

    public enum InstallationTaskCommands
    {
        Install = 0,
        Upgrade = 1,
        Cancel = 2
    }

    [Flags]
    public enum OpcItemAccessRightsFlags
    {
        None = 0,
        Read = 1,
        Write = 2
    }

    [Flags]
    public enum OpcItemNodeFlags
    {
        None = 0,
        HasChildren = 1,
        IsItem = 2
    }

    public enum OrionEventCodes
    {
        Off = 0
    }
}

namespace CentralServer
{
    public enum AccessControlDoorActionCodes
    {
        Open = 0,
        Close = 1,
        Lock = 2,
        Unlock = 3
    }

    public enum OrionCameraActionCodes
    {
        Unknown = 0,
        Arm = 1,
        Disarm = 2
    }

    public enum OrionCameraEventCodes
    {
        OrionCommunicationProtocolError = 0,
        Alarm = 1,
        Armed = 2,
        Disarmed = 3
    }

    public enum MountTypes
    {
        Ceiling = 0,
        Wall = 1,
        Floor = 2
    }

    public enum StreamType
    {
        Mainsteam = 0,
        Substream = 1
    }
}
