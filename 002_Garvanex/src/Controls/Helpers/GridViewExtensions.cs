/*
 * Extends GridView with a lookup that turns a data-source item into a row handle, using the item's
 * index in the bound IList.
 */
using System.Collections;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Helpers
{
    public static class GridViewExtensions
    {
        public static int FindRowHandle(this GridView view, object item)
        {
            var ds = view.GridControl.DataSource as IList;
            if (ds != null)
            {
                int index = ds.IndexOf(item);
                int handle = view.GetRowHandle(index);
                return handle;
            }

            // Also returned when the grid's data source is not an IList.
            return GridControl.InvalidRowHandle;
        }
    }
}
