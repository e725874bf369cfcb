/*
 * Edits the event part of an audit journal filter as one page of a filter editor. Load copies the
 * filter's event classes and event types into lists owned by this page, and Save writes only the
 * event types back into the filter it is given. Classes are loaded but never written back, and
 * ShowClasses always reports false.
 */
namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
    using System.Collections.Generic;
    using System.ComponentModel;

    using CentralServer.Audit;

    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Shell.Views.DetailViews;
    using Garvanex.Shell.Views.DetailViews.Shared.Audit;

    public class FilterEventsPageViewModel : GarvanexPageViewModel, ILoadable, ISaveable, IEventFilterViewModel
    {
        private AuditJournalFilter _filter;

        public FilterEventsPageViewModel()
        {
            // Both lists are created once and refilled in place by Load, so bindings keep the same
            // list instances.
            Events = new BindingList<EventType>();
            Classes = new List<EventClass>();
        }

        public IList<EventClass> Classes { get; private set; }
        public BindingList<EventType> Events { get; private set; }

        public bool ShowClasses
        {
            get { return false; }
        }

        public void Load(object @object)
        {
            // The cast throws if the object is not an AuditJournalFilter.
            _filter = (AuditJournalFilter)@object;
            Classes.Clear();
            foreach (var eventClass in _filter.Classes)
            {
                Classes.Add(eventClass);
            }

            // List-change notifications are suspended during the clear and refill, so bound
            // controls are not updated once per item.
            using (Events.SuspendListChangedEvents(true))
            {
                Events.Clear();
                foreach (var eventType in _filter.Events)
                {
                    Events.Add(eventType);
                }
            }
        }

        public void Save(object @object)
        {
            // Writes to the filter passed in, not to the one kept by Load. Clearing first makes
            // the filter's events an exact copy of the page's list.
            var filter = (AuditJournalFilter)@object;
            filter.Events.Clear();
            foreach (EventType eventClass in Events)
            {
                filter.Events.Add(eventClass);
            }
        }
    }
}
