using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Settings = Garvanex.Shell.Properties.Settings;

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
    public class MailServersTableViewModel : EventsActionsTableViewModel<MailServersTableItem>
    {
        public MailServersTableViewModel()
        {
            // The table follows the mail-server feature, not that of events and actions.
            IsEnabled = Globals.Features.Contains(Feature.MailServers);
            UpdateFilters();
            Actions.Add(new UserAction(ExecuteCreateMailServerCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.MailServer).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.MailServer) }
            });
            AddDefaultEditAction();
            AddDefaultDeleteAction();
        }

        public void ExecuteCreateMailServerCommand()
        {
            var result = Views.Common.Utils.CreateResource<MailServer>(new ResourceContext { ParentGroup = Context.ParentGroup });
            ProcessResult(result);
        }

        public override IList<MailServersTableItem> GetResourceData()
        {
            var dataSet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.MailServer });
            if (dataSet == null)
                return null;
            return dataSet.GetEntityMap<MailServer>().Values
                .Select(x => new MailServersTableItem(x))
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }
    }

    public class MailServersTableView : TableView<MailServersTableItem, MailServersTableViewModel>
    {
        public MailServersTableView()
        {
            GridViewBinder
                .AddColumn(c => c.NewColumn<MailServersTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<MailServersTableItem, string>(Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<MailServersTableItem, int>(Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn<MailServersTableItem, string>(Resources.MailServersTableView_HostColumn_Caption, 200, x => x.Host)
                    .CompareWith(UiGlobals.Comparers.NaturalStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<MailServersTableItem, int>(Resources.MailServersTableView_PortColumn_Caption, 75, x => x.Port))
                .AddColumn(c => c.NewColumn<MailServersTableItem, string>(Resources.MailServersTableView_SenderColumn_Caption, 200, x => x.Sender)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText));
        }
    }
}
