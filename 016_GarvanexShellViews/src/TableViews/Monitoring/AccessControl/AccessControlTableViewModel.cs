/*
 * Supplies the access control rows by merging configured doors with the door statuses each server
 * reports. Every reported status becomes a row, and a status whose door id has no configuration
 * gets a placeholder door titled Unknown. Configured doors that no status mentioned are then added
 * as rows with Unknown status. Rows are sorted by item type, then title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring.AccessControl
{
    public class AccessControlTableViewModel : MonitoringResourceTableViewModel<AccessControlResourceTableItem>
    {
        public AccessControlTableViewModel()
        {
            // The view model is enabled only when the session's feature set contains access
            // control.
            IsEnabled = Globals.Features.Contains(Feature.AccessControl);
            UpdateFilters();
        }

        public override IList<AccessControlResourceTableItem> GetResourceData()
        {
            var dataset = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
            {
                CSObjectTypes.DoorConfig
            });
            // A missing dataset yields null rather than an empty list.
            if (dataset == null)
                return null;

            var doors = dataset.GetEntityMap<DoorConfig>();

            var result = new List<AccessControlResourceTableItem>();

            var statuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(new List<IResource>(), ServerStatusRequestFlags.AccessControl));

            if (statuses != null)
            {
                foreach (var serverStatus in statuses)
                {
                    foreach (var doorStatus in serverStatus.DoorStatuses)
                    {
                        DoorConfig door;
                        if (!doors.TryGetValue(doorStatus.DoorId, out door))
                        {
                            door = new DoorConfig
                            {
                                Id = doorStatus.DoorId,
                                Title = Resources.DoorsTableViewModel_Door_Unknown
                            };
                        }
                        var item = new AccessControlResourceTableItem(door, serverStatus, doorStatus);
                        result.Add(item);
                        // Removing each matched id leaves doors holding only configurations no
                        // status referred to. Example: doors 1, 2 and 3 with statuses for 2 and 7
                        // give rows for 2, then 7 with the Unknown title, then 1 and 3 with
                        // Unknown status.
                        doors.Remove(doorStatus.DoorId);
                    }
                }

                // This step sits inside the statuses check, so when no statuses come back the
                // method returns an empty list, even though doors were loaded.
                result.AddRange(doors.Select(r => new AccessControlResourceTableItem(r.Value, null, null)));
            }

            return result.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();
        }
    }
}
