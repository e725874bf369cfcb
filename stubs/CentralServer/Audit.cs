// Stand-in for the central server's client API: the audit journal, its records and filter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CentralServer.Audit
{
    public enum EventClass
    {
        None = 0,
        User = 1,
        ServerEvents = 2,
        ClientEvents = 3,
        ConsoleEvents = 4,
        ApplicationEvents = 5,
        Warning = 6,
        Interaction = 7,
        Info = 8
    }

    /// <summary>One entry of the audit journal.</summary>
    [Serializable]
    public class AuditRecord
    {
        public long Id { get; set; }
        public DateTime Time { get; set; }
        public EventType Event { get; set; }
        public EventClass EventClass { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public long Number1 { get; set; }
        public long Number2 { get; set; }
        public long Number3 { get; set; }
        public DateTime Date1 { get; set; }
        public DateTime Date2 { get; set; }
        public DateTime Date3 { get; set; }
        public int ResourceId1 { get; set; }
        public string ResourceTitle1 { get; set; }
        public int ResourceId2 { get; set; }
        public string ResourceTitle2 { get; set; }
        public long ConnectionId { get; set; }
        public UserConnectionTypes ConnectionType { get; set; }
        public int Result { get; set; }
        public string RemoteAddress { get; set; }
        /// <summary>The object the record is about.</summary>
        public int ObjectId { get; set; }
        /// <summary>The server that made the record.</summary>
        public int ServerId { get; set; }
    }

    /// <summary>
    /// Chooses audit records: between <see cref="Since"/> and <see cref="Till"/> (a default time
    /// or any time up to the OLE automation zero date leaves that end open), of the given events or classes, touching the given resources or
    /// users (empty lists choose all), at most <see cref="Limit"/> of them (0 for no limit).
    /// </summary>
    [Serializable]
    public class AuditJournalFilter
    {
        public AuditJournalFilter()
        {
            Events = new List<EventType>();
            Classes = new List<EventClass>();
            Resources = new List<int>();
            Users = new List<int>();
            // A new filter is open at both ends, as the console's period page reads the OLE zero date.
            Since = Till = OpenEnd;
        }

        public DateTime Since { get; set; }
        public DateTime Till { get; set; }
        public List<EventType> Events { get; private set; }
        public List<EventClass> Classes { get; private set; }
        public List<int> Resources { get; private set; }
        public List<int> Users { get; private set; }
        public int Limit { get; set; }

        /// <summary>Times up to the OLE automation zero date (and the default time) leave their end open.</summary>
        private static readonly DateTime OpenEnd = DateTime.FromOADate(0);

        internal bool Matches(AuditRecord record)
        {
            if (Since > OpenEnd && record.Time < Since)
                return false;
            if (Till > OpenEnd && record.Time > Till)
                return false;
            if (Events.Count > 0 && !Events.Contains(record.Event))
                return false;
            if (Classes.Count > 0 && !Classes.Contains(record.EventClass))
                return false;
            if (Resources.Count > 0 && !Resources.Contains(record.ResourceId1) && !Resources.Contains(record.ResourceId2))
                return false;
            if (Users.Count > 0 && !Users.Contains(record.UserId))
                return false;
            return true;
        }
    }

    /// <summary>The audit journal of the connected server.</summary>
    public class AuditJournal
    {
        private readonly LocalServer.SessionState _session;

        internal AuditJournal(LocalServer.SessionState session)
        {
            _session = session;
        }

        /// <summary>The chosen records, oldest first; <paramref name="isLimitExceeded"/> tells whether more matched.</summary>
        public IList<AuditRecord> GetRecords(AuditJournalFilter filter, out bool isLimitExceeded)
        {
            _session.CheckOpen();
            return LocalServer.Instance.GetAuditRecords(filter ?? new AuditJournalFilter(), out isLimitExceeded);
        }
    }
}
