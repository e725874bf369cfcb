/*
 * Supplies the rows for the OPC client table by joining configured OPC clients with the client
 * statuses reported by servers. The constructor enables the model only when Opc is among the
 * current features. GetResourceData builds one row per reported status and adds configured clients
 * that no server reported, then sorts the result.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Opc
{
    public class OpcClientTableViewModel : MonitoringResourceTableViewModel<OpcClientResourceTableItem>
    {
        /// <summary>
        /// Instantiates a new instance of <see cref="OpcClientTableViewModel"/> class.
        /// </summary>        
        public OpcClientTableViewModel()
        {
            IsEnabled = Globals.Features.Contains(Feature.Opc);
            UpdateFilters();
        }

        #region ResourceTableViewModel members
        public override IList<OpcClientResourceTableItem> GetResourceData()
        {
            // OPC client configurations and servers are read in one request. A null set means
            // nothing could be read, and the method then returns null rather than an empty list.
            var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.OpcClientConfig, CSObjectTypes.Server });

            if (entitySet == null)
                return null;
            
            var items = entitySet.GetEntityMap<OpcClientConfig>();
         
            var collection = new List<OpcClientResourceTableItem>();

            var serverStatuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(new List<IResource>(), ServerStatusRequestFlags.OpcClientStatus));
            if (serverStatuses != null)
            {
                foreach (var serverStatuse in serverStatuses)
                {
                    foreach (var opcClientStatus in serverStatuse.OpcClientStatuses)
                    {
                        OpcClientConfig item;
                        // A status whose ClientId has no matching configuration still gets a row,
                        // backed by a placeholder config that is titled as unknown and marked
                        // enabled.
                        if (!items.TryGetValue(opcClientStatus.ClientId, out item))
                        {
                            item = new OpcClientConfig
                            {
                                Id = opcClientStatus.ClientId,
                                Title = Properties.Resources.OpcClientsTableViewModel_OpcClient_Unknown,
                                Enabled = true
                            };
                        }

                        var row = new OpcClientResourceTableItem(item, serverStatuse, opcClientStatus);
                        collection.Add(row);
                        // Removing the matched config leaves in items only the configs that no
                        // server reported. These are added below with a null server status and a
                        // null client status, so each of them yields one row.
                        items.Remove(opcClientStatus.ClientId);
                    }
                }

                collection.AddRange(items.Select(r => new OpcClientResourceTableItem(r.Value, null, null)));
            }

            // Rows are ordered by ItemType first and then by Title within the same type.
            return collection
                .OrderBy(x => x.ItemType)
                .ThenBy(x => x.Title)
                .ToList();
        }
        #endregion
    }
}
