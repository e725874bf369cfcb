/*
 * Abstract base row for monitoring tables: it adds a status and an image type that only subclasses
 * can set; monitoring view models filter and count rows whose status is Critical.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring
{
    public abstract class MonitoringTableItem : VersionableCsObjectTableItem, IStatusItem
    {
        protected MonitoringTableItem(ICSObject csObject, CsObjectIdTracker idTracker)
            : base(csObject, idTracker)
        {
        }

        public TableItemStatus TableItemStatus { get; protected set; }

        public ImageType ImageType { get; protected set; }
    }
}
