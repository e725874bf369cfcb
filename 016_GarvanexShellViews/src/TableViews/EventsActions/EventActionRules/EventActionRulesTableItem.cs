using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventActionRules
{
    /// <summary>
    /// Row of an event-action rule: the event that starts it, the action it runs, the schedule
    /// that limits it and whether it is on.
    /// </summary>
    public class EventActionRulesTableItem : ResourceTableItem
    {
        public EventActionRulesTableItem(EventActionRule rule, IDictionary<int, Resource> resources)
            : base(rule)
        {
            Rule = rule;
            EventTitle = GetTitle(rule.EventId, resources);
            ActionTitle = GetTitle(rule.ActionId, resources);
            ScheduleTitle = GetTitle(rule.ScheduleId, resources);
            SourceTitle = GetTitle(rule.SourceId, resources);
            TargetTitle = GetTitle(rule.TargetId, resources);
        }

        public EventActionRule Rule { get; private set; }

        public bool Enabled
        {
            get { return Rule.Enabled; }
        }

        public string EventTitle { get; private set; }

        public string SourceTitle { get; private set; }

        public string ActionTitle { get; private set; }

        public string TargetTitle { get; private set; }

        public string ScheduleTitle { get; private set; }

        public string PauseText
        {
            get { return CsObjectHelpers.GetTimerString(Rule.PauseTime, Rule.PauseMode); }
        }

        private static string GetTitle(int id, IDictionary<int, Resource> resources)
        {
            // Id 0 means the rule has no such part; an id not loaded still shows as unknown.
            if (id == 0)
                return null;
            Resource resource;
            if (resources == null || !resources.TryGetValue(id, out resource))
                resource = Globals.CurrentSession.ObjectFactory.GetUnknownResource(id);
            return resource.GetDisplayTitle();
        }
    }
}
