/*
 * Lists server storages in a monitoring table. Each row takes, through ApplyServerStatus, the
 * status of the server whose ResourceId equals the storage's ServerId. Rows sort by item type,
 * then by title.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Storages
{
    /// <summary>Monitoring row of a storage, its status that of the server it belongs to.</summary>
    public class StoragesResourceTableItem : MonitoringStatusTableItem
    {
        public StoragesResourceTableItem(ServerStorage storage, ServerStatus serverStatus)
            : base(storage)
        {
            ApplyServerStatus(serverStatus);
        }
    }

    public class StoragesTableViewModel : MonitoringResourceTableViewModel<StoragesResourceTableItem>
    {
        public StoragesTableViewModel()
        {
            UpdateFilters();
        }

        public override IList<StoragesResourceTableItem> GetResourceData()
        {
            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.ServerStorage });
            if (data == null)
                return null;

            // Statuses are fetched once for all storages and searched per storage. If the call
            // yields null, an empty list is used, so every storage row stays Unknown.
            var statuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(new List<IResource>())) ?? new List<ServerStatus>();
            return data.GetEntityMap<ServerStorage>().Values
                .Select(x => new StoragesResourceTableItem(x, statuses.FirstOrDefault(s => s.ResourceId == x.ServerId)))
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }
    }

    public class StoragesTableView : MonitoringStatusTableView<StoragesResourceTableItem, StoragesTableViewModel>
    {
    }
}
