/*
 * Sets up the grid and banner for the event conditions table. The constructor declares five
 * columns: the condition's type icon, title, id, server icon and server title. Each text column
 * compares with the shared default string comparer. It also assigns a factory for the information
 * and limitation banner.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;
using static Garvanex.Shell.Events;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Controls.Grids.Heplers;
using Settings = Garvanex.Shell.Properties.Settings;
using Garvanex.Shell.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventConditions
{
    public class EventConditionsTableView : TableView<EventConditionsTableItem, EventConditionsTableViewModel>
    {
        public EventConditionsTableView()
        {
            // Columns appear in the order they are added. The first icon column groups and sorts
            // by ItemType rather than by the image, and it is left out of search.
            GridViewBinder
                .AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, (EventConditionsTableItem x) => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<EventConditionsTableItem, string>(Resources.EventConditionsTableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn<EventConditionsTableItem, int>(Resources.EventConditionsTableView_IdColumn_Caption, 75, x => x.Id)
                                 .FormatWith(Globals.Formatters.IdFormatter)
                                 .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, (EventConditionsTableItem x) => x.ServerImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Sort(false))
                .AddColumn(c => c.NewColumn<EventConditionsTableItem, string>(Resources.EventConditionsTableView_ServerTitleColumn_Caption, 200, x => x.ServerTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer));


            // Every call to the delegate creates a new banner view, using the EventConditions
            // display name and its resource texts.
            BannerDelegate = () =>
                new TableViewBannerView
                {
                    ViewModel = new TableViewBannerViewModel(
                        new InformationViewModel(ViewType.EventConditions.GetEnumDisplayName(),
                        Resources.EventConditionsTableView_TableViewBanner_Infomration_Content.ToUi()),
                    new LimitiationViewModel(ViewType.EventConditions.GetEnumDisplayName(),
                        Resources.EventConditionsTableView_TableViewBanner_Limitiation_Content.ToUi()))
                };
        }

        #region Members: ToolBox section

        #endregion
    }
}
