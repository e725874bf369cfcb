// Stand-in for the central server's client API: the stored fields of the configuration objects.
using System;
using System.Collections.Generic;
using CentralServer.Audit;

namespace CentralServer
{
    public partial class Relation
    {
        public int ParentId { get; set; }
        public int ChildId { get; set; }
    }

    public partial class Permission
    {
        public int RecipientId { get; set; }
        public int ResourceId { get; set; }
        public long Flags { get; set; }
        public long AddedFlags { get; set; }
        public long RemovedFlags { get; set; }
        public Flags<UserPermissions> GetFlags() { return new Flags<UserPermissions>(Flags); }
        public void SetFlags(Flags<UserPermissions> flags) { Flags = flags.Value; }
        public Flags<UserPermissions> GetAddedFlags() { return new Flags<UserPermissions>(AddedFlags); }
        public void SetAddedFlags(Flags<UserPermissions> flags) { AddedFlags = flags.Value; }
        public Flags<UserPermissions> GetRemovedFlags() { return new Flags<UserPermissions>(RemovedFlags); }
        public void SetRemovedFlags(Flags<UserPermissions> flags) { RemovedFlags = flags.Value; }
    }

    public partial class User
    {
        public string Password { get; set; }
        public string FullName { get; set; }
        public bool Enabled { get; set; }
        public string EMail { get; set; }
        public UserFlags Flags { get; set; }
        public int PTZPriority { get; set; }
        public bool IsExternal { get; set; }
        public string PoliciesData { get; set; }
    }

    public partial class Server
    {
        public ServerRoles Roles { get; set; }
        public string Host { get; set; }
        public Guid ServerGuid { get; set; }
        public string Key { get; set; }
        public int FailoverClusterId { get; set; }
        public int FailoverServerId { get; set; }
        public int FailoverTimeout { get; set; }
        public int FailoverSafeLoadTimeout { get; set; }
        public int FailoverRecoveryTimeout { get; set; }
        public bool FailoverAutoRecovery { get; set; }
        public bool IsEraserTimeIntervalAvailable { get; set; }
        public double EraserTimeIntervalFromTime { get; set; }
        public double EraserTimeIntervalToTime { get; set; }
        public TimeSpan MaximalDuration { get; set; }
        public int FallbackStorageActivationTimeout { get; set; }
        public ServerSyncMode SyncMode { get; set; }
        public bool IsWatchdogEnabled { get; set; }
        public int WatchdogTimeout { get; set; }
        public bool IsFailoverNode() { return Roles.HasFlag(ServerRoles.Failover); }
        public bool IsCentral() { return Roles.HasFlag(ServerRoles.CentralServer); }
        public Server CloneEx() { return (Server)Clone(); }
    }

    public partial class Event
    {
        public int ServerId { get; set; }
        public int ResourceParameterId { get; set; }
        public int SourceId { get; set; }
        public EventTypes EventType { get; set; }
        public string Parameters { get; set; }
    }

    public partial class Action
    {
        public int ServerId { get; set; }
        public ActionTypes ActionType { get; set; }
        public int ResourceParameterId { get; set; }
        public int TargetId { get; set; }
        public string Parameters { get; set; }
    }

    public partial class ServerStorage
    {
        public int ServerId { get; set; }
    }

    public partial class RecordingConfig
    {
        public int RecordingProfileId { get; set; }
        public int ScheduleId { get; set; }
    }

    public partial class AccessControlConfig
    {
        public int ServerId { get; set; }
        public bool Enabled { get; set; }
        public AccessControlTypes AccessControlType { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public bool IsPasswordSet { get { return !string.IsNullOrEmpty(Password); } }
    }

    public partial class DataSource
    {
        public int ProfileId { get; set; }
        public int ServerId { get; set; }
        public bool Enabled { get; set; }
        public DataSourceTypes DataSourceType { get; set; }
        public string Config { get; set; }
        public DataSource CloneEx() { return (DataSource)Clone(); }
    }

    public partial class Device
    {
        public int ParentId { get; set; }
        public int ServerId { get; set; }
        public DeviceModelCapabilities ConfigFlags { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public int ModelId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string HardwareId { get; set; }
    }

    public partial class DeviceChannel
    {
        public int AudioSourceId { get; set; }
        public int DataSourceId { get; set; }
        public int EdgeStreamRecordingGroupId { get; set; }
        public int ParentId { get; set; }
        public int RecordingGroupId { get; set; }
        public int ReplicationChannelId { get; set; }
        public int SubstreamRecordingGroupId { get; set; }
        public int ServerId { get; set; }
        public MotionDetectorModes MDMode { get; set; }
        public int MDMinimalFrameInterval { get; set; }
        public int Index { get; set; }
        public Guid SourceGuid { get; set; }
        public int VideoLostTime { get; set; }
        public bool IsDewarpEnabled { get; set; }
        public MountTypes DewarpMountType { get; set; }
        public float DewarpCenterX { get; set; }
        public float DewarpCenterY { get; set; }
        public float DewarpDiameter { get; set; }
        public int MDSensitivity { get; set; }
        public bool MDUseLowResolutionStream { get; set; }
        public int EdgeStreamStorageId { get; set; }
        public int MainStorageId { get; set; }
        public int SubStreamStorageId { get; set; }
        public bool Enabled { get; set; }
        public string IndexData { get; set; }
        public byte[] MotionGridData { get; set; }
        public MotionGrid GetMotionGrid() { return MotionGrid.FromBytes(MotionGridData); }
        public void SetMotionGrid(MotionGrid grid) { MotionGridData = grid == null ? null : grid.ToBytes(); }
    }

