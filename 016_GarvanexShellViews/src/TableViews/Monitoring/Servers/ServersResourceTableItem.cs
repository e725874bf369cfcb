/*
 * Builds one monitoring row per server from its own status, the central server's status and a map
 * of resources by id. Failover names are looked up in that map. Connection and status time come
 * from the server's own status, and synchronization compares its version string with the central
 * one. A row whose status is null stays Unknown, is not connected and counts as synchronized.
 */
using System;
using System.Collections.Generic;
using CentralServer;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Servers
{
    /// <summary>
    /// Monitoring row for one server: its connection as the status reports it, its failover
    /// cluster and partner, and its configuration as seen against the central server's.
    /// </summary>
    public class ServersResourceTableItem : MonitoringResourceTableItem
    {
        public ServersResourceTableItem(Server server, ServerStatus status, ServerStatus centralServerStatus, IDictionary<int, Resource> resources)
            : base(server)
        {
            PerformanceData = new PerformanceData();
            TableItemStatus = TableItemStatus.Unknown;

            Resource resource;
            // A zero id, a null map or a missing key leaves the name null.
            if (server.FailoverClusterId != 0 && resources != null && resources.TryGetValue(server.FailoverClusterId, out resource))
                FailoverCluster = resource.GetDisplayTitle();
            if (server.FailoverServerId != 0 && resources != null && resources.TryGetValue(server.FailoverServerId, out resource))
                FailoverServer = resource.GetDisplayTitle();

            if (status != null)
            {
                IsConnected = status.IsConnected && status.ErrorCode == 0;
                Connection = IsConnected
                    ? Resources.ServersTableItem_Connected
                    : string.Format(Resources.ServersTableItem_Disconnected_Format, CSException.GetErrorMessage(status.ErrorCode), status.ErrorCode.FormatWith(Globals.Formatters.HexFormatter));
                StatusTime = ConversionHelpers.FromServerToUiTime(ConversionHelpers.ConvertToNullIfInvalidOrZero(ConversionHelpers.FromAODate(status.StatusTime)));

                Version version;
                // Example: "4.2.1" parses to Version 4.2.1, while an empty or unparseable string
                // leaves Version null.
                if (!string.IsNullOrEmpty(status.Version) && System.Version.TryParse(status.Version, out version))
                    Version = version;

                // A server is in step with the central one when both report the same version.
                IsSynchronized = centralServerStatus == null || centralServerStatus.ResourceId == status.ResourceId || centralServerStatus.Version == status.Version;
                // IsSynchronized is also true for the central server's own row and whenever the
                // central status is missing. Versions compare as plain strings, so "4.2" and
                // "4.2.0" count as different. The text shown reuses the Connected caption and the
                // Critical status caption.
                Synchronization = IsSynchronized ? Resources.ServersTableItem_Connected : Resources.TableItemStatus_Critical;

                // Success needs both conditions; for example, a connected server on another
                // version is Critical.
                TableItemStatus = IsConnected && IsSynchronized ? TableItemStatus.Success : TableItemStatus.Critical;
            }
            else
            {
                // Without a status the row cannot be compared, so it is not flagged as out of
                // step.
                IsSynchronized = true;
            }
        }

        public bool IsConnected { get; private set; }

        public bool IsSynchronized { get; private set; }

        public string Connection { get; private set; }

        public string Synchronization { get; private set; }

        public int? DatabaseVersion { get; private set; }

        public string Configuration { get; private set; }

        public DateTime? StatusTime { get; private set; }

        public Version Version { get; private set; }

        public string FailoverCluster { get; private set; }

        public FailoverServerStatus FailoverStatus { get; private set; }

        public string FailoverServer { get; private set; }

        public string ActiveConfiguration { get; private set; }

        public PerformanceData PerformanceData { get; private set; }
    }
}
