/*
 * Sets up a read-only grid of CategorizedDeviceModel rows with a narrow untitled column plus
 * vendor, model and category columns, grouped by category. The constructor builds the columns
 * through GridViewBinder and keeps the category column in a field so the event handlers can
 * recognise it. It then hooks two grid events: one replaces each category group row's text with a
 * localized caption, and the other repaints every visible row whenever focus moves.
 */
using System;

using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;

using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids;
using Garvanex.Controls.Grids.Heplers;

namespace Garvanex.Shell.Views.Common
{
    public class CategorizedModelSelectorViewBase : GridSelectorViewBase<CategorizedDeviceModel>
    {
        //Members --------------------------------------------------------------
        GridColumnBinder _categoryColumn;

        //Constructors ---------------------------------------------------------
        public CategorizedModelSelectorViewBase()
        {
            _gridView.DefaultGroupUi();

            // The first column is 16 pixels wide, has an empty caption and is typed as Object with
            // no value getter. Vendor and model sort by display text through the shared string
            // comparer, while the category column sorts with its default order.
            GridViewBinder.AddColumn( c => c.NewColumn( GridColumnType.ReadOnly, Shell.Properties.Resources.GridColumn_Caption_Empty, 16, UnboundColumnType.Object ) )
                .AddColumn( c => c.NewColumn<CategorizedDeviceModel, string>( GridColumnType.ReadOnly, Shell.Properties.Resources.CategorizedModelSelectorViewBase_GridColumn_Vendor, 200, UnboundColumnType.String, e => e.DeviceModel.Vendor, null ).CompareWith( Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText ) )
                .AddColumn( c => c.NewColumn<CategorizedDeviceModel, string>( GridColumnType.ReadOnly, Shell.Properties.Resources.CategorizedModelSelectorViewBase_GridColumn_Model, 200, UnboundColumnType.String, e => e.DeviceModel.Title, null ).CompareWith( Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText ) )
                .AddColumn( c => _categoryColumn = c.NewColumn<CategorizedDeviceModel, CategorizedDeviceModel.Categories>( GridColumnType.ReadOnly, Shell.Properties.Resources.CategorizedModelSelectorViewBase_GridColumn_Category, 200, UnboundColumnType.String, e => e.Category, null ) );

            _gridView.CapitalizeColumnCaptions();

            // GroupIndex 0 makes the category the first and only grouping level, so every model
            // row appears under a category group row.
            _categoryColumn.GridColumn.GroupIndex = 0;

            _gridView.CustomDrawGroupRow += View_CustomDrawGroupRow;
            _gridView.FocusedRowChanged += _gridView_FocusedRowChanged;
        }

        void _gridView_FocusedRowChanged( object sender, FocusedRowChangedEventArgs e )
        {
            // Walks visible indexes 0..RowCount-1, converting each to a row handle, so every
            // visible row is redrawn and not only the previously and newly focused rows.
            var count = _gridView.RowCount;
            for(var i = 0; i < count; ++i)
                _gridView.RefreshRow(_gridView.GetVisibleRowHandle(i));
        }
        
        void View_CustomDrawGroupRow( object sender, RowObjectCustomDrawEventArgs e )
        {
            var view = (GridView)sender;

            var info = (GridGroupRowInfo)e.Info;
            // Only the category grouping gets custom text; group rows for any other column keep
            // their default text.
            if ( info.Column == _categoryColumn.GridColumn )
            {
                // The group value is cast to the Categories enum, which matches the value type the
                // category column's getter returns.
                var category = (CategorizedDeviceModel.Categories)view.GetGroupRowValue( e.RowHandle, info.Column );
                switch ( category )
                {
                case ( CategorizedDeviceModel.Categories.Autodetected ):
                    info.GroupText = Shell.Properties.Resources.CategorizedDeviceModel_Categories_Autodetected;
                    break;
                case ( CategorizedDeviceModel.Categories.Vendors ):
                    info.GroupText = Shell.Properties.Resources.CategorizedDeviceModel_Categories_Vendors;
                    break;
                // Any category other than Autodetected or Vendors gets the generic caption.
                default:
                    info.GroupText = Shell.Properties.Resources.CategorizedDeviceModel_Categories_Default;
                    break;
                }
            }
        }
    }
}
