/*
 * Shows mail servers in a table with host, port and sender columns. The view model builds one row
 * per mail server in the read set, and each row copies those three values when it is made. A row
 * therefore shows the values from the read that created it. The view adds the three columns
 * through the grid binder.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.EventsActions.MailServers
{
    public class MailServersTableItem : ResourceTableItem
    {
        public MailServersTableItem(MailServer mailServer) : base(mailServer)
        {
            Host = mailServer.Host;
            Port = mailServer.Port;
            Sender = mailServer.Sender;
        }

        public string Host { get; private set; }

        public int Port { get; private set; }

        public string Sender { get; private set; }
    }

    [Id("{A1D6F3B8-2C47-4E90-8B5D-6F0E3C9A2B71}")]
    public class MailServersTableViewModel : EventsActionsObjectsTableViewModel<MailServersTableItem, MailServer>
    {
        /// <summary>
        /// This runs after the base constructor, so it replaces any enablement the base gave the
        /// table.
        /// </summary>
        public MailServersTableViewModel()
        {
            // The table follows the mail-server feature, not that of events and actions.
            IsEnabled = Globals.Features.Contains(Feature.MailServers);
        }

        protected override IEnumerable<MailServersTableItem> CreateItems(EntitySet dataSet)
        {
            return dataSet.GetEntityMap<MailServer>().Values.Select(x => new MailServersTableItem(x));
        }
    }

    public class MailServersTableView : EventsActionsObjectsTableView<MailServersTableItem, MailServersTableViewModel>
    {
        public MailServersTableView()
        {
            // Host and sender sort on their display text, host through the natural string comparer
            // and sender through the default one; port sorts as an int.
            GridViewBinder
                .AddColumn(c => c.NewColumn<MailServersTableItem, string>(Resources.MailServersTableView_HostColumn_Caption, 200, x => x.Host)
                    .CompareWith(UiGlobals.Comparers.NaturalStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<MailServersTableItem, int>(Resources.MailServersTableView_PortColumn_Caption, 75, x => x.Port))
                .AddColumn(c => c.NewColumn<MailServersTableItem, string>(Resources.MailServersTableView_SenderColumn_Caption, 200, x => x.Sender)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText));
        }
    }
}
