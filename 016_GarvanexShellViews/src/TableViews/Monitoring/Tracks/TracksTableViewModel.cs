/*
 * Builds the tracks monitoring table: one row for each recording stream on each channel that the
 * fetched server statuses report. GetData reads servers, channels, devices and storages, then
 * requests server statuses: for all servers when the session server has the LocalAdmin or Basis
 * role, otherwise only for itself. The constructor and OnData apply the same Critical filter, CSV
 * export and notification badge as MonitoringTableViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;

using CsObjectTypes = CentralServer.CSObjectTypes;
using RecordingStreamType = CentralServer.RecordingStreamTypes;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Tracks
{
    public class TracksTableViewModel : TableViewModel<TracksTableItem>
    {
        public TracksTableViewModel()
            : base()
        {
            Filters.Add(new TableFilter<TracksTableItem>()
            {
                GetIsVisible = x => x.TableItemStatus == TableItemStatus.Critical,
                ComposeText = count => string.Format(Resources.MonitorinTableViewModel_Filters_Critical_Format, count)
            });
            UpdateFilters();
            Actions.Add(CreateExportToCsvAction());
            SupportsNotification = true;
        }

        protected override IList<TracksTableItem> GetData()
        {
            // A null read result makes GetData return null, not an empty list.
            var data = Globals.CurrentSession.DataReader.GetData(new List<CsObjectTypes>() {
                CsObjectTypes.Server, CsObjectTypes.DeviceChannel, CsObjectTypes.Device, CsObjectTypes.ServerStorage
            });
            if (data == null)
                return null;

            var serverById = data.GetEntityMap<CentralServer.Server>();
            var channelbyById = data.GetEntityMap<CentralServer.DeviceChannel>();

            var items = new List<TracksTableItem>();

            var serverFilter = new List<CentralServer.Server>();
            
            // With either role, serverFilter stays empty and is passed to GetServerStatuses as is.
            // Otherwise it holds only the session's own server.
            var hasGlobalRights = Globals.CurrentSession.Server.Roles.HasFlag(CentralServer.ServerRoles.LocalAdmin) || Globals.CurrentSession.Server.Roles.HasFlag(CentralServer.ServerRoles.Basis);
            if (!hasGlobalRights)
            {
                serverFilter.Add(serverById[Globals.CurrentSession.Server.Id]);
            }            

            // A null status result leaves items empty, so the table shows no rows.
            var serverStatuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(serverFilter.Cast<CentralServer.IResource>().ToList()));
            if (serverStatuses != null)
            {
                foreach (var serverStatus in serverStatuses)
                {
                    foreach (var stStatus in serverStatus.ChannelStatuses)
                    {
                        CentralServer.DeviceChannel channel;
                        // A channel id missing from the read data still gets a row, shown under a
                        // placeholder channel titled as unknown.
                        if (!channelbyById.TryGetValue(stStatus.ResourceId, out channel))
                        {
                            channel = new CentralServer.DeviceChannel()
                            {
                                Id = stStatus.ResourceId,
                                Title = Resources.ChannelsTableViewModel_DeviceChannel_Unknown
                            };
                        }

                        // Each recording stream status key becomes its own row. For example, a
                        // channel with two streams yields two rows.
                        foreach (var rsstatus in stStatus.RecordingStreamStatuses)
                        {
                            var item = new TracksTableItem(channel, serverStatus, stStatus, rsstatus.Key);
                            items.Add(item);
                        }
                    }
                }
            }

            // Rows sort by channel display name, then by stream type display name, comparing the
            // formatted text rather than ids.
            return items.OrderBy(x => Conversion.FormatWith(x.ChannelId, Globals.Formatters.ResourceDisplayNameFormatter)).ThenBy(x => Conversion.FormatWith(x.RecordingStreamType, Globals.Formatters.EnumDisplayNameFormatter)).ToList();
        }

        protected override void OnData()
        {
            if (IsError)
            {
                Notification = "!";
            }
            else
            {
                var count = Items.Count(x => x.TableItemStatus == TableItemStatus.Critical);
                // A count of zero clears the badge with null.
                Notification = (count != 0) ? count.ToString() : null;
            }
        }
    }

}
