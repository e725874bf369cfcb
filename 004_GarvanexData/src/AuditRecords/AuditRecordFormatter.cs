/*
 * Turns audit records into maps keyed by record slot, for display: one map holds field labels and
 * one holds rendered values. FillFormat is a static table. For a given EventType it fills a
 * caller's dictionary, pairing each raw slot (UserId, ResourceId1, Text1, Number1, Date1 and so
 * on) with a FieldFormat. Each FieldFormat carries a label from Resources, a FormatType and, for
 * enum formats, the enum's Type. FormatNames and FormatValues instead read per-event field
 * descriptions from AuditEventHelpers.GetEventInfo and leave the rendering of values to the
 * IFormatterHelper they are given. The FieldFormat objects are created once in the nested
 * FieldFormatType class and shared by every mapping.
 */
namespace Garvanex.Data.AuditRecords {
    using CentralServer.Audit;
    using Properties;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implements IAuditRecordFormatter without any state: the class declares no instance fields,
    /// so both interface methods depend only on their arguments and on what AuditEventHelpers
    /// returns. The static FillFormat table and the nested FieldFormatType catalogue sit beside the
    /// interface methods, but neither interface method calls them.
    /// </summary>
    public class AuditRecordFormatter : IAuditRecordFormatter {
        /// <summary>
        /// Shared instance for callers that don't need their own. The class has no fields to
        /// change, so reusing this one object carries no state from one call to the next.
        /// </summary>
        public static readonly IAuditRecordFormatter Default = new AuditRecordFormatter();

        #region IAuditRecordFormatter implementation

        /// <summary>
        /// Reads only the record's Event, never its stored values. GetEventInfo supplies that
        /// event's Fields, and each entry becomes a pair of slot key and FieldName. Two records of
        /// the same event therefore yield equal name maps. Example: an event whose Fields hold
        /// UserId and RemoteAddress produces two entries, each keyed by its slot and holding that
        /// field's label.
        /// </summary>
        public IDictionary<AuditRecordFieldType, string> FormatNames(AuditRecord auditRecord) {
            // ToDictionary throws ArgumentException if Fields ever yields the same key twice. A
            // null auditRecord fails on the Event access before any lookup. Each call returns a
            // new dictionary, so the caller may change it without affecting later calls.
            return AuditEventHelpers.GetEventInfo(auditRecord.Event).Fields.ToDictionary(x => x.Key, x => x.Value.FieldName);
        }

        /// <summary>
        /// Walks Fields the same way as FormatNames, but each value is rendered text. GetValue
        /// pulls the raw value for the slot from auditRecord, and helper.FormatValue turns it into
        /// a string using the field's FormatType and ValueType. While GetEventInfo returns the same
        /// Fields for the same event, the keys here match those of FormatNames, so a caller can
        /// pair each label with its value by slot.
        /// </summary>
        public IDictionary<AuditRecordFieldType, string> FormatValues(AuditRecord auditRecord, IFormatterHelper helper) {
            // Every formatting decision sits in helper; this method only supplies the three
            // arguments. Example: for a slot described with FormatType.Enum and ValueType
            // typeof(CentralServer.EventTypes), the call becomes helper.FormatValue(rawValue,
            // FormatType.Enum, typeof(CentralServer.EventTypes)). A null helper throws
            // NullReferenceException at the first field. An event with no fields returns an empty
            // dictionary without touching helper.
            return AuditEventHelpers.GetEventInfo(auditRecord.Event).Fields.ToDictionary(x => x.Key, x => helper.FormatValue(AuditEventHelpers.GetValue(auditRecord, x.Key), x.Value.FormatType, x.Value.ValueType));
        }

        #endregion IAuditRecordFormatter implementation

        /// <summary>
        /// Fills format with the slot-to-FieldFormat mapping for eventType, calling format.Add once
        /// per slot. Under the IDictionary contract, Add throws ArgumentException when the key is
        /// already present. The dictionary must therefore not already hold any slot the chosen
        /// branch adds. A second call on the same dictionary fails at its first Add and keeps the
        /// entries already there. A null format throws on the first Add, except for
        /// UserGroupConfigurationRequest, which never touches it.
        /// </summary>
        public static void FillFormat(EventType eventType, IDictionary<AuditRecordFieldType, FieldFormat> format) {
            // Stacked case labels let several events share one body, and each body ends in break.
            // Any EventType value that has no case of its own, including a numeric value outside
            // the named members, reaches the default branch at the end. That branch maps every raw
            // slot under a generic label.
            switch (eventType) {
                // Server start and stop records carry only the acting user and connection details:
                // five entries, UserId, UserName, RemoteAddress, ConnectionType and ConnectionId.
                // The last three form a connection tail that many branches below repeat in the
                // same order.
                case EventType.CentralServerShutdown:
                case EventType.CentralServerStartup:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Logout adds one slot that startup and shutdown lack: Date1 under StartTime.
                // StartTime is built with FormatType.Date, unlike the generic Date1 format, which
                // uses Default.
                case EventType.UserLogout:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.StartTime);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Login, connection and channel events add the channel to the user and connection
                // entries, for seven entries in all. ResourceId1 uses ChannelId, which has
                // FormatType.ResourceId, and ResourceTitle1 uses ChannelTitle with the default
                // format.
                case EventType.UserLogin:
                case EventType.UserConnectionClosed:
                case EventType.UserConnectionOpened:
                case EventType.UserChannelOpened:
                case EventType.UserChannelClosed:
                case EventType.UserChannelAccessDenied:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // A failed login adds only two entries, RemoteAddress and UserName, and no UserId.
                // UserName is the same FieldFormat instance used for successful logins; only the
                // set of slots differs.
                case EventType.UserLoginFailed:
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);

                    break;

