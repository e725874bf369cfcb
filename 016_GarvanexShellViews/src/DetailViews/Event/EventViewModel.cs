using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    /// <summary>
    /// The editor of an event: one page per event type, the page of the event's type being the
    /// active one.
    /// </summary>
    public class EventViewModel : ResourceViewModel<CentralServer.Event>
    {
        private readonly IDictionary<EventTypes, PageViewType> _pages;
        private EventTypes _eventType;

        public EventViewModel()
        {
            // Unlicensed types map to the UnknownEvent page: they load but cannot be picked for a
            // new event.
            _pages = new Dictionary<EventTypes, PageViewType>
            {
                { EventTypes.None, PageViewType.UnknownEvent },
                { EventTypes.DatabaseLogInScheduled, PageViewType.ScheduledEvent },
                { EventTypes.Condition, PageViewType.ConditionEvent },
                { EventTypes.BolidOrionCameraAlarm, Globals.Features.Contains(Feature.BolidOrion) ? PageViewType.BolidOrionCameraEvent : PageViewType.UnknownEvent },
                { EventTypes.BolidOrion, Globals.Features.Contains(Feature.BolidOrion) ? PageViewType.BolidOrionEvent : PageViewType.UnknownEvent },
                { EventTypes.AccessControlDoorOpen, Globals.Features.Contains(Feature.AccessControl) ? PageViewType.AccessControlDoorEvent : PageViewType.UnknownEvent },
                { EventTypes.OpcClientEvent, Globals.Features.Contains(Feature.Opc) ? PageViewType.OpcClientEvent : PageViewType.UnknownEvent }
            };

            foreach (var type in _pages.Values.Distinct())
            {
                var pageViewType = type;
                PageViewModelInfos.Register(new PageViewModelInfo(pageViewType)
                {
                    IsVisibleDelegate = () => GetIsVisible(pageViewType, EventType),
                    IsEnabledDelegate = () => GetIsVisible(pageViewType, EventType)
                });
            }
        }

        /// <summary>Every type with a page, licensed or not, so stored events always open.</summary>
        public IEnumerable<EventTypes> KnownEventTypes
        {
            get { return _pages.Keys.Except(new[] { EventTypes.None }); }
        }

        /// <summary>The types a new event may take: those with a real page.</summary>
        public IEnumerable<EventTypes> KnownNewEventTypes
        {
            get { return _pages.Where(x => x.Value != PageViewType.UnknownEvent).Select(x => x.Key); }
        }

        public IResource Source { get; set; }

        public EventTypes EventType
        {
            get { return _eventType; }
            set
            {
                _eventType = _pages.ContainsKey(value) ? value : EventTypes.None;
                // The source picked on the current page goes over to the page of the new type.
                Source = (ActiveViewModel == null ? Source : ((EventDetailViewModel)ActiveViewModel).Source) ?? Source;
                UpdateModelInfos();
                ActiveViewType = _pages[_eventType];
                if (ActiveViewModel != null && Source != null && _eventType != EventTypes.None && Source.Id != 0)
                    ((EventDetailViewModel)ActiveViewModel).Source = Source;
            }
        }

        private bool GetIsVisible(PageViewType pageViewType, EventTypes type)
        {
            return _pages.Where(x => x.Value == pageViewType).Select(x => x.Key).Contains(type);
        }

        protected override void OnLoaded(CentralServer.Event resource)
        {
            // A new event keeps the type chosen from the context.
            if (!resource.IsNew())
                EventType = resource.EventType;
        }

        protected override void LoadContext()
        {
            if (Context == null)
                return;

            base.LoadContext();

            var copy = Context.CopyFrom as CentralServer.Event;
            if (copy != null && KnownNewEventTypes.Contains(copy.EventType))
                EventType = copy.EventType;
            else if (KnownNewEventTypes.Any())
                EventType = KnownNewEventTypes.First();

            if (Context.ApplyTo != null)
                Source = Context.ApplyTo;
        }
    }
}
