/*
 * Defines a flat set of named integer codes, numbered one after another from 0 to 173 with no
 * gaps, that select an image kind. The members cover configuration objects, groups, actions and
 * state icons alike, and the enum holds no logic of its own. Every member is given an explicit
 * value, so reordering members in source leaves their numbers unchanged.
 */
namespace Garvanex {

    /// <summary>ImageType</summary>
    public enum ImageType {
        /// <summary>
        /// None is zero, so an ImageType field or array element that is never assigned reads as
        /// None. C# also lets any other int be cast to ImageType, so a value outside 0 to 173 gives
        /// no named member and the cast does not reject it.
        /// </summary>
        None = 0, // no image

        Organization = 1, // organization

        Server = 2, // server

        CentralServer = 3, //service

        FailoverServer = 4,

        ServerGroup = 5, //group

        ServerConnctions = 6,

        User = 7, //user

        UserGroup = 8, //group

        Device = 9, // device

        DeviceGroup = 10, //group

        Channel = 11, //channel

        ChannelGroup = 12, //group

        RecordingConfig = 13, //media

        RecordingProfile = 14,

        RecordingSchedule = 15,

        Map = 16, //map

        MapGroup = 17, //group

        EventActionRule = 18, //eventAction

        GlobalEvent = 19, //global

        EventCondition = 20, //eventCondition

        EventSchedule = 21, //eventSchedule

        /// <summary>
        /// Event and Action carry no trailing label, unlike their neighbours; the trailing labels
        /// are informal, and several members, such as the group kinds, share the same one.
        /// </summary>
        Event = 22,

        Action = 23,

        Timer = 24, //clock

        MailServer = 25, //mailserver

        FailoverCluster = 26, //cluster

        LayoutTemplate = 27, //layout

        VisualGroup = 28, //visualElement

        Configuration = 29, //configuration

        Monitoring = 30, //monitoring

        /// <summary>
        /// EventsActions has the same eventAction label as EventActionRule, yet they remain
        /// distinct values, 31 and 18, and compare unequal.
        /// </summary>
        EventsActions = 31, //eventAction

        Resources = 32, //resource

        Permissions = 33, //permission

        Mememers = 34, //permission members

        Membership = 35, //membership

        Network = 36, //network

        MotionDetector = 37, //detector

        MapMarking = 38, //mapMarking

        Audit = 39, //audit

        Assign = 40, //permission assignment

        Add = 41, //add

        Delete = 42, //delete

        Details = 43, //details

        Discovery = 44, //discovery

        Wizard = 45, //wizard

        Info = 46, //info

        Question = 47, //question

        Watchdog = 48, //watchdog

        Storage = 49, //data

        YellowAlert = 50, //alert

        Directory = 51, //server folder

        Retention = 52,

        Statistics = 53, //statistics

        Calendar = 54, //calendar

        Key = 55, //key

        /// <summary>
        /// Alert at 56 shares the alert label with YellowAlert at 50, just as Layout at 57 and
        /// LayoutTemplate at 27 share layout; each pair is two separate values.
        /// </summary>
        Alert = 56, //alert

        Layout = 57, //layout

        LayoutGroup = 58, //layout group

        VideoWall = 59, //video wall

        VideoWallGroup = 60, //video wall group

        UserButton = 61, //client button

        UserButtonGroup = 62, //client button group

        UserGroupLdap = 63, //ldap user group

        ExternalService = 64, //external Service

        ExternalServiceGroup = 65, //external Service group

        Fallback = 66, //Fallback

        Track = 67, //AudioTrack

        SecurityPolicy = 68, //SecurityPolicy

        SharedChannel = 69, //SharedChannel

        Bookmark = 70, //Bookmark

        Snapshot = 71, //Snapshot

        ClientNotification = 72, //ClientNotification

        Audio = 73, //Audio

        DataSource = 74, //DataSource

        DataSourceProfile = 75, //DataSource profile

        Dewarp = 76, //Dewarp

        GeoMap = 77, // GeoMap

        AdministrationProfile = 78, // AdministrationProfile

        UserProfile = 79, // UserProfile

        Stream = 80, // Stream

        File = 81, // File

        Counter = 82, // Counter

        Report = 83, // Report

        AccessControl = 84, // AccessControl

        Door = 85, //Door

        AccessControlConfig = 86, //AccessControlConfig

        /// <summary>
        /// The door states 87 to 89 and the lock states 90 to 92 each form a run of three
        /// consecutive values, with the Unknown state last in both runs.
        /// </summary>
        DoorClosed = 87, // DoorClosed

        DoorOpen = 88, // DoorOpen

        DoorUnknown = 89, // DoorUnknown

        LockLocked = 90, // LockLocked

        LockUnlocked = 91, // LockUnlocked

        LockUnknown = 92, // LockUnknown

        Opc = 93, // Opc

        OpcClient = 94, // OpcClient

        DigitalCertificate = 95, //DigitalCertificate

        /// <summary>
        /// From here to the end no member has a trailing label, so the names alone describe them.
        /// </summary>
        ActionCreateBookmark = 96,

        ActionManageAccessControlDoor = 97,

        ActionSendEventToClient = 98,

        ActionSendMail = 99,

        ArchiveStat = 100,

        AutoRefresh = 101,

        BlackDoorClosed = 102,

        BlackDoorLockClosed = 103,

        BlackDoorLockOpenClosed = 104,

        BlackDoorLockOpened = 105,

        BlackDoorLockUnknown = 106,

        BlackDoorOpenClosed = 107,

        BolidOrionCamera = 108,

        CAMERA = 109,

        CM = 110,

        CameraStep32 = 111,

        Condition = 112,

        Credential = 113,

        Dashboard = 114,

        DeviceChm1 = 115,

        DeviceList = 116,

        DeviceModelNew = 117,

        DirectoryComputers = 118,

        DirectoryStorages = 119,

        Email = 120,

        EventActionRuleList = 121,

        FileExplorer = 122,

        Filter = 123,

        Folder = 124,

        Globe = 125,

        GreenArrow = 126,

        Group = 127,

        Loading = 128,

        Logo = 129,

        MapIcon = 130,

        MapObjects = 131,

        MapStructure = 132,

        MediumDocument = 133,

        Monitor = 134,

        MonitorLayout = 135,

        MonitoringArchive = 136,

        Notes = 137,

        OrganizationList = 138,

        OutputStep32 = 139,

        Recording = 140,

        ReportPreview = 141,

        ReportTask = 142,

        Rule = 143,

        Schedule = 144,

        ServerList = 145,

        Settings = 146,

        SharedItems = 147,

        SharedLayout = 148,

        Streams = 149,

        TableConfiguration = 150,

        TemplateMode = 151,

        Timer24 = 152,

        Upgrade = 153,

        UpgradeSettings = 154,

        UserList = 155,

        UserStep32 = 156,

        details_16x16 = 157,

        user_16x16 = 158,

        AuditPolicy = 159,

        ChannelAudio = 160,

        ChannelBehaviour = 161,

        ChannelDataSource = 162,

        ChannelDewarp = 163,

        ChannelManagerMinimized = 164,

        DeviceIP = 165,

        EventLog = 166,

        Failovers = 167,

        GroupMembers = 168,

        MarkMapMinimized = 169,

        ObjectAccess = 170,

        ResourceAccess = 171,

        ResourceAdministrationProfile = 172,

        /// <summary>
        /// RoleMembers holds the highest value, 173. A new member placed after it with value 174
        /// keeps every existing number unchanged, whereas renumbering any member changes which
        /// member a given integer converts to.
        /// </summary>
        RoleMembers = 173,
    }

}