                // Remote server logout names the target server through ResourceId1 and
                // ResourceTitle1 and puts a version string in Text1 under the Version label.
                // Unlike the login branch, it ends with RemoteAddress alone and adds no
                // ConnectionType or ConnectionId.
                case EventType.RemoteServerLogout:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.TargetServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.TargetServerTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Version);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);

                    break;

                // Backup and restore store a session number in Number1, shown with the SessionId
                // label and default formatting, plus the RemoteAddress. ConfigurationSessionClosed
                // below uses the same pair.
                case EventType.ConfigurationBackup:
                case EventType.ConfigurationRestore:
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.SessionId);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);

                    break;

                // Failover activation uses both resource pairs. Slot 1 is the target server and
                // slot 2 the failover server, and both id formats use FormatType.ResourceId. Date1
                // is shown as Time, which has FormatType.Date.
                case EventType.FailoverServerActivation:
                case EventType.FailoverServerDeactivation:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.TargetServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.TargetServerTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.FailoverServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.FailoverServerTitle);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.Time);

                    break;

                // Restart records carry only a reason string in Text1 and a restart time in Date1.
                // RestartTime is one of the FieldFormats built with FormatType.Date.
                case EventType.ServerRestart:
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.RestartReason);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.RestartTime);

                    break;

                // Activation and its failure label slot 1 as a recording server. The deactivation
                // branch below uses the same three slots but labels them as the mirroring server,
                // so the two pairs of events show the same raw columns under different names.
                case EventType.MirroringServerActivation:
                case EventType.MirroringServerActivationFailed:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.RecordingServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.RecordingServerTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);

                    break;

                // Same columns as the activation branch above, with MirroringServerId (a
                // resource-id format) and MirroringServerTitle as labels.
                case EventType.MirroringServerDeactivation:
                case EventType.MirroringServerDeactivationFailed:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.MirroringServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.MirroringServerTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);

                    break;

                // Audit and ActionExecuted get nine entries: source and action resources, two
                // enum-rendered numbers, a start and an end time, and Result. Number1 uses
                // CentralServer.EventTypes and Number2 uses CentralServer.ActionTypes. Result is
                // shown as ErrorCode with FormatType.Error. No user or connection slots are added
                // for these events.
                case EventType.Audit:
                case EventType.ActionExecuted:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.SourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.SourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.ActionId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.ActionTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.EventTypeFormat);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.ActionTypeFormat);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.StartTime);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.EndTime);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ErrorCode);

                    break;

                // Version mismatch keeps one version in Number1 (DataVersion) and the older one in
                // Number2 (OldDataVersion), both plain numbers, and maps Result as ResultCode.
                // ResultCode and ErrorCode have different labels but the same FormatType.Error.
                case EventType.UserGroupVersionMismatch:
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.DataVersion);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.OldDataVersion);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ResultCode);

                    break;

                // State changes put the current status in Number1 and the previous one in Number2.
                // Both FieldFormats pass typeof(CentralServer.FailoverServerStatus), so the helper
                // gets the same enum type for both values.
                case EventType.FailoverServerStateChange:
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.TargetServerId);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.FailoverServerStatus);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.OldFailoverServerStatus);

                    break;

                // Adds nothing and leaves format exactly as passed in. Listing the event here
                // keeps it out of the default branch, which would otherwise attach all nineteen
                // generic slots.
                case EventType.UserGroupConfigurationRequest:
                    break;

                // A recording server configuration mismatch names the server in slot 1 with a
                // resource-id format. Number1 is a plain number under ConfigurationDataVersion,
                // not an enum.
                case EventType.RecordingServerConfigurationMismatch:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.RecordingServerId);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.ConfigurationDataVersion);

                    break;

                // Each configuration message event adds a single text slot: Version for user
                // groups and, in the next branch, Message for recording servers.
                case EventType.UserGroupConfigurationMessage:
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Version);

                    break;

                case EventType.RecordingServerConfigurationMessage:
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Message);

                    break;

                // Both configuration error events record only Date1, shown as Time with the date
                // format; no text or result slot is mapped.
                case EventType.UserGroupConfigurationError:
                case EventType.RecordingServerConfigurationError:
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.Time);

                    break;

                // Segment creation adds Number2 (Duration) before Number1 (RepeatCount); lookups
                // by key don't depend on that order. Text1 carries a file path and Text2
                // statistics, both default-formatted, and Result uses ResultCode.
                case EventType.RecordingSegmentCreate:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.FilePath);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.Duration);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.RepeatCount);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.Statistics);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ResultCode);

                    break;

                // Cluster state changes follow the failover activation layout. Slot 2 names the
                // failover cluster instead of a failover server, and Date1 is shown as Time.
                case EventType.FailoverClusterStateChange:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.TargetServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.TargetServerTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.FailoverClusterId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.FailoverClusterTitle);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.Time);

                    break;

                // Windows group import and removal put the group in slot 1 and the user's name in
                // Text1. The name reuses the UserName FieldFormat, so it appears under the same
                // label as the UserName slot elsewhere although it sits in a text column.
                case EventType.WindowsGroupUserImported:
                case EventType.WindowsGroupUserImportFailed:
                case EventType.WindowsGroupUserRemoved:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.GroupId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.GroupName);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ErrorCode);

                    break;

                // User limit events hold two plain counts. Example: a maximum of 50 with 3 users
                // skipped is stored as Number1 = 50 and Number2 = 3, and both reach the helper
                // with FormatType.Default.
                case EventType.UserLimitExceeded:
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.MaximumAllowedUsers);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.NumberOfSkippedUsers);

                    break;

                // A failed backup maps only the backup file path in Text1 and Result as ErrorCode.
                case EventType.ConfigurationBackupFailed:
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.BackupFilePath);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ErrorCode);

                    break;

                // A failed restore carries two paths and two error codes: Text1 is the backup
                // file, Text2 the problem file, Number2 that file's own error code and Result the
                // overall one. Both codes use FormatType.Error, so Number2 is rendered as an error
                // although it sits in a number slot.
                case EventType.ConfigurationRestoreFailed:
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.BackupFilePath);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.ProblemFilePath);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.ProblemFileErrorCode);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ErrorCode);

                    break;

                // Remote server login and connection failures give slot 1 the RemoteServerId
                // format, a resource id, and map Result as ErrorCode. No title slot is mapped.
                case EventType.RemoteServerLoginFailed:
                case EventType.RemoteServerConnectionFailed:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.RemoteServerId);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ErrorCode);

                    break;

                // Uses the same two slots as the backup and restore branch: a session number and
                // the remote address.
                case EventType.ConfigurationSessionClosed:
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.SessionId);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);

                    break;

                // Scheduled backup completion and failure share five slots. Number1 holds the file
                // group mask, formatted with FormatType.Enum over CentralServer.BackupFileGroup.
                // Text2 holds a Windows user name under its own WindowsUsername label, distinct
                // from UserName.
                case EventType.ScheduledBackupCompleted:
                case EventType.ScheduledBackupFailed:
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.BackupFilePath);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.WindowsUsername);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.FileGroupMask);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.Time);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ErrorCode);

                    break;

                // Notification events put the message in Text1, a type number with default
                // formatting in Number2, and Result as ErrorCode. Number1 and the resource slots
                // stay unmapped.
                case EventType.OpenVcaNotification:
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.OpenVcaNotificationMessage);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.OpenVcaNotificationType);
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ErrorCode);

                    break;

                // Creation and deletion of the many object kinds listed here share one seven-entry
                // layout. It holds the acting user, the affected object as ResourceId1 and
                // ResourceTitle1 under the generic ResourceId and ResourceTitle labels, and the
                // connection tail. Another kind with the same layout needs only one more case
                // label.
                case EventType.UserCreated:
                case EventType.UserDeleted:
                case EventType.UserGroupCreated:
                case EventType.UserGroupDeleted:
                case EventType.RecordingServerCreated:
                case EventType.RecordingServerDeleted:
                case EventType.RecordingServerChannelAdded:
                case EventType.RecordingServerChannelRemoved:
                case EventType.ChannelCreated:
                case EventType.ChannelDeleted:
                case EventType.DeviceCreated:
                case EventType.DeviceDeleted:
                case EventType.LayoutCreated:
                case EventType.LayoutDeleted:
                case EventType.MapCreated:
                case EventType.MapDeleted:
                case EventType.TourCreated:
                case EventType.TourDeleted:
                case EventType.PresetCreated:
                case EventType.PresetDeleted:
                case EventType.ScheduleCreated:
                case EventType.ScheduleDeleted:
                case EventType.ActionCreated:
                case EventType.ActionDeleted:
                case EventType.AlarmCreated:
                case EventType.AlarmDeleted:
                case EventType.AlarmGroupCreated:
                case EventType.AlarmGroupDeleted:
                case EventType.EventRuleCreated:
                case EventType.EventRuleDeleted:
                case EventType.WorkstationCreated:
                case EventType.WorkstationDeleted:
                case EventType.VideoWallCreated:
                case EventType.VideoWallDeleted:
                case EventType.MonitorCreated:
                case EventType.MonitorDeleted:
                case EventType.SequenceCreated:
                case EventType.SequenceDeleted:
                case EventType.SiteCreated:
                case EventType.SiteDeleted:
                case EventType.FolderCreated:
                case EventType.FolderDeleted:
                case EventType.ZoneCreated:
                case EventType.ZoneDeleted:
                case EventType.SensorCreated:
                case EventType.SensorDeleted:
                case EventType.InputCreated:
                case EventType.InputDeleted:
                case EventType.OutputCreated:
                case EventType.OutputDeleted:
                case EventType.AudioSourceCreated:
                case EventType.AudioSourceDeleted:
                case EventType.SpeakerCreated:
                case EventType.SpeakerDeleted:
                case EventType.ChannelGroupCreated:
                case EventType.ChannelGroupDeleted:
                case EventType.PluginCreated:
                case EventType.PluginDeleted:
                case EventType.ScriptCreated:
                case EventType.ScriptDeleted:
                case EventType.LicenseAdded:
                case EventType.LicenseRemoved:
                case EventType.TemplateCreated:
                case EventType.TemplateDeleted:
                case EventType.NotificationCreated:
                case EventType.NotificationDeleted:
                case EventType.EmailServerCreated:
                case EventType.EmailServerDeleted:
                case EventType.ReportCreated:
                case EventType.ReportDeleted:
                case EventType.DashboardCreated:
                case EventType.DashboardDeleted:
                case EventType.WidgetCreated:
                case EventType.WidgetDeleted:
                case EventType.CertificateCreated:
                case EventType.CertificateDeleted:
                case EventType.WebHookCreated:
                case EventType.WebHookDeleted:
                case EventType.PtzProfileCreated:
                case EventType.PtzProfileDeleted:
                case EventType.RoleCreated:
                case EventType.RoleDeleted:
                case EventType.RegionCreated:
                case EventType.RegionDeleted:
                case EventType.AccountCreated:
                case EventType.AccountDeleted:
                case EventType.UserProfileCreated:
                case EventType.UserProfileDeleted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    // ResourceId is the FieldFormat built with FormatType.ResourceId. The default
                    // branch uses ResourceId1 for this same slot, which has FormatType.Default, so
                    // the slot is rendered differently depending on which branch fills it.
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Links, copies and moves involve two objects: slot 1 is labelled as the source
                // and slot 2 as the target, both ids in resource-id format, for nine entries.
                case EventType.LinkCreated:
                case EventType.LinkDeleted:
                case EventType.ObjectCopied:
                case EventType.ObjectMoved:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.SourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.SourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.TargetId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.TargetTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Permission grants and revocations add Number1 under Permissions to the source
                // and target layout. Permissions is built with FormatType.EnumFlag and
                // CentralServer.UserPermissions, so a value combining several flags reaches the
                // helper with that flag enum type.
                case EventType.PermissionsGranted:
                case EventType.PermissionsRevoked:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.SourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.SourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.TargetId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.TargetTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.Permissions);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Update events reuse the create and delete layout and add Text1 under
                // UpdatedFields, for eight entries. Text1 is added before the connection tail.
                case EventType.UserUpdated:
                case EventType.UserGroupUpdated:
                case EventType.RecordingServerUpdated:
                case EventType.ChannelUpdated:
                case EventType.DeviceUpdated:
                case EventType.LayoutUpdated:
                case EventType.MapUpdated:
                case EventType.TourUpdated:
                case EventType.PresetUpdated:
                case EventType.ScheduleUpdated:
                case EventType.ActionUpdated:
                case EventType.TriggerUpdated:
                case EventType.AlarmUpdated:
                case EventType.AlarmGroupUpdated:
                case EventType.EventRuleUpdated:
                case EventType.WorkstationUpdated:
                case EventType.VideoWallUpdated:
                case EventType.MonitorUpdated:
                case EventType.SequenceUpdated:
                case EventType.SiteUpdated:
                case EventType.FolderUpdated:
                case EventType.ZoneUpdated:
                case EventType.SensorUpdated:
                case EventType.InputUpdated:
                case EventType.OutputUpdated:
                case EventType.AudioSourceUpdated:
                case EventType.SpeakerUpdated:
                case EventType.ChannelGroupUpdated:
                case EventType.PluginUpdated:
                case EventType.ScriptUpdated:
                case EventType.TemplateUpdated:
                case EventType.NotificationUpdated:
                case EventType.EmailServerUpdated:
                case EventType.ReportUpdated:
                case EventType.DashboardUpdated:
                case EventType.WidgetUpdated:
                case EventType.CertificateUpdated:
                case EventType.WebHookUpdated:
                case EventType.PtzProfileUpdated:
                case EventType.RoleUpdated:
                case EventType.RegionUpdated:
                case EventType.AccountUpdated:
                case EventType.UserProfileUpdated:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.UpdatedFields);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // LinkUpdated is the update form of the source and target layout: the link
                // branch's nine entries plus Text1 as UpdatedFields, ten in all.
                case EventType.LinkUpdated:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.SourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.SourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.TargetId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.TargetTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.UpdatedFields);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Assigning or unassigning a device puts the channel in slot 1 and the device in
                // slot 2, both ids with FormatType.ResourceId.
                case EventType.DeviceChannelAssigned:
                case EventType.DeviceChannelUnassigned:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.DeviceId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.DeviceTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Bookmark and evidence events name the channel in slot 1 and identify the item by
                // Number1 (ItemId) and Text1 (ItemTitle). ItemId uses FormatType.Default rather
                // than ResourceId, so the number reaches the helper as a plain value.
                case EventType.BookmarkCreated:
                case EventType.BookmarkUpdated:
                case EventType.BookmarkDeleted:
                case EventType.BookmarkViewed:
                case EventType.EvidenceCreated:
                case EventType.EvidenceUpdated:
                case EventType.EvidenceDeleted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.ItemId);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.ItemTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Playback and recording export add Number1 as a stream type enum over
                // CentralServer.RecordingStreamTypes. The time range goes in Date1 and Date2 under
                // TimeFrom and TimeTo, both date formats.
                case EventType.PlaybackStarted:
                case EventType.PlaybackStopped:
                case EventType.RecordingExportStarted:
                case EventType.RecordingExportFinished:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.StreamType);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Archive deletion and protection on a channel record the channel and the affected
                // time range, with no stream type.
                case EventType.ChannelArchiveDeleted:
                case EventType.ChannelArchiveProtected:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Bookmark playback combines the bookmark item slots (Text1 and Number1) with the
                // playback time range, for eleven entries in all.
                case EventType.BookmarkPlaybackStarted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.ItemTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.ItemId);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Bookmark export has the same slots as bookmark playback except Number1, so no
                // ItemId is mapped, leaving ten entries.
                case EventType.BookmarkExported:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.ItemTitle);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Client start and close carry only the user and the connection tail, the same
                // five entries as server startup and shutdown.
                case EventType.ClientStarted:
                case EventType.ClientClosed:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Screen events put the screen name in Text1 and a resource in slot 1 under the
                // generic ResourceId and ResourceTitle labels.
                case EventType.ScreenOpened:
                case EventType.ScreenClosed:
                case EventType.ScreenShown:
                case EventType.ScreenHidden:
                case EventType.ScreenLocked:
                case EventType.ScreenUnlocked:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Screen);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Selecting an object on a screen adds slot 2 as ObjectId and ObjectTitle to the
                // screen layout; ObjectId is a resource-id format.
                case EventType.ScreenObjectSelected:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.ObjectId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.ObjectTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Screen);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Live view, PTZ, audio, output, snapshot and reboot events share the seven-entry
                // channel layout also used by logins.
                case EventType.LiveViewStarted:
                case EventType.LiveViewStopped:
                case EventType.PtzControlStarted:
                case EventType.PtzControlStopped:
                case EventType.AudioListenStarted:
                case EventType.AudioListenStopped:
                case EventType.AudioTalkStarted:
                case EventType.AudioTalkStopped:
                case EventType.OutputActivated:
                case EventType.OutputDeactivated:
                case EventType.SnapshotTaken:
                case EventType.ChannelRebooted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Acknowledging an alarm labels slot 1 as ItemId and ItemTitle, so the id in
                // ResourceId1 gets FormatType.Default here, not a resource-id format. Text1
                // carries the comment.
                case EventType.AlarmAcknowledged:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ItemId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ItemTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Comment);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Channel searches add the search criteria text in Text1 to the channel layout.
                case EventType.ChannelSearchPerformed:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.SearchCriteria);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Administration permission changes store the old value in Number1 and the new one
                // in Number2, both FormatType.EnumFlag over CentralServer.AdminPermissions. The
                // labels come from the same OldPermissions and NewPermissions resources as the
                // client variant below, so only the enum type tells the two apart.
                case EventType.UserProfileAdministrationPermissionsChanged:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.UserProfileAdministrationPermissionsOld);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.UserProfileAdministrationPermissionsNew);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Client permission changes use the same slots, but with
                // CentralServer.GlobalUserPermissions as the flag type.
                case EventType.UserProfileClientPermissionsChanged:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.UserProfileClientPermissionsOld);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.UserProfileClientPermissionsNew);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Resource searches map twelve entries: the searched resource in slot 1, a channel
                // in slot 2, criteria in Text1, a TimeFrom/TimeTo range and the connection tail.
                case EventType.ResourceSearchPerformed:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.SearchCriteria);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Item export stores the item list as text in Text1 and the output path in Text2,
                // both default-formatted.
                case EventType.ItemsExported:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Items);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.FilePath);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // A confirmation adds only the accepted text in Text1 to the user and connection
                // entries.
                case EventType.ConfirmationAccepted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.ConfirmationText);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Motion search uses the channel-search layout plus a TimeFrom/TimeTo range in
                // Date1 and Date2, ten entries in all.
                case EventType.MotionSearchStarted:
                case EventType.MotionSearchStopped:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.SearchCriteria);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Bookmark expiry has no user or connection slots, only the channel, the item and
                // its time range.
                case EventType.BookmarkExpired:
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ChannelId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ChannelTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.ItemTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.ItemId);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);

                    break;

                // Creation, deletion, connection and disconnection of failover and remote servers
                // put the object in slot 1 under the generic resource labels and the target server
                // in slot 2.
                case EventType.FailoverServerCreated:
                case EventType.FailoverServerDeleted:
                case EventType.FailoverClusterCreated:
                case EventType.FailoverClusterDeleted:
                case EventType.FailoverClusterServerAdded:
                case EventType.FailoverClusterServerRemoved:
                case EventType.RemoteServerCreated:
                case EventType.RemoteServerDeleted:
                case EventType.RemoteServerConnected:
                case EventType.RemoteServerDisconnected:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.TargetServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.TargetServerTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Update form of the preceding group: the same nine entries plus Text1 as
                // UpdatedFields.
                case EventType.FailoverServerUpdated:
                case EventType.FailoverClusterUpdated:
                case EventType.RemoteServerUpdated:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.TargetServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.TargetServerTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.UpdatedFields);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Access control creation and deletion put a resource in slot 1 and the access
                // control in slot 2, both as resource ids.
                case EventType.AccessControlCreated:
                case EventType.AccessControlDeleted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.AccessControlId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.AccessControlTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Update form of the access control layout, adding Text1 as UpdatedFields.
                case EventType.AccessControlUpdated:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.AccessControlId);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.AccessControlTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.UpdatedFields);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Storage directory events use three identities: the server in slot 1, the storage
                // in Number2 and Text2, and the directory in Number3 and Text3. Storage and
                // directory ids use FormatType.Default, not ResourceId. The Number1 and Text1
                // columns stay unmapped here.
                case EventType.StorageDirectoryCreated:
                case EventType.StorageDirectoryDeleted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ServerTitle);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.StorageId);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.StorageTitle);
                    format.Add(AuditRecordFieldType.Number3, FieldFormatType.StorageDirectoryId);
                    format.Add(AuditRecordFieldType.Text3, FieldFormatType.StorageDirectoryTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // The update variant can add Text1 as UpdatedFields because the storage and the
                // directory occupy the 2 and 3 columns.
                case EventType.StorageDirectoryUpdated:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ServerTitle);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.StorageId);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.StorageTitle);
                    format.Add(AuditRecordFieldType.Number3, FieldFormatType.StorageDirectoryId);
                    format.Add(AuditRecordFieldType.Text3, FieldFormatType.StorageDirectoryTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.UpdatedFields);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Mount and unmount leave out the storage and place the directory in Number1 and
                // Text1. The directory's columns therefore differ from the create, delete and
                // update branches, and a reader of raw columns has to choose them by event type.
                case EventType.StorageDirectoryMounted:
                case EventType.StorageDirectoryUnmounted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ServerTitle);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.StorageDirectoryId);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.StorageDirectoryTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Import, export and clearing of configuration objects add only Number1 under
                // ObjectTypeFormat. That format is built with FormatType.Default and no enum type,
                // unlike ActionTypeFormat and EventTypeFormat.
                case EventType.ConfigurationObjectsImported:
                case EventType.ConfigurationObjectsExported:
                case EventType.ConfigurationObjectsCleared:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.ObjectTypeFormat);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Storage creation and deletion put the server in slot 1 and the storage in
                // Number2 and Text2, the same columns the storage directory branches use for the
                // storage.
                case EventType.StorageCreated:
                case EventType.StorageDeleted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ServerTitle);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.StorageId);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.StorageTitle);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Storage update adds Text1 as UpdatedFields to that layout.
                case EventType.StorageUpdated:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ServerId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ServerTitle);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.StorageId);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.StorageTitle);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.UpdatedFields);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // Archive export, protection and deletion events name a resource in slot 1 and a
                // TimeFrom/TimeTo range, with no channel-specific labels.
                case EventType.ArchiveExportStarted:
                case EventType.ArchiveExportFinished:
                case EventType.ArchiveExportCanceled:
                case EventType.ArchiveExportFailed:
                case EventType.ArchiveProtectionAdded:
                case EventType.ArchiveProtectionRemoved:
                case EventType.ArchiveDeleted:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.TimeFrom);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.TimeTo);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);

                    break;

                // The mirror move events are listed by name but share the default body, so they
                // get the same nineteen-entry generic mapping as any unlisted event. Each slot
                // appears under a label naming the column itself (Text1, Number1, Date1 and so
                // on). All use FormatType.Default except UserId, ConnectionType and Result, which
                // keep their resource-id, enum and error formats.
                case EventType.RecordingServerMirrorMoveBegin:
                case EventType.RecordingServerMirrorMoveEnd:
                case EventType.RecordingServerMirrorMoveRollback:
                case EventType.RecordingServerMirrorMoveStart:
                case EventType.RecordingServerMirrorMoveStop:
                case EventType.RecordingServerMirrorMoveDone:
                default:
                    format.Add(AuditRecordFieldType.UserId, FieldFormatType.UserId);
                    format.Add(AuditRecordFieldType.UserName, FieldFormatType.UserName);
                    format.Add(AuditRecordFieldType.ResourceId1, FieldFormatType.ResourceId1);
                    format.Add(AuditRecordFieldType.ResourceTitle1, FieldFormatType.ResourceTitle1);
                    format.Add(AuditRecordFieldType.ResourceId2, FieldFormatType.ResourceId2);
                    format.Add(AuditRecordFieldType.ResourceTitle2, FieldFormatType.ResourceTitle2);
                    format.Add(AuditRecordFieldType.Text1, FieldFormatType.Text1);
                    format.Add(AuditRecordFieldType.Text2, FieldFormatType.Text2);
                    format.Add(AuditRecordFieldType.Text3, FieldFormatType.Text3);
                    format.Add(AuditRecordFieldType.Number1, FieldFormatType.Number1);
                    format.Add(AuditRecordFieldType.Number2, FieldFormatType.Number2);
                    format.Add(AuditRecordFieldType.Number3, FieldFormatType.Number3);
                    format.Add(AuditRecordFieldType.Date1, FieldFormatType.Date1);
                    format.Add(AuditRecordFieldType.Date2, FieldFormatType.Date2);
                    format.Add(AuditRecordFieldType.Date3, FieldFormatType.Date3);
                    format.Add(AuditRecordFieldType.RemoteAddress, FieldFormatType.RemoteAddress);
                    format.Add(AuditRecordFieldType.ConnectionType, FieldFormatType.ConnectionType);
                    format.Add(AuditRecordFieldType.ConnectionId, FieldFormatType.ConnectionId);
                    // Result is the last entry added; this branch labels it ResultCode rather than
                    // ErrorCode.
                    format.Add(AuditRecordFieldType.Result, FieldFormatType.ResultCode);

                    break;
            }
        }

        #region FieldFormatType class

        /// <summary>
        /// Catalogue of every FieldFormat that FillFormat uses. With no access modifier, this
        /// nested class is private to AuditRecordFormatter. Each field is created once when the
        /// static fields initialize, and that single instance goes into every dictionary that needs
        /// it, so format objects are shared across events and calls. Each Resources label is read
        /// once at that point.
        /// </summary>
        static class FieldFormatType {
            /// <summary>
            /// Each FieldFormat takes a label from Resources, a FormatType and an optional Type.
            /// The Type is an enum type for the Enum and EnumFlag entries and null for all others.
            /// These three values line up with the FieldName, FormatType and ValueType that
            /// FormatValues reads from event field descriptions.
            /// </summary>
            public static readonly FieldFormat AccessControlId = new FieldFormat(Resources.AuditFieldFormats_AccessControlId, FormatType.ResourceId, null);
            public static readonly FieldFormat AccessControlTitle = new FieldFormat(Resources.AuditFieldFormats_AccessControlTitle, FormatType.Default, null);
            public static readonly FieldFormat ActionId = new FieldFormat(Resources.AuditFieldFormats_ActionId, FormatType.ResourceId, null);
            public static readonly FieldFormat ActionTitle = new FieldFormat(Resources.AuditFieldFormats_ActionTitle, FormatType.Default, null);
            /// <summary>
            /// Number2 of Audit and ActionExecuted records is formatted through
            /// CentralServer.ActionTypes.
            /// </summary>
            public static readonly FieldFormat ActionTypeFormat = new FieldFormat(Resources.AuditFieldFormats_ActionType, FormatType.Enum, typeof(CentralServer.ActionTypes));
            public static readonly FieldFormat ObjectTypeFormat = new FieldFormat(Resources.AuditFieldFormats_ObjectType, FormatType.Default, null);
            public static readonly FieldFormat BackupFilePath = new FieldFormat(Resources.AuditFieldFormats_BackupFilePath, FormatType.Default, null);
            public static readonly FieldFormat ChannelId = new FieldFormat(Resources.AuditFieldFormats_ChannelId, FormatType.ResourceId, null);
            public static readonly FieldFormat ChannelTitle = new FieldFormat(Resources.AuditFieldFormats_ChannelTitle, FormatType.Default, null);
            public static readonly FieldFormat Comment = new FieldFormat(Resources.AuditFieldFormats_Comment, FormatType.Default, null);
            public static readonly FieldFormat ConfigurationDataVersion = new FieldFormat(Resources.AuditFieldFormats_ConfigurationDataVersion, FormatType.Default, null);
            public static readonly FieldFormat ConfirmationText = new FieldFormat(Resources.AuditFieldFormats_ConfirmationText, FormatType.Default, null);
            /// <summary>
            /// ConnectionId is plain text, while ConnectionType is an enum over
            /// CentralServer.UserConnectionTypes. Both appear in every branch that adds the
            /// connection tail.
            /// </summary>
            public static readonly FieldFormat ConnectionId = new FieldFormat(Resources.AuditFieldFormats_ConnectionId, FormatType.Default, null);
            public static readonly FieldFormat ConnectionType = new FieldFormat(Resources.AuditFieldFormats_ConnectionType, FormatType.Enum, typeof(CentralServer.UserConnectionTypes));
            public static readonly FieldFormat DataVersion = new FieldFormat(Resources.AuditFieldFormats_DataVersion, FormatType.Default, null);
            /// <summary>
            /// The generic Date1 to Date3 formats use FormatType.Default, not Date. Named time
            /// formats such as Time, TimeFrom, TimeTo, StartTime, EndTime and RestartTime use
            /// FormatType.Date.
            /// </summary>
            public static readonly FieldFormat Date1 = new FieldFormat(Resources.AuditFieldFormats_Date1, FormatType.Default, null);
            public static readonly FieldFormat Date2 = new FieldFormat(Resources.AuditFieldFormats_Date2, FormatType.Default, null);
            public static readonly FieldFormat Date3 = new FieldFormat(Resources.AuditFieldFormats_Date3, FormatType.Default, null);
            public static readonly FieldFormat DeviceId = new FieldFormat(Resources.AuditFieldFormats_DeviceId, FormatType.ResourceId, null);
            public static readonly FieldFormat DeviceTitle = new FieldFormat(Resources.AuditFieldFormats_DeviceTitle, FormatType.Default, null);
            public static readonly FieldFormat Duration = new FieldFormat(Resources.AuditFieldFormats_Duration, FormatType.Default, null);
            public static readonly FieldFormat EndTime = new FieldFormat(Resources.AuditFieldFormats_EndTime, FormatType.Date, null);
            /// <summary>
            /// ErrorCode, ProblemFileErrorCode and ResultCode are the FormatType.Error entries and
            /// differ only in label.
            /// </summary>
            public static readonly FieldFormat ErrorCode = new FieldFormat(Resources.AuditFieldFormats_ErrorCode, FormatType.Error, null);
            /// <summary>
            /// Number1 of Audit and ActionExecuted records is formatted through
            /// CentralServer.EventTypes, an enum separate from the EventType that FillFormat
            /// switches on.
            /// </summary>
            public static readonly FieldFormat EventTypeFormat = new FieldFormat(Resources.AuditFieldFormats_EventType, FormatType.Enum, typeof(CentralServer.EventTypes));
            public static readonly FieldFormat FailoverClusterId = new FieldFormat(Resources.AuditFieldFormats_FailoverClusterId, FormatType.ResourceId, null);
            public static readonly FieldFormat FailoverClusterTitle = new FieldFormat(Resources.AuditFieldFormats_FailoverClusterTitle, FormatType.Default, null);
            public static readonly FieldFormat FailoverServerId = new FieldFormat(Resources.AuditFieldFormats_FailoverServerId, FormatType.ResourceId, null);
            public static readonly FieldFormat FailoverServerStatus = new FieldFormat(Resources.AuditFieldFormats_FailoverServerStatus, FormatType.Enum, typeof(CentralServer.FailoverServerStatus));
            public static readonly FieldFormat FailoverServerTitle = new FieldFormat(Resources.AuditFieldFormats_FailoverServerTitle, FormatType.Default, null);
            public static readonly FieldFormat FileGroupMask = new FieldFormat(Resources.AuditFieldFormats_FileGroupMask, FormatType.Enum, typeof(CentralServer.BackupFileGroup));
            public static readonly FieldFormat FilePath = new FieldFormat(Resources.AuditFieldFormats_FilePath, FormatType.Default, null);
            public static readonly FieldFormat GroupId = new FieldFormat(Resources.AuditFieldFormats_GroupId, FormatType.ResourceId, null);
            public static readonly FieldFormat GroupName = new FieldFormat(Resources.AuditFieldFormats_GroupName, FormatType.Default, null);
            /// <summary>
            /// ItemId has FormatType.Default, unlike id entries such as ChannelId or ObjectId,
            /// which use FormatType.ResourceId.
            /// </summary>
            public static readonly FieldFormat ItemId = new FieldFormat(Resources.AuditFieldFormats_ItemId, FormatType.Default, null);
            public static readonly FieldFormat Items = new FieldFormat(Resources.AuditFieldFormats_Items, FormatType.Default, null);
            public static readonly FieldFormat ItemTitle = new FieldFormat(Resources.AuditFieldFormats_ItemTitle, FormatType.Default, null);
            public static readonly FieldFormat MaximumAllowedUsers = new FieldFormat(Resources.AuditFieldFormats_MaximumAllowedUsers, FormatType.Default, null);
            public static readonly FieldFormat Message = new FieldFormat(Resources.AuditFieldFormats_Message, FormatType.Default, null);
            public static readonly FieldFormat MirroringServerId = new FieldFormat(Resources.AuditFieldFormats_MirroringServerId, FormatType.ResourceId, null);
            public static readonly FieldFormat MirroringServerTitle = new FieldFormat(Resources.AuditFieldFormats_MirroringServerTitle, FormatType.Default, null);
            public static readonly FieldFormat Number1 = new FieldFormat(Resources.AuditFieldFormats_Number1, FormatType.Default, null);
            public static readonly FieldFormat Number2 = new FieldFormat(Resources.AuditFieldFormats_Number2, FormatType.Default, null);
            public static readonly FieldFormat Number3 = new FieldFormat(Resources.AuditFieldFormats_Number3, FormatType.Default, null);
            public static readonly FieldFormat NumberOfSkippedUsers = new FieldFormat(Resources.AuditFieldFormats_NumberOfSkippedUsers, FormatType.Default, null);
            public static readonly FieldFormat ObjectId = new FieldFormat(Resources.AuditFieldFormats_ObjectId, FormatType.ResourceId, null);
            public static readonly FieldFormat ObjectTitle = new FieldFormat(Resources.AuditFieldFormats_ObjectTitle, FormatType.Default, null);
            public static readonly FieldFormat OldDataVersion = new FieldFormat(Resources.AuditFieldFormats_OldDataVersion, FormatType.Default, null);
            public static readonly FieldFormat OldFailoverServerStatus = new FieldFormat(Resources.AuditFieldFormats_OldFailoverServerStatus, FormatType.Enum, typeof(CentralServer.FailoverServerStatus));
            public static readonly FieldFormat OpenVcaNotificationMessage = new FieldFormat(Resources.AuditFieldFormats_OpenVcaNotificationMessage, FormatType.Default, null);
            public static readonly FieldFormat OpenVcaNotificationType = new FieldFormat(Resources.AuditFieldFormats_OpenVcaNotificationType, FormatType.Default, null);
            /// <summary>
            /// Permissions is the EnumFlag entry over CentralServer.UserPermissions, used by the
            /// grant and revoke branch.
            /// </summary>
            public static readonly FieldFormat Permissions = new FieldFormat(Resources.AuditFieldFormats_Permissions, FormatType.EnumFlag, typeof(CentralServer.UserPermissions));
            public static readonly FieldFormat ProblemFileErrorCode = new FieldFormat(Resources.AuditFieldFormats_ProblemFileErrorCode, FormatType.Error, null);
            public static readonly FieldFormat ProblemFilePath = new FieldFormat(Resources.AuditFieldFormats_ProblemFilePath, FormatType.Default, null);
            public static readonly FieldFormat RecordingServerId = new FieldFormat(Resources.AuditFieldFormats_RecordingServerId, FormatType.ResourceId, null);
            public static readonly FieldFormat RecordingServerTitle = new FieldFormat(Resources.AuditFieldFormats_RecordingServerTitle, FormatType.Default, null);
            public static readonly FieldFormat RemoteAddress = new FieldFormat(Resources.AuditFieldFormats_RemoteAddress, FormatType.Default, null);
            public static readonly FieldFormat RemoteServerId = new FieldFormat(Resources.AuditFieldFormats_RemoteServerId, FormatType.ResourceId, null);
            public static readonly FieldFormat RepeatCount = new FieldFormat(Resources.AuditFieldFormats_RepeatCount, FormatType.Default, null);
            /// <summary>
            /// ResourceId and ResourceTitle are the generic labels for object events and format the
            /// id as a resource id. ResourceId1 and ResourceId2 below belong to the default branch
            /// and use FormatType.Default for the same kind of column.
            /// </summary>
            public static readonly FieldFormat ResourceId = new FieldFormat(Resources.AuditFieldFormats_ResourceId, FormatType.ResourceId, null);
            public static readonly FieldFormat ResourceId1 = new FieldFormat(Resources.AuditFieldFormats_ResourceId1, FormatType.Default, null);
            public static readonly FieldFormat ResourceId2 = new FieldFormat(Resources.AuditFieldFormats_ResourceId2, FormatType.Default, null);
            public static readonly FieldFormat ResourceTitle = new FieldFormat(Resources.AuditFieldFormats_ResourceTitle, FormatType.Default, null);
            public static readonly FieldFormat ResourceTitle1 = new FieldFormat(Resources.AuditFieldFormats_ResourceTitle1, FormatType.Default, null);
            public static readonly FieldFormat ResourceTitle2 = new FieldFormat(Resources.AuditFieldFormats_ResourceTitle2, FormatType.Default, null);
            public static readonly FieldFormat RestartReason = new FieldFormat(Resources.AuditFieldFormats_RestartReason, FormatType.Default, null);
            public static readonly FieldFormat RestartTime = new FieldFormat(Resources.AuditFieldFormats_RestartTime, FormatType.Date, null);
            public static readonly FieldFormat ResultCode = new FieldFormat(Resources.AuditFieldFormats_ResultCode, FormatType.Error, null);
            public static readonly FieldFormat Screen = new FieldFormat(Resources.AuditFieldFormats_Screen, FormatType.Default, null);
            public static readonly FieldFormat SearchCriteria = new FieldFormat(Resources.AuditFieldFormats_SearchCriteria, FormatType.Default, null);
            public static readonly FieldFormat SessionId = new FieldFormat(Resources.AuditFieldFormats_SessionId, FormatType.Default, null);
            public static readonly FieldFormat SourceId = new FieldFormat(Resources.AuditFieldFormats_SourceId, FormatType.ResourceId, null);
            public static readonly FieldFormat SourceTitle = new FieldFormat(Resources.AuditFieldFormats_SourceTitle, FormatType.Default, null);
            public static readonly FieldFormat StartTime = new FieldFormat(Resources.AuditFieldFormats_StartTime, FormatType.Date, null);
            public static readonly FieldFormat Statistics = new FieldFormat(Resources.AuditFieldFormats_Statisctics, FormatType.Default, null);
            public static readonly FieldFormat StreamType = new FieldFormat(Resources.AuditFieldFormats_StreamType, FormatType.Enum, typeof(CentralServer.RecordingStreamTypes));
            public static readonly FieldFormat TargetId = new FieldFormat(Resources.AuditFieldFormats_TargetId, FormatType.ResourceId, null);
            public static readonly FieldFormat TargetServerId = new FieldFormat(Resources.AuditFieldFormats_TargetServerId, FormatType.ResourceId, null);
            public static readonly FieldFormat TargetServerTitle = new FieldFormat(Resources.AuditFieldFormats_TargetServerTitle, FormatType.Default, null);
            public static readonly FieldFormat TargetTitle = new FieldFormat(Resources.AuditFieldFormats_TargetTitle, FormatType.Default, null);
            public static readonly FieldFormat Text1 = new FieldFormat(Resources.AuditFieldFormats_Text1, FormatType.Default, null);
            public static readonly FieldFormat Text2 = new FieldFormat(Resources.AuditFieldFormats_Text2, FormatType.Default, null);
            public static readonly FieldFormat Text3 = new FieldFormat(Resources.AuditFieldFormats_Text3, FormatType.Default, null);
            public static readonly FieldFormat Time = new FieldFormat(Resources.AuditFieldFormats_Time, FormatType.Date, null);
            public static readonly FieldFormat TimeFrom = new FieldFormat(Resources.AuditFieldFormats_TimeFrom, FormatType.Date, null);
            public static readonly FieldFormat TimeTo = new FieldFormat(Resources.AuditFieldFormats_TimeTo, FormatType.Date, null);
            public static readonly FieldFormat UpdatedFields = new FieldFormat(Resources.AuditFieldFormats_UpdatedFields, FormatType.Default, null);
            public static readonly FieldFormat UserId = new FieldFormat(Resources.AuditFieldFormats_UserId, FormatType.ResourceId, null);
            public static readonly FieldFormat UserName = new FieldFormat(Resources.AuditFieldFormats_UserName, FormatType.Default, null);
            /// <summary>
            /// The four profile permission entries share two labels, OldPermissions and
            /// NewPermissions. The admin pair uses CentralServer.AdminPermissions and the client
            /// pair CentralServer.GlobalUserPermissions, so FillFormat must pick the pair that
            /// matches the event.
            /// </summary>
            public static readonly FieldFormat UserProfileAdministrationPermissionsOld = new FieldFormat(Resources.AuditFieldFormats_OldPermissions, FormatType.EnumFlag, typeof(CentralServer.AdminPermissions));
            public static readonly FieldFormat UserProfileClientPermissionsNew = new FieldFormat(Resources.AuditFieldFormats_NewPermissions, FormatType.EnumFlag, typeof(CentralServer.GlobalUserPermissions));
            public static readonly FieldFormat UserProfileClientPermissionsOld = new FieldFormat(Resources.AuditFieldFormats_OldPermissions, FormatType.EnumFlag, typeof(CentralServer.GlobalUserPermissions));
            public static readonly FieldFormat Version = new FieldFormat(Resources.AuditFieldFormats_Version, FormatType.Default, null);
            public static readonly FieldFormat WindowsUsername = new FieldFormat(Resources.AuditFieldFormats_WindowsUsername, FormatType.Default, null);
            public static readonly FieldFormat UserProfileAdministrationPermissionsNew = new FieldFormat(Resources.AuditFieldFormats_NewPermissions, FormatType.EnumFlag, typeof(CentralServer.AdminPermissions));

            /// <summary>
            /// ServerId is a resource-id format, used as slot 1 of the storage and storage
            /// directory branches.
            /// </summary>
            public static readonly FieldFormat ServerId = new FieldFormat(Resources.AuditFieldFormats_ServerId, FormatType.ResourceId, null);
            public static readonly FieldFormat ServerTitle = new FieldFormat(Resources.AuditFieldFormats_ServerTitle, FormatType.Default, null);

            /// <summary>
            /// Storage and directory ids have FormatType.Default, so they reach the helper from the
            /// Number1, Number2 or Number3 columns without a resource-id format.
            /// </summary>
            public static readonly FieldFormat StorageId = new FieldFormat(Resources.AuditFieldFormats_StorageId, FormatType.Default, null);
            public static readonly FieldFormat StorageTitle = new FieldFormat(Resources.AuditFieldFormats_StorageTitle, FormatType.Default, null);
            public static readonly FieldFormat StorageDirectoryId = new FieldFormat(Resources.AuditFieldFormats_StorageDirectoryId, FormatType.Default, null);
            public static readonly FieldFormat StorageDirectoryTitle = new FieldFormat(Resources.AuditFieldFormats_StorageDirectoryTitle, FormatType.Default, null);
        }

        #endregion FieldFormatType class
    }
}
