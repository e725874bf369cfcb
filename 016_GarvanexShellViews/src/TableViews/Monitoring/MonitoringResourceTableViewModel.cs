/*
 * Base for monitoring tables whose rows carry a status. It adds a filter for Critical rows and a
 * CSV export action, and it disables editing for every item. It maps servers, devices and channels
 * to their monitoring views. After each data load it sets the notification badge from the number
 * of critical rows.
 */
using System.Linq;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring
{
    /// <summary>
    /// Presents items that carry runtime status information.
    /// </summary>
    public abstract class MonitoringResourceTableViewModel<T> : ResourceTableViewModel<T>
        where T : MonitoringResourceTableItem
    {
        #region Constructors (1)

        protected MonitoringResourceTableViewModel()
        {
            // The filter shows only Critical rows, and its label is built by putting the row count
            // it receives into the Critical format resource.
            Filters
                .Add(
                    new TableFilter<T>
                    {
                        GetIsVisible = x => x.TableItemStatus == TableItemStatus.Critical,
                        ComposeText = count => string.Format(Resources.MonitorinTableViewModel_Filters_Critical_Format, count)
                    });

            SupportsNotification = true;

            Actions
                .Add(CreateExportToCsvAction());
        }

        #endregion Constructors

        protected override ICommand GetEditCommandForItem(T item)
        {
            // Every item gets the same disabled command, so no monitoring row can be edited from
            // here.
            return HardCommand.Disabled;
        }

        protected override ViewType GetViewTypeForItem(T item)
        {
            switch (item.ItemType)
            {
                case CentralServer.ResourceType.Server:
                    return ViewType.MonitorServers;
                case CentralServer.ResourceType.Device:
                    return ViewType.MonitorDevices;
                case CentralServer.ResourceType.DeviceChannel:
                    return ViewType.MonitorChannels;
                default:
                    // Any other resource type maps to ViewType.None.
                    return ViewType.None;
            }
        }

        protected override void OnData()
        {
            // On error the badge shows "!" whatever the items are, and the count is skipped.
            if (IsError)
            {
                Notification = "!";
                return;
            }
            var count = Items.Count(x => x.TableItemStatus == TableItemStatus.Critical);
            // Zero critical rows clears the badge with null instead of showing 0; three critical
            // rows show "3".
            Notification = count == 0 ? null : count.ToString();
        }
    }
}
