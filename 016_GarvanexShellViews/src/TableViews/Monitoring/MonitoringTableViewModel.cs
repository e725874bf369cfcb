/*
 * Abstract base view model for monitoring tables whose rows derive from MonitoringTableItem. The
 * constructor registers a filter for Critical rows and a CSV export action, and turns on
 * notifications. OnData then sets the notification to "!" on error, or else to the number of
 * Critical rows. Every row gets a disabled edit command.
 */
using System;
using System.Linq;

using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;

 
namespace Garvanex.Shell.Views.TableViews.Monitoring
{
    public abstract class MonitoringTableViewModel<T> : VersionableCsObjectTableViewModel<T>
        where T : MonitoringTableItem
    {
        protected MonitoringTableViewModel()
            : base()
        {
            Filters.Add(new TableFilter<T>()
            {
                GetIsVisible = x => x.TableItemStatus == TableItemStatus.Critical,
                ComposeText = count => string.Format(Resources.MonitorinTableViewModel_Filters_Critical_Format, count)
            });
            Actions.Add(CreateExportToCsvAction());
            SupportsNotification = true;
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
                // Zero Critical rows clears the badge with null instead of showing "0"; for
                // example, 3 Critical rows give "3".
                Notification = (count != 0) ? count.ToString() : null;
            }
        }

        protected override ICommand GetEditCommandForItem(T item)
        {
            return HardCommand.Disabled;
        }
    }
}
