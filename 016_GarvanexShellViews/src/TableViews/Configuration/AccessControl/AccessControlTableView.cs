/*
 * Builds the grid columns and row styling for a table of access-control items. The constructor
 * adds four columns to the grid binder: a type shown by its enum display name, an Id, a title and
 * a fixed-width icon drawn as HTML. It then hooks the grid's row-style event, which greys out
 * disabled rows, and sets a delegate that builds the information and limitation banner.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls;
using Garvanex.Maps;
using DevExpress.XtraEditors.Repository;
using System.Drawing.Design;
using CentralServer;
using System.Linq.Expressions;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.Common;
using Garvanex.Infrastructure.Utililities.Controls;
using static Garvanex.Infrastructure.Bindings.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.TableViews.Configuration.AccessControl
{
    public class AccessControlTableView : TableView<AccessControlTableItem, AccessControlTableViewModel>
    {
        #region Ctor
        public AccessControlTableView()
            :base()
        {
            GridViewBinder
                .AddColumn(c => c.NewTextColumn<AccessControlTableItem, AccessControlTypes?>(Resources.TableView_ItemTypeColumn_Caption, 100, x => x.AccessControlType)
                    .FormatWith(Globals.Formatters.EnumDisplayNameFormatter))
                .AddColumn(c => c.NewColumn<AccessControlTableItem, int>(Resources.ReportsTableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x =>
                    {
                        // The ShowIds setting is read once, when the view is constructed, so
                        // changing it later only affects views built after that.
                        x.GridColumn.Visible = Properties.Settings.Default.ShowIds;
                    }))
                .AddColumn(c => c.NewColumn<AccessControlTableItem, string>(Resources.ReportsTableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, (AccessControlTableItem x) => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x =>
                    {
                        // The icon column sorts and groups by the field named in this expression,
                        // not by the HTML string it displays.
                        x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName((ResourceTableItem i) => i.ItemType);
                    }))
                ;

            ((GridView)_gridView).RowStyle += _gridView_RowStyle;

            // Because this is a delegate, each call creates a new banner view and new view models.
            this.BannerDelegate = () => new TableViewBannerView
            {
                ViewModel = new TableViewBannerViewModel(new InformationViewModel(ViewType.AccessControl.GetEnumDisplayName(), Resources.AccessControlTableView_TableViewBanner_Infomration_Content.ToUi()),
                    new LimitiationViewModel(ViewType.AccessControl.GetEnumDisplayName(), Resources.AccessControlTableView_TableViewBanner_Limitiation_Content.ToUi()))
            };
            
        }

        #endregion
        
        #region Event Handlers
        void _gridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // The as cast returns null for any row handle that has no AccessControlTableItem
            // behind it, such as a group row, so those rows keep their default style.
            var permissionData = _gridView.GetRow(e.RowHandle) as AccessControlTableItem;
            if (permissionData == null)
            {
                return;
            }

            // A null Enableable is treated as enabled, so the row keeps its normal colour.
            if (permissionData.Enableable != null && !permissionData.Enableable.Enabled)
            {
                e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                // This makes the disabled colour take precedence over the selected or focused row
                // appearance.
                e.HighPriority = true;
            }
        }
        #endregion

    }
}
