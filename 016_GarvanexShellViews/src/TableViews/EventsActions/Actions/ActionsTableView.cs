/*
 * Sets up the grid and banner for the actions table. The constructor declares six columns through
 * the fluent GridViewBinder: the action's type icon, title, id, action type name, target icon and
 * target title. Each text column sorts with the shared default string comparer. It also assigns a
 * factory that builds the information and limitation banner.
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

namespace Garvanex.Shell.Views.TableViews.EventsActions.Actions
{
    public class ActionsTableView : TableView<ActionsTableItem, ActionsTableViewModel>
    {
        public ActionsTableView()
        {
            // Column order here is the on-screen order. The first icon column sorts and groups by
            // the item's ItemType property instead of the image value. It is excluded from search
            // because it holds icon markup rather than text.
            GridViewBinder
                .AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, (ActionsTableItem x) => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<ActionsTableItem, string>(Resources.ActionsTableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn<ActionsTableItem, int>(Resources.ActionsTableView_IdColumn_Caption, 75, x => x.Id)
                                 .FormatWith(Globals.Formatters.IdFormatter)
                                 .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn<ActionsTableItem, string>(Resources.ActionsTableView_ActionTypeDisplayNameColumn_Caption, 200, x => x.ActionTypeDisplayName)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, (ActionsTableItem x) => x.TargetImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Sort(false))
                .AddColumn(c => c.NewColumn<ActionsTableItem, string>(Resources.ActionsTableView_TargetTitleColumn_Caption, 200, x => x.TargetTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer));


            // The banner is built lazily. Every call to the delegate creates a new banner view,
            // using the Actions display name with its information text and limitation text.
            BannerDelegate = () =>
                new TableViewBannerView
                {
                    ViewModel = new TableViewBannerViewModel(
                        new InformationViewModel(ViewType.Actions.GetEnumDisplayName(),
                        Resources.ActionsTableView_TableViewBanner_Infomration_Content.ToUi()),
                    new LimitiationViewModel(ViewType.Actions.GetEnumDisplayName(),
                        Resources.ActionsTableView_TableViewBanner_Limitiation_Content.ToUi()))
                };
        }

        #region Members: ToolBox section

        #endregion
    }
}
