using System.Collections.Generic;
using System.Linq;

using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Servers
{
    /// <summary>
    /// Rows are built from the Resource, Server and resource group member data together with the
    /// server statuses. The two filters below count servers that are disconnected and servers that
    /// are not synchronized.
    /// </summary>
    public class ServersTableViewModel : MonitoringResourceTableViewModel<ServersResourceTableItem>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServersTableViewModel()
        {
            //
            // Setup built-in filters (see base class for processing).
            //

            Filters.Add(
                new TableFilter<ServersResourceTableItem>
                {
                    GetIsVisible = x => x.ItemType == ResourceType.Server && !x.IsConnected,

                    ComposeText = count => string.Format(Resources.ServersTableViewModel_Filters_IsConnected_Format, count)
                });

            // This filter is independent of the connection filter. A server that is both
            // disconnected and unsynchronized is counted by both.
            Filters.Add(
                new TableFilter<ServersResourceTableItem>
                {
                    GetIsVisible = x => x.ItemType == ResourceType.Server && !x.IsSynchronized,
                    ComposeText = count => string.Format(Resources.ServersTableViewModel_Filters_IsSynchronized_Format, count)
                });

            // This must run after both filters are added so that their counts and texts are built
            // from the full list.
            UpdateFilters();
        }

        /// <summary>
        /// Assemble data for the Servers table.
        /// </summary>
        public override IList<ServersResourceTableItem> GetResourceData()
        {
            //
            // Get resources and statuses.
            //

            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
            {
                CSObjectTypes.Resource,
                CSObjectTypes.Server
            });

            // A null result is passed straight through. Callers must treat it as "no data" rather
            // than as an empty table.
            if (data == null)
            {
                return null;
            }

            var servers = data.GetEntityMap<Server>();
            var resources = data.GetEntityMap<Resource>();

            //
            // Resolve servers and check if their status is known.
            // 
            // NOTE: If the response is null then an error was encountered,
            //       which probably mean that the user switched the console to archive,
            //       i.e. the admin session version is earlier than the current version.
            // 

            var serverItems = new List<ServersResourceTableItem>();


            // The UI will get all servers and statuses if we are the central server.
            // This special case is necessary in case the VMS monitoring machine is not working.
            // If we are not the central server then we only want to report statuses of ourself
            // (the purpose of this table).
            var serverFilter = new List<Server>();
            // This flag is true only when the session server has neither the CentralServer nor the
            // ArchiveServer role. Only then is the status request limited to the session server.
            var isCentralServer = !(Globals.CurrentSession.Server.Roles.HasFlag(ServerRoles.CentralServer)
                || Globals.CurrentSession.Server.Roles.HasFlag(ServerRoles.ArchiveServer));
            if (isCentralServer)
            {
                // When the flag is false the filter list stays empty, and that empty list is what
                // gets passed on to GetServerStatuses.
                serverFilter.Add(servers[Globals.CurrentSession.Server.Id]);
            }

            // A null result is handled below as "status unknown", so each table item is still
            // built, with null status.
            var statuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(serverFilter.Cast<IResource>().ToList()));

            if (statuses == null)
            {
                // With no statuses, only the servers in the filter get rows. When the filter is
                // empty, the table is empty too.
                serverItems
                    .AddRange(serverFilter
                        .Select(server => new ServersResourceTableItem(server, null, null, resources)));
            }
            else
            {
                // This can be null when the built-in central server is not among the statuses.
                // Every item then gets a null central status.
                var centralServerStatus = statuses.FirstOrDefault(x => x.ResourceId == SystemId.BuiltInCentralServerId);

                foreach (var status in statuses)
                {
                    var server = default(Server);
                    // A status may refer to a server that is not in the loaded map. A placeholder
                    // with the same id keeps that row visible under a generic title.
                    if (!servers.TryGetValue(status.ResourceId, out server))
                    {
                        server = new Server
                        {
                            Id = status.ResourceId,
                            Title = Resources.ServersTableViewModel_Server_Unknown
                        };
                    }

                    var item = new ServersResourceTableItem(server, status, centralServerStatus, resources);
                    serverItems.Add(item);
                }

                // Add the current server if the status is not known.
                if (isCentralServer)
                {
                    // This adds the session server only when no status carries its id, so it never
                    // appears twice.
                    serverItems.AddRange(servers.Values
                        .Where(
                            server =>
                                server.Id == Globals.CurrentSession.Server.Id &&
                                statuses.All(status => status.ResourceId != server.Id))
                        .Select(server => new ServersResourceTableItem(server, null, centralServerStatus, resources)));
                }
                else
                {
                    // This adds every known server that has no status row. Each server id then
                    // appears at most once across both passes.
                    serverItems.AddRange(servers.Values
                        .Where(server => statuses.All(status => status.ResourceId != server.Id))
                        .Select(server => new ServersResourceTableItem(server, null, centralServerStatus, resources)));
                }
            }

            // We can now sort.
            return serverItems.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();
        }
    }
}
