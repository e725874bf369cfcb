// Stand-in for the central server's client API: typed settings kept as text in an object's
// parameters (actions, events, reports) or settings fields (policies, shared channels, data sources).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CentralServer.Audit;
using System.Xml;
using System.Xml.Serialization;

namespace CentralServer
{
    public static class ParameterHelper
    {
        /// <summary>The settings as text.</summary>
        public static string ToText(object data)
        {
            if (data == null)
                return null;
            var serializer = new XmlSerializer(data.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, data);
                return writer.ToString();
            }
        }

        /// <summary>Settings read from text; empty or unreadable text gives default settings.</summary>
        public static T FromText<T>(string text) where T : new()
        {
            if (string.IsNullOrWhiteSpace(text))
                return new T();
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var reader = new StringReader(text))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return new T();
            }
            catch (XmlException)
            {
                return new T();
            }
        }

        /// <summary>Stores the settings in the target's parameters.</summary>
        public static void Encode(object data, ICSObject target)
        {
            var property = target == null ? null : target.GetType().GetProperty("Parameters", typeof(string));
            if (property == null || !property.CanWrite)
                throw new ArgumentException("The object has no parameters.", "target");
            property.SetValue(target, ToText(data), null);
        }

        public static T Decode<T>(ICSObject source) where T : new()
        {
            var property = source == null ? null : source.GetType().GetProperty("Parameters", typeof(string));
            return FromText<T>(property == null ? null : (string)property.GetValue(source, null));
        }

        public static AccessControlActionData DecodeAsAccessControlActionData(this ICSObject source) { return Decode<AccessControlActionData>(source); }
        public static AccessControlEventData DecodeAsAccessControlEventData(this ICSObject source) { return Decode<AccessControlEventData>(source); }
        public static BolidOrionData DecodeAsBolidOrionData(this ICSObject source) { return Decode<BolidOrionData>(source); }
        public static HttpRequestData DecodeAsHttpRequestData(this ICSObject source) { return Decode<HttpRequestData>(source); }
        public static CreateBookmarkData DecodeAsCreateBookmarkData(this ICSObject source) { return Decode<CreateBookmarkData>(source); }
        public static OpcClientActionData DecodeAsOpcClientActionData(this ICSObject source) { return Decode<OpcClientActionData>(source); }
        public static StartAudioOutput DecodeAsStartAudioOutputData(this ICSObject source) { return Decode<StartAudioOutput>(source); }
        public static ExportSnapshot DecodeAsExportSnapshotData(this ICSObject source) { return Decode<ExportSnapshot>(source); }
        public static ScheduledEventData DecodeAsScheduledEventData(this ICSObject source) { return Decode<ScheduledEventData>(source); }
        public static ConditionData DecodeAsConditionData(this ICSObject source) { return Decode<ConditionData>(source); }
        public static CounterReportConfig DecodeAsCounterReportConfig(this ICSObject source) { return Decode<CounterReportConfig>(source); }
    }

    /// <summary>Settings that are stored in an object's parameters.</summary>
    [Serializable]
    public abstract class ParameterData
    {
        public void Encode(ICSObject target)
        {
            ParameterHelper.Encode(this, target);
        }
    }

    [Serializable]
    public partial class CreateBookmarkData : ParameterData
    {
        public UserDescriptionRequestModes UserDescriptionRequestMode { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int RequestTimeoutSeconds { get; set; }
    }

    [Serializable]
    public partial class HttpRequestData : ParameterData
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Path { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
    [Serializable]
    public partial class AccessControlActionData : ParameterData
    {
        public int Code { get; set; }
    }
    [Serializable]
    public partial class AccessControlEventData : ParameterData
    {
        public int Code { get; set; }
        public string Description { get; set; }
    }

    [Serializable]
    public partial class BolidOrionData : ParameterData
    {
        public int Code { get; set; }
    }

    [Serializable]
    public partial class OpcClientActionData : ParameterData
    {
        public enum ActionOperators
        {
            Set = 0
        }

        public ActionOperators Operator { get; set; }
        public ConditionData.ConditionValueTypes ValueType { get; set; }
        public string VariableName { get; set; }
        public double DoubleValue { get; set; }
        public int IntValue { get; set; }
        public string StringValue { get; set; }
    }
    [Serializable]
    public partial class StartAudioOutput : ParameterData
    {
        public string FilePath { get; set; }
        public int Loops { get; set; }
        public int SecondsToPlay { get; set; }
    }
    [Serializable]
    public partial class ExportSnapshot : ParameterData
    {
        public ExportSnapshotType ExportType { get; set; }
        public ExportSnapshotStreamType StreamType { get; set; }
        public string FilePath { get; set; }
        public string PathTemplate { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
    [Serializable]
    public partial class ScheduledEventData : ParameterData
    {
        public List<int> Times { get; set; }
        public int RepeatTimeSec { get; set; }
    }

    [Serializable]
    public partial class ConditionData : ParameterData
    {
        public enum ConditionValueTypes
        {
            None = 0,
            Boolean = 2,
            Integer = 3,
            Double = 4,
            String = 5,
            Enumeration = 6,
            ZeroNegativePositive = 7
        }

        public enum ConditionOperators
        {
            None = 0,
            Equal = 1,
            NotEqual = 2,
            LessThan = 3,
            LessThanOrEqual = 4,
            GreaterThan = 5,
            GreaterThanOrEqual = 6,
            InclusiveRange = 7,
            ExclusiveRange = 8,
            BitwiseAnd = 9,
            BitwiseOr = 10,
            RegularExpression = 11
        }

        public ConditionValueTypes ValueType { get; set; }
        public ConditionOperators Operator { get; set; }
        public string VariableName { get; set; }
        public double DoubleValue { get; set; }
        public double DoubleValue2 { get; set; }
        public int IntValue { get; set; }
        public int IntValue2 { get; set; }
        public string StringValue { get; set; }
    }

    [Serializable]
    public partial class CounterReportConfig : ParameterData
    {
        [Serializable]
        public class Counter
        {
            public int ChannelId { get; set; }
            public int DeviceCounterId { get; set; }
            public string Name { get; set; }
        }

        public CounterReportConfig()
        {
            Counters = new List<Counter>();
            FilterWeekDays = new HashSet<DayOfWeek>();
        }

        public ReportChartTypes ChartType { get; set; }
        public ReportValueTypes ValueType { get; set; }
        public ReportGroupingIntervals GroupingInterval { get; set; }
        public ReportPieGroupTypes PieGroupType { get; set; }
        public TimeSpan FilterFromTime { get; set; }
        public TimeSpan FilterToTime { get; set; }
        [XmlIgnore]
        public HashSet<DayOfWeek> FilterWeekDays { get; set; }
        public DayOfWeek[] FilterWeekDayList { get { return FilterWeekDays == null ? new DayOfWeek[0] : FilterWeekDays.ToArray(); } set { FilterWeekDays = new HashSet<DayOfWeek>(value ?? new DayOfWeek[0]); } }
        public bool SumCounters { get; set; }
        public List<Counter> Counters { get; set; }
    }


    [Serializable]
    public partial class ServerSystemPolicies
    {
        public bool IsConnectionEncryptionEnabled { get; set; }
    }

    [Serializable]
    public partial class ServerUserPolicies
    {
        public int MinPasswordLength { get; set; }
        public int PasswordExpirationPeriod { get; set; }
        public int MinSymbolsInPassword { get; set; }
        public int MinDigitsInPassword { get; set; }
        public int MinLowercaseLettersInPassword { get; set; }
        public int MinUppercaseLettersInPassword { get; set; }
        public int NumberOfMultipleLogins { get; set; }
        public int NumberPreviousPasswordsToRemember { get; set; }
    }

    [Serializable]
    public partial class ServerAuditPolicy
    {
        public const int LimitMinRecordsToHold = 1000;
        public const int LimitMaxRecordsToHold = 10000000;

        public ServerAuditPolicy()
        {
            IgnoredEvents = new List<EventType>();
            MaxRecordsToHold = 1000000;
        }

        public List<EventType> IgnoredEvents { get; set; }
        public int MaxDaysToHold { get; set; }
        public int MaxRecordsToHold { get; set; }
    }

    [Serializable]
    public partial class UserPolicies
    {
        public UserPolicies()
        {
            NumberOfMultipleLogins = -1;
        }

        public int NumberOfMultipleLogins { get; set; }
    }

    [Serializable]
    public partial class GenericRtmpConfig
    {
        public bool EnableAudio { get; set; }
        public string Url { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    [Serializable]
    public partial class DataSourceProfilePosConfig
    {
        [Serializable]
        public class Rule
        {
            public PosConfigRuleFlags Flags { get; set; }
            public string Text { get; set; }
            public string Pattern { get; set; }
            public string VariableName { get; set; }
        }

        public DataSourceProfilePosConfig()
        {
            Rules = new List<Rule>();
        }

        public int CharacterSet { get; set; }
        public string LineSeparator { get; set; }
        public List<Rule> Rules { get; set; }
    }

    [Serializable] public partial class DataSourceComPortConfig { }

    public partial class ReportConfig
    {
        public string Parameters { get; set; }
    }

    public partial class Policies
    {
        public string SystemPoliciesData { get; set; }
        public string UserPoliciesData { get; set; }
        public string AuditPolicyData { get; set; }
        public ServerSystemPolicies GetSystemPolicies() { return ParameterHelper.FromText<ServerSystemPolicies>(SystemPoliciesData); }
        public void SetSystemPolicies(ServerSystemPolicies policies) { SystemPoliciesData = ParameterHelper.ToText(policies); }
        public ServerUserPolicies GetUserPolicies() { return ParameterHelper.FromText<ServerUserPolicies>(UserPoliciesData); }
        public void SetUserPolicies(ServerUserPolicies policies) { UserPoliciesData = ParameterHelper.ToText(policies); }
        public ServerAuditPolicy GetAuditPolicy() { return ParameterHelper.FromText<ServerAuditPolicy>(AuditPolicyData); }
        public void SetAuditPolicy(ServerAuditPolicy policy) { AuditPolicyData = ParameterHelper.ToText(policy); }
    }

    public partial class User
    {
        public UserPolicies GetPolicies() { return ParameterHelper.FromText<UserPolicies>(PoliciesData); }
        public void SetPolicies(UserPolicies policies) { PoliciesData = ParameterHelper.ToText(policies); }
    }

    public partial class SharedChannel
    {
        /// <summary>The kind of streaming service the channel is shared to.</summary>
        public new SharedChannelTypes Type { get; set; }

        public GenericRtmpConfig GetConfigAsGenericRtmp() { return ParameterHelper.FromText<GenericRtmpConfig>(Type == SharedChannelTypes.GenericRTMP ? Config : null); }
        public GenericRtmpConfig GetConfigAsYoutube() { return ParameterHelper.FromText<GenericRtmpConfig>(Type == SharedChannelTypes.Youtube ? Config : null); }
        public GenericRtmpConfig GetConfigAsWowza() { return ParameterHelper.FromText<GenericRtmpConfig>(Type == SharedChannelTypes.Wowza ? Config : null); }
        public void SetGenericRtmpConfig(GenericRtmpConfig config) { Type = SharedChannelTypes.GenericRTMP; Config = ParameterHelper.ToText(config); }
        public void SetYoutubeConfig(GenericRtmpConfig config) { Type = SharedChannelTypes.Youtube; Config = ParameterHelper.ToText(config); }
        public void SetWowzaConfig(GenericRtmpConfig config) { Type = SharedChannelTypes.Wowza; Config = ParameterHelper.ToText(config); }
    }

    public partial class DataSourceProfile
    {
        public DataSourceProfilePosConfig GetConfigAsPos() { return ParameterHelper.FromText<DataSourceProfilePosConfig>(Config); }
        public void SetPosConfig(DataSourceProfilePosConfig config) { Config = ParameterHelper.ToText(config); }
    }

    public partial class DataSource
    {
        public DataSourceComPortConfig GetConfigAsComPort() { return ParameterHelper.FromText<DataSourceComPortConfig>(DataSourceType == DataSourceTypes.COM ? Config : null); }
        public void SetComPortConfig(DataSourceComPortConfig config) { DataSourceType = DataSourceTypes.COM; Config = ParameterHelper.ToText(config); }
    }

    public partial class UserProfile
    {
        public long AdminPermissionFlags { get; set; }
        public long GlobalUserPermissionFlags { get; set; }
        public Flags<AdminPermissions> GetAdminPermissionFlags() { return new Flags<AdminPermissions>(AdminPermissionFlags); }
        public void SetAdminPermissionFlags(Flags<AdminPermissions> flags) { AdminPermissionFlags = flags.Value; }
        public Flags<GlobalUserPermissions> GetGlobalUserPermissionFlags() { return new Flags<GlobalUserPermissions>(GlobalUserPermissionFlags); }
        public void SetGlobalUserPermissionFlags(Flags<GlobalUserPermissions> flags) { GlobalUserPermissionFlags = flags.Value; }
    }

    public partial class StorageDirectory
    {
        internal static string MakeKey(string password, string path)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes((password ?? string.Empty) + "\n" + path)));
            }
        }

        /// <summary>Turns on encryption of the directory's recordings; returns the key made from the password, to be stored with the directory.</summary>
        public DirectoryKey EnableEncryption(string password, string hint)
        {
            IsEncryptionEnabled = true;
            return new DirectoryKey { DirectoryId = Id, Key = MakeKey(password, Path), Hint = hint };
        }

        public void DisableEncription()
        {
            IsEncryptionEnabled = false;
        }
    }
}