    public partial class DoorConfig
    {
        public int AccessControlId { get; set; }
        public int ChannelId { get; set; }
        public string SystemId { get; set; }
    }

    public partial class EventActionRule
    {
        public int ActionId { get; set; }
        public int ActionParameterId { get; set; }
        public int ConditionId { get; set; }
        public int EventId { get; set; }
        public int ScheduleId { get; set; }
        public int ServerId { get; set; }
        public int SourceId { get; set; }
        public int TargetId { get; set; }
        public bool Enabled { get; set; }
        public int PauseTime { get; set; }
        public EventActionRulePauseMode PauseMode { get; set; }
    }

    public partial class EventCondition
    {
        public int ServerId { get; set; }
        public bool DefaultState { get; set; }
    }

    public partial class ExternalService
    {
        public int ParentId { get; set; }
        public List<ExternalServiceTarget> TargetActions { get; set; }
        public List<ExternalServiceTarget> TargetEvents { get; set; }
        public List<ExternalServiceTarget> GetTargetActionList() { return TargetActions ?? new List<ExternalServiceTarget>(); }
        public List<ExternalServiceTarget> GetTargetEventList() { return TargetEvents ?? new List<ExternalServiceTarget>(); }
    }

    public partial class OpcClientConfig
    {
        public int ServerId { get; set; }
        public bool Enabled { get; set; }
        public string Host { get; set; }
        public string User { get; set; }
        public string ProgId { get; set; }
        public string Password { get; set; }
        public bool IsPasswordSet { get { return !string.IsNullOrEmpty(Password); } }
    }

    public partial class SharedChannel
    {
        public int SourceId { get; set; }
        public bool UseSubstream { get; set; }
        public bool Enabled { get; set; }
        public string Config { get; set; }
        public SharedChannel CloneEx() { return (SharedChannel)Clone(); }
    }

    public partial class SoftwareCounter
    {
        public int ServerId { get; set; }
        public int ChannelId { get; set; }
    }

    public partial class UserProfile
    {
        public int ResourceId { get; set; }
    }

    public partial class BinaryData
    {
        public string Name { get; set; }
        public int ResourceId { get; set; }
        public byte[] Data { get; set; }
    }

    public partial class Map
    {
        public string UIData { get; set; }
    }

    public partial class GeoMap
    {
        public string UIData { get; set; }
    }

    public partial class MapItem
    {
        public string UIData { get; set; }
        public int ResourceId { get; set; }
        public int LinkedResourceId { get; set; }
        public int Type { get; set; }
        public bool Trackable { get; set; }
    }

    public partial class RecordingScheduleItem
    {
        public int ResourceId { get; set; }
        public int Time { get; set; }
        public int RecordingProfileResourceId { get; set; }
    }

    public partial class EventScheduleItem
    {
        public int ResourceId { get; set; }
        public int TimeFrom { get; set; }
        public int TimeTo { get; set; }
    }

    public partial class RecordingProfile
    {
        public bool AlertOnMotion { get; set; }
    }

    public partial class BolidOrionConfig
    {
        public bool Enabled { get; set; }
        public AccessControlTypes AccessControlType { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
    }

    public partial class ReportConfig
    {
        public bool Auto { get; set; }
        public ReportDateRanges ExecutionInterval { get; set; }
        public int MailServerId { get; set; }
        public ReportTypes ReportType { get; set; }
        public ReportDateRanges DateRange { get; set; }
        public string Email { get; set; }
    }

    public partial class DataSourceProfile
    {
        public string Config { get; set; }
        public DataSourceProfile CloneEx() { return (DataSourceProfile)Clone(); }
    }

    public partial class HttpsCertificate
    {
        public byte[] Certificate { get; set; }
        public byte[] PrivateKey { get; set; }
        public string Password { get; set; }
        public void ResetCertificate() { Certificate = null; PrivateKey = null; }
        public void ResetPassword() { Password = null; }
    }

    public partial class Connection
    {
        public bool EnableHttps { get; set; }
        public int MulticastMode { get; set; }
        public int HttpPortPublic { get; set; }
        public int HttpsPortPublic { get; set; }
        public int VmsPortPublic { get; set; }
        public int HttpPort { get; set; }
        public int HttpsPort { get; set; }
        public int VmsPort { get; set; }
        public string Address { get; set; }
        public string SnmpCommunity { get; set; }
        public int SnmpPort { get; set; }
        public int ResourceId { get; set; }
        public int NetworkId { get; set; }
        public int CertId { get; set; }
    }

    public partial class Network
    {
        public string PublicIp { get; set; }
        public string LocalMask { get; set; }
    }

    public partial class StorageDirectory
    {
        public int QuotaSpace { get; set; }
        public string Path { get; set; }
        public int StorageId { get; set; }
        public int PriorityIndex { get; set; }
        public int PlaybackPriorityIndex { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int ServerId { get; set; }
        public bool IsEncryptionEnabled { get; set; }
        public StorageDirectory CloneEx() { return (StorageDirectory)Clone(); }
    }

    public partial class MailServer
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public MailServerSecurityMode SecurityMode { get; set; }
        public string Username { get; set; }
        public string Sender { get; set; }
        public int AgregationCount { get; set; }
        public int AgregationTime { get; set; }
        public string Password { get; set; }
    }
}
