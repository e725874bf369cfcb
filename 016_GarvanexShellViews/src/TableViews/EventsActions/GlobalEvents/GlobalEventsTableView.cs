using System.Collections.Generic;
using System.Linq;
using CentralServer;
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

namespace Garvanex.Shell.Views.TableViews.EventsActions.GlobalEvents
{
    public class GlobalEventsTableItem : ResourceTableItem
    {
        public GlobalEventsTableItem(GlobalEvent globalEvent) : base(globalEvent)
        {
        }
    }

    [Id("{3E7A9C52-0B64-4F1D-8E25-9D6C1B4A7F03}")]
    public class GlobalEventsTableViewModel : EventsActionsTableViewModel<GlobalEventsTableItem>
    {
        public GlobalEventsTableViewModel()
        {
            UpdateFilters();
            Actions.Add(new UserAction(ExecuteCreateGlobalEventCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.GlobalEvent).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.GlobalEvent) }
            });
            AddDefaultEditAction();
            AddDefaultDeleteAction();
        }

        public void ExecuteCreateGlobalEventCommand()
        {
            var result = Views.Common.Utils.CreateResource<GlobalEvent>(new ResourceContext { ParentGroup = Context.ParentGroup });
            ProcessResult(result);
        }

        public override IList<GlobalEventsTableItem> GetResourceData()
        {
            var dataSet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.GlobalEvent });
            if (dataSet == null)
                return null;
            return dataSet.GetEntityMap<GlobalEvent>().Values
                .Select(x => new GlobalEventsTableItem(x))
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }
    }

    public class GlobalEventsTableView : TableView<GlobalEventsTableItem, GlobalEventsTableViewModel>
    {
        public GlobalEventsTableView()
        {
            GridViewBinder
                .AddColumn(c => c.NewColumn<GlobalEventsTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<GlobalEventsTableItem, string>(Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<GlobalEventsTableItem, int>(Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds));
        }
    }
}
