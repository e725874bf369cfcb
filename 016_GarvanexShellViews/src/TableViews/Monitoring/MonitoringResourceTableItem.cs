/*
 * Gives a resource row a status that only derived classes can set; until they do, it holds the
 * enum's default value.
 */
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring
{
    public class MonitoringResourceTableItem : ResourceTableItem, IStatusItem
    {
        public TableItemStatus TableItemStatus { get; protected set; }

        public MonitoringResourceTableItem(IResource resource)
            : base(resource)
        {
        }
    }
}
