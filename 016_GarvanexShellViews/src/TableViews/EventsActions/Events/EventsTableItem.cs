/*
 * Wraps an event as a table row, resolving its source resource at construction. The row exposes
 * the event type, its display name, and the source's title and icon for the grid.
 */
using System.Collections.Generic;
using Garvanex.Shell.Properties;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell.Data;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Events
{
    public class EventsTableItem : ResourceTableItem
    {
        public EventsTableItem(Event @event, IDictionary<int, Resource> resources) : base(@event)
        {
            var sourceId = @event.SourceId;
            // A SourceId of 0 means the event has no source. Source stays null and no lookup is
            // made.
            if (sourceId == 0)
                return;

            Resource resource;
            // For a nonzero id that is missing from the map, the session's object factory supplies
            // an unknown-resource placeholder, so Source is set for every nonzero id.
            if (!resources.TryGetValue(sourceId, out resource))
                resource = Globals.CurrentSession.ObjectFactory.GetUnknownResource(sourceId);
            Source = resource;
        }

        public EventTypes EventType
        {
            // Casts the base Resource back to Event to read its type.
            get { return ((Event)Resource).EventType; }
        }

        public string EventTypeDisplayName
        {
            get { return Utils.GetDisplayName(EventType); }
        }

        public string SourceTitle
        {
            get {
                return Source.Get(x => x.GetDisplayTitle());
            }
        }

        public IResource Source { get; private set; }

        public ImageType SourceImageType
        {
            get { return Source.GetImageType(); }
        }
    }
}
