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
        DeviceModel = 10006
    }

    /// <summary>
    /// Kinds of resources. The members shared with <see cref="CSObjectTypes"/> have the same
    /// numbers; the others are parts of devices and client-side items that have no object class.
    /// </summary>
    public enum ResourceType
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
        VIRTUAL_POINT = 110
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
        Standalone = 1,
        Global = 2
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
        ReplicationServer = 8
    }

    public enum ProductTypes
    {
        Standard = 0
    }

    [Flags]
    public enum DeviceModelCapabilities
    {
        None = 0
    }

    /// <summary>Rights of a user on one resource; the values are bit numbers of <see cref="Flags{T}"/>.</summary>
    public enum UserPermissions
    {
        All = 0
    }

    /// <summary>Administration rights; the values are bit numbers of <see cref="Flags{T}"/>.</summary>
    public enum AdminPermissions
    {
        Organizations = 0
    }

    public enum ActionTypes
    {
        None = 0
    }

    public enum EventTypes
    {
        None = 0
    }
}
