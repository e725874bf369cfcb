using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CentralServer.Audit;

namespace Garvanex.Data.AuditRecords
{
    /// <summary>
    /// Describes each audit event type (category, subcategory, group and the fields it shows) and
    /// reads a field's raw value from a record.
    /// </summary>
    public static class AuditEventHelpers
    {
        private static readonly Lazy<IDictionary<EventType, EventInfo>> _eventInfoMap =
            new Lazy<IDictionary<EventType, EventInfo>>(CreateEventInfoMap);

        /// <summary>
        /// One description for each event type, keyed by the type.
        /// </summary>
        public static IDictionary<EventType, EventInfo> EventInfoMap
        {
            get { return _eventInfoMap.Value; }
        }

        public static EventInfo GetEventInfo(EventType eventType)
        {
            EventInfo eventInfo;
            return EventInfoMap.TryGetValue(eventType, out eventInfo) ? eventInfo : CreateEventInfo(eventType);
        }

        /// <summary>
        /// The raw value of one stored field of the record.
        /// </summary>
        public static object GetValue(AuditRecord auditRecord, AuditRecordFieldType field)
        {
            switch (field)
            {
                case AuditRecordFieldType.UserId: return auditRecord.UserId;
                case AuditRecordFieldType.UserName: return auditRecord.UserName;
                case AuditRecordFieldType.Text1: return auditRecord.Text1;
                case AuditRecordFieldType.Text2: return auditRecord.Text2;
                case AuditRecordFieldType.Text3: return auditRecord.Text3;
                case AuditRecordFieldType.Number1: return auditRecord.Number1;
                case AuditRecordFieldType.Number2: return auditRecord.Number2;
                case AuditRecordFieldType.Number3: return auditRecord.Number3;
                case AuditRecordFieldType.Date1: return auditRecord.Date1;
                case AuditRecordFieldType.Date2: return auditRecord.Date2;
                case AuditRecordFieldType.Date3: return auditRecord.Date3;
                case AuditRecordFieldType.ResourceId1: return auditRecord.ResourceId1;
                case AuditRecordFieldType.ResourceTitle1: return auditRecord.ResourceTitle1;
                case AuditRecordFieldType.ResourceId2: return auditRecord.ResourceId2;
                case AuditRecordFieldType.ResourceTitle2: return auditRecord.ResourceTitle2;
                case AuditRecordFieldType.ConnectionId: return auditRecord.ConnectionId;
                case AuditRecordFieldType.ConnectionType: return auditRecord.ConnectionType;
                case AuditRecordFieldType.Result: return auditRecord.Result;
                case AuditRecordFieldType.RemoteAddress: return auditRecord.RemoteAddress;
                default: return null;
            }
        }

        private static IDictionary<EventType, EventInfo> CreateEventInfoMap()
        {
            var map = new Dictionary<EventType, EventInfo>();
            foreach (EventType eventType in Enum.GetValues(typeof(EventType)))
            {
                if (eventType == EventType.None || map.ContainsKey(eventType))
                    continue;
                map.Add(eventType, CreateEventInfo(eventType));
            }

            return map;
        }

        /// <summary>
        /// The name of the event type gives its text: "AccountCreated" has the category "Account"
        /// and the subcategory "Created". Events named after a user's change of an object kind
        /// belong to that kind's group (UserAccount...), others to None.
        /// </summary>
        private static EventInfo CreateEventInfo(EventType eventType)
        {
            var words = Regex.Split(eventType.ToString(), "(?<=[a-z0-9])(?=[A-Z])").ToList();
            string subcategory = words.Count > 1 ? words[words.Count - 1] : string.Empty;
            string category = string.Join(" ", words.Take(Math.Max(1, words.Count - 1)));

            EventInfo.EventGroup group;
            if (!Enum.TryParse("User" + category.Replace(" ", string.Empty), out group))
                group = EventInfo.EventGroup.None;

            var eventClass = group == EventInfo.EventGroup.None ? EventClass.ServerEvents : EventClass.User;
            return new EventInfo(eventType, eventClass, category, subcategory, group);
        }
    }
}
