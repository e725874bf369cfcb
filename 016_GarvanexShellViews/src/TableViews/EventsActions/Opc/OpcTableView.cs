/*
 * Lays out the OPC grid with an ID column, a title column and an icon column. Rows whose config is
 * disabled are greyed out. An information and limitation banner is supplied through a delegate.
 */
using CentralServer;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Resources = Garvanex.Shell.Properties.Resources;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Opc
{
    public class OpcTableView : TableView<OpcTableItem, OpcTableViewModel>
    {
        public OpcTableView()
        {
            // The ID column is shown only when Settings.Default.ShowIds is on. Titles sort by
            // their displayed text using the shared string comparer.
            GridViewBinder
                .AddColumn(c => c.NewColumn<OpcTableItem, int>(Resources.ReportsTableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter).Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn<OpcTableItem, string>(Resources.ReportsTableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<OpcTableItem, ImageType>(GridColumnType.SimpleHtmlText, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter).AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection).SetFixedWidth().Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)));

            _gridView.RowStyle += _gridView_RowStyle;

            // This is a factory rather than an instance, so a fresh banner view and view model are
            // built each time the delegate is invoked.
            BannerDelegate = () => new TableViewBannerView
            {
                ViewModel = new TableViewBannerViewModel(
                    new InformationViewModel(ViewType.Opc.GetEnumDisplayName(), Resources.OpcTableView_TableViewBanner_Infomration_Content.ToUi()),
                    new LimitiationViewModel(ViewType.Opc.GetEnumDisplayName(), Resources.OpcTableView_TableViewBanner_Limitiation_Content.ToUi()))
            };
        }

        private void _gridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            var opcServerTableItem = _gridView.GetRow(e.RowHandle) as OpcTableItem;
            // The null checks skip rows that are not OpcTableItem. Only rows reporting Enabled
            // false are greyed.
            if (opcServerTableItem != null && opcServerTableItem.Enableable != null && !opcServerTableItem.Enableable.Enabled)
            {
                e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                // HighPriority makes this row colour win over column-level appearance settings, so
                // the whole disabled row reads as grey.
                e.HighPriority = true;
            }
        }
    }
}
