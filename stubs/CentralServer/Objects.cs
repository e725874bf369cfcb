// Stand-in for the central server's client API: the configuration object classes, one per object kind.
using System;
using System.Collections.Generic;

namespace CentralServer
{
    [Serializable]
    public partial class Server : Resource
    {
        public Server() : base(CSObjectTypes.Server) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Server; } }
    }

    [Serializable]
    public partial class ServerGroup : Resource
    {
        public ServerGroup() : base(CSObjectTypes.ServerGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.ServerGroup; } }
    }

    [Serializable]
    public partial class User : Resource
    {
        public User() : base(CSObjectTypes.User) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.User; } }
    }

    [Serializable]
    public partial class UserGroup : Resource
    {
        public UserGroup() : base(CSObjectTypes.UserGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.UserGroup; } }
    }

    [Serializable]
    public partial class UserGroupLdap : Resource
    {
        public UserGroupLdap() : base(CSObjectTypes.UserGroupLdap) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.UserGroupLdap; } }
    }

    [Serializable]
    public partial class DeviceChannel : Resource
    {
        public DeviceChannel() : base(CSObjectTypes.DeviceChannel) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.DeviceChannel; } }
    }

    [Serializable]
    public partial class DeviceChannelGroup : Resource
    {
        public DeviceChannelGroup() : base(CSObjectTypes.DeviceChannelGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.DeviceChannelGroup; } }
    }

    [Serializable]
    public partial class Device : Resource
    {
        public Device() : base(CSObjectTypes.Device) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Device; } }
    }

    [Serializable]
    public partial class DeviceGroup : Resource
    {
        public DeviceGroup() : base(CSObjectTypes.DeviceGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.DeviceGroup; } }
    }

    [Serializable]
    public partial class RecordingProfile : Resource
    {
        public RecordingProfile() : base(CSObjectTypes.RecordingProfile) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.RecordingProfile; } }
    }

    [Serializable]
    public partial class RecordingConfig : Resource
    {
        public RecordingConfig() : base(CSObjectTypes.RecordingConfig) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.RecordingConfig; } }
    }

    [Serializable]
    public partial class RecordingSchedule : Resource
    {
        public RecordingSchedule() : base(CSObjectTypes.RecordingSchedule) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.RecordingSchedule; } }
    }

    [Serializable]
    public partial class Layout : Resource
    {
        public Layout() : base(CSObjectTypes.Layout) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Layout; } }
    }

    [Serializable]
    public partial class LayoutGroup : Resource
    {
        public LayoutGroup() : base(CSObjectTypes.LayoutGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.LayoutGroup; } }
    }

    [Serializable]
    public partial class Organization : Resource
    {
        public Organization() : base(CSObjectTypes.Organization) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Organization; } }
    }

    [Serializable]
    public partial class Event : Resource
    {
        public Event() : base(CSObjectTypes.Event) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Event; } }
    }

    [Serializable]
    public partial class Action : Resource
    {
        public Action() : base(CSObjectTypes.Action) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Action; } }
    }

    [Serializable]
    public partial class EventActionRule : Resource
    {
        public EventActionRule() : base(CSObjectTypes.EventActionRule) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.EventActionRule; } }
    }

    [Serializable]
    public partial class EventCondition : Resource
    {
        public EventCondition() : base(CSObjectTypes.EventCondition) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.EventCondition; } }
    }

    [Serializable]
    public partial class EventSchedule : Resource
    {
        public EventSchedule() : base(CSObjectTypes.EventSchedule) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.EventSchedule; } }
    }

    [Serializable]
    public partial class GlobalEvent : Resource
    {
        public GlobalEvent() : base(CSObjectTypes.GlobalEvent) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.GlobalEvent; } }
    }

    [Serializable]
    public partial class Map : Resource
    {
        public Map() : base(CSObjectTypes.Map) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Map; } }
    }

    [Serializable]
    public partial class GeoMap : Resource
    {
        public GeoMap() : base(CSObjectTypes.GeoMap) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.GeoMap; } }
    }

    [Serializable]
    public partial class MapGroup : Resource
    {
        public MapGroup() : base(CSObjectTypes.MapGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.MapGroup; } }
    }

    [Serializable]
    public partial class MailServer : Resource
    {
        public MailServer() : base(CSObjectTypes.MailServer) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.MailServer; } }
    }

    [Serializable]
    public partial class LayoutTemplate : Resource
    {
        public LayoutTemplate() : base(CSObjectTypes.LayoutTemplate) { }

        /// <summary>The template's cells as XML text (LayoutTemplateUiData).</summary>
        public string UIData { get; set; }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.LayoutTemplate; } }
    }

    [Serializable]
    public partial class FailoverCluster : Resource
    {
        public FailoverCluster() : base(CSObjectTypes.FailoverCluster) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.FailoverCluster; } }
    }

    [Serializable]
    public partial class Network : Resource
    {
        public Network() : base(CSObjectTypes.Network) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Network; } }
    }

    [Serializable]
    public partial class VisualGroup : Resource
    {
        public VisualGroup() : base(CSObjectTypes.VisualGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.VisualGroup; } }
    }

    [Serializable]
    public partial class VideoWall : Resource
    {
        public VideoWall() : base(CSObjectTypes.VideoWall) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.VideoWall; } }

        /// <summary>The wall's grid in cells and the screens laid out on it.</summary>
        public int Columns { get; set; }
        public int Rows { get; set; }
        public List<VideoWallScreen> Screens { get; set; }
    }

    /// <summary>One screen of a video wall: the grid cells it covers, whether the wall uses it, its title.</summary>
    [Serializable]
    public class VideoWallScreen
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool IsUsed { get; set; }
        public string Title { get; set; }
    }

    [Serializable]
    public partial class VideoWallGroup : Resource
    {
        public VideoWallGroup() : base(CSObjectTypes.VideoWallGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.VideoWallGroup; } }
    }

    [Serializable]
    public partial class UserButton : Resource
    {
        public UserButton() : base(CSObjectTypes.UserButton) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.UserButton; } }
    }

    [Serializable]
    public partial class UserButtonGroup : Resource
    {
        public UserButtonGroup() : base(CSObjectTypes.UserButtonGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.UserButtonGroup; } }
    }

    [Serializable]
    public partial class ServerStorage : Resource
    {
        public ServerStorage() : base(CSObjectTypes.ServerStorage) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.ServerStorage; } }
    }

    [Serializable]
    public partial class ExternalService : Resource
    {
        public ExternalService() : base(CSObjectTypes.ExternalService) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.ExternalService; } }
    }

    [Serializable]
    public partial class ExternalServiceGroup : Resource
    {
        public ExternalServiceGroup() : base(CSObjectTypes.ExternalServiceGroup) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.ExternalServiceGroup; } }
    }

    [Serializable]
    public partial class SharedChannel : Resource
    {
        public SharedChannel() : base(CSObjectTypes.SharedChannel) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.SharedChannel; } }
    }

    [Serializable]
    public partial class DataSource : Resource
    {
        public DataSource() : base(CSObjectTypes.DataSource) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.DataSource; } }
    }

    [Serializable]
    public partial class DataSourceProfile : Resource
    {
        public DataSourceProfile() : base(CSObjectTypes.DataSourceProfile) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.DataSourceProfile; } }
    }

    [Serializable]
    public partial class UserProfile : Resource
    {
        public UserProfile() : base(CSObjectTypes.UserProfile) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.UserProfile; } }
    }

    [Serializable]
    public partial class SoftwareCounter : Resource
    {
        public SoftwareCounter() : base(CSObjectTypes.SoftwareCounter) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.SoftwareCounter; } }
    }

    [Serializable]
    public partial class ReportConfig : Resource
    {
        public ReportConfig() : base(CSObjectTypes.ReportConfig) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.ReportConfig; } }
    }

    [Serializable]
    public partial class DoorConfig : Resource
    {
        public DoorConfig() : base(CSObjectTypes.DoorConfig) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.DoorConfig; } }
    }

    [Serializable]
    public partial class AccessControlConfig : Resource
    {
        public AccessControlConfig() : base(CSObjectTypes.AccessControlConfig) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.AccessControlConfig; } }
    }

    [Serializable]
    public partial class BolidOrionConfig : Resource
    {
        public BolidOrionConfig() : base(CSObjectTypes.BolidOrionConfig) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.BolidOrionConfig; } }
    }

    [Serializable]
    public partial class OpcClientConfig : Resource
    {
        public OpcClientConfig() : base(CSObjectTypes.OpcClientConfig) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.OpcClientConfig; } }
    }

    [Serializable]
    public partial class HttpsCertificate : Resource
    {
        public HttpsCertificate() : base(CSObjectTypes.HttpsCertificate) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.HttpsCertificate; } }
    }

    [Serializable]
    public partial class StorageDirectory : Resource
    {
        public StorageDirectory() : base(CSObjectTypes.StorageDirectory) { }

        public override CSObjectTypes ObjectType { get { return CSObjectTypes.StorageDirectory; } }
    }

    [Serializable]
    public partial class RecordingScheduleItem : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.RecordingScheduleItem; } }
    }

    [Serializable]
    public partial class Relation : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Relation; } }
    }

    [Serializable]
    public partial class Permission : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Permission; } }
    }

    [Serializable]
    public partial class Connection : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Connection; } }
    }

    [Serializable]
    public partial class EventScheduleItem : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.EventScheduleItem; } }
    }

    [Serializable]
    public partial class MapItem : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.MapItem; } }
    }

    [Serializable]
    public partial class BinaryData : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.BinaryData; } }
    }

    [Serializable]
    public partial class Policies : CSObject
    {
        public override CSObjectTypes ObjectType { get { return CSObjectTypes.Policies; } }
    }

    /// <summary>The object class of each object kind.</summary>
    internal static class ObjectClasses
    {
        private static readonly Dictionary<CSObjectTypes, Type> Classes = new Dictionary<CSObjectTypes, Type>
        {
            { CSObjectTypes.Server, typeof(Server) },
            { CSObjectTypes.ServerGroup, typeof(ServerGroup) },
            { CSObjectTypes.User, typeof(User) },
            { CSObjectTypes.UserGroup, typeof(UserGroup) },
            { CSObjectTypes.UserGroupLdap, typeof(UserGroupLdap) },
            { CSObjectTypes.DeviceChannel, typeof(DeviceChannel) },
            { CSObjectTypes.DeviceChannelGroup, typeof(DeviceChannelGroup) },
            { CSObjectTypes.Device, typeof(Device) },
            { CSObjectTypes.DeviceGroup, typeof(DeviceGroup) },
            { CSObjectTypes.RecordingProfile, typeof(RecordingProfile) },
            { CSObjectTypes.RecordingConfig, typeof(RecordingConfig) },
            { CSObjectTypes.RecordingSchedule, typeof(RecordingSchedule) },
            { CSObjectTypes.Layout, typeof(Layout) },
            { CSObjectTypes.LayoutGroup, typeof(LayoutGroup) },
            { CSObjectTypes.Organization, typeof(Organization) },
            { CSObjectTypes.Event, typeof(Event) },
            { CSObjectTypes.Action, typeof(Action) },
            { CSObjectTypes.EventActionRule, typeof(EventActionRule) },
            { CSObjectTypes.EventCondition, typeof(EventCondition) },
            { CSObjectTypes.EventSchedule, typeof(EventSchedule) },
            { CSObjectTypes.GlobalEvent, typeof(GlobalEvent) },
            { CSObjectTypes.Map, typeof(Map) },
            { CSObjectTypes.GeoMap, typeof(GeoMap) },
            { CSObjectTypes.MapGroup, typeof(MapGroup) },
            { CSObjectTypes.MailServer, typeof(MailServer) },
            { CSObjectTypes.LayoutTemplate, typeof(LayoutTemplate) },
            { CSObjectTypes.FailoverCluster, typeof(FailoverCluster) },
            { CSObjectTypes.Network, typeof(Network) },
            { CSObjectTypes.VisualGroup, typeof(VisualGroup) },
            { CSObjectTypes.VideoWall, typeof(VideoWall) },
            { CSObjectTypes.VideoWallGroup, typeof(VideoWallGroup) },
            { CSObjectTypes.UserButton, typeof(UserButton) },
            { CSObjectTypes.UserButtonGroup, typeof(UserButtonGroup) },
            { CSObjectTypes.ServerStorage, typeof(ServerStorage) },
            { CSObjectTypes.ExternalService, typeof(ExternalService) },
            { CSObjectTypes.ExternalServiceGroup, typeof(ExternalServiceGroup) },
            { CSObjectTypes.SharedChannel, typeof(SharedChannel) },
            { CSObjectTypes.DataSource, typeof(DataSource) },
            { CSObjectTypes.DataSourceProfile, typeof(DataSourceProfile) },
            { CSObjectTypes.UserProfile, typeof(UserProfile) },
            { CSObjectTypes.SoftwareCounter, typeof(SoftwareCounter) },
            { CSObjectTypes.ReportConfig, typeof(ReportConfig) },
            { CSObjectTypes.DoorConfig, typeof(DoorConfig) },
            { CSObjectTypes.AccessControlConfig, typeof(AccessControlConfig) },
            { CSObjectTypes.BolidOrionConfig, typeof(BolidOrionConfig) },
            { CSObjectTypes.OpcClientConfig, typeof(OpcClientConfig) },
            { CSObjectTypes.HttpsCertificate, typeof(HttpsCertificate) },
            { CSObjectTypes.StorageDirectory, typeof(StorageDirectory) },
            { CSObjectTypes.RecordingScheduleItem, typeof(RecordingScheduleItem) },
            { CSObjectTypes.Relation, typeof(Relation) },
            { CSObjectTypes.Permission, typeof(Permission) },
            { CSObjectTypes.Connection, typeof(Connection) },
            { CSObjectTypes.EventScheduleItem, typeof(EventScheduleItem) },
            { CSObjectTypes.MapItem, typeof(MapItem) },
            { CSObjectTypes.BinaryData, typeof(BinaryData) },
            { CSObjectTypes.Policies, typeof(Policies) },
            { CSObjectTypes.DirectoryKey, typeof(DirectoryKey) },
            { CSObjectTypes.Resource, typeof(Resource) }
        };

        public static Type GetClass(CSObjectTypes type)
        {
            Type result;
            return Classes.TryGetValue(type, out result) ? result : null;
        }

        public static IEnumerable<CSObjectTypes> Kinds { get { return Classes.Keys; } }

        public static bool IsResource(CSObjectTypes type)
        {
            var result = GetClass(type);
            return result != null && typeof(IResource).IsAssignableFrom(result);
        }
    }
}
