/*
 * Lists external services in a monitoring table, one row per service in the read set, sorted by
 * title alone. No server status is fetched or applied. Each row therefore keeps the Unknown
 * status, empty information and missing status time that its base constructor leaves.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ExternalServices
{
    /// <summary>Monitoring row of an external service; the server reports no status for them.</summary>
    public class ExternalServicesResourceTableItem : MonitoringStatusTableItem
    {
        public ExternalServicesResourceTableItem(ExternalService service)
            : base(service)
        {
        }
    }

    public class ExternalServicesTableViewModel : MonitoringResourceTableViewModel<ExternalServicesResourceTableItem>
    {
        public ExternalServicesTableViewModel()
        {
            UpdateFilters();
        }

        public override IList<ExternalServicesResourceTableItem> GetResourceData()
        {
            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.ExternalService });
            // A null data set makes the method return null, not an empty list.
            if (data == null)
                return null;

            return data.GetEntityMap<ExternalService>().Values
                .Select(x => new ExternalServicesResourceTableItem(x))
                .OrderBy(x => x.Title)
                .ToList();
        }
    }

    public class ExternalServicesTableView : MonitoringStatusTableView<ExternalServicesResourceTableItem, ExternalServicesTableViewModel>
    {
    }
}
