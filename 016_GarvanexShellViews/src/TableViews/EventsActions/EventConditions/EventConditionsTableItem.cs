/*
 * Wraps an event condition as a table row. It resolves the condition's server from the shared
 * resource map once, at construction, so the grid can show the server's icon and title.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Data;
using Garvanex.Shell.Data;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventConditions
{
    public class EventConditionsTableItem : ResourceTableItem
    {
        public EventConditionsTableItem(EventCondition condition, IDictionary<int, Resource> resources) : base(condition)
        {
            // The dictionary indexer throws KeyNotFoundException when ServerId is not in the map,
            // so a missing server fails row creation.
            Server = resources[condition.ServerId];
        }

        public IResource Server { get; private set; }

        public ImageType ServerImageType
        {
            get { return Server.GetImageType(); }
        }

        public string ServerTitle
        {
            get { return Server == null ? "" : Server.GetDisplayTitle(); }
        }

    }
}
