using DevExpress.XtraGrid.Views.Base;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public partial class GarvanexGridView
    {
        /// <summary>
        /// A focused group row hands the focus on to its first data row, going down through
        /// nested groups; a group without rows keeps the focus.
        /// </summary>
        private void SelectFirstDataRow()
        {
            int rowHandle = FocusedRowHandle;
            while (IsGroupRow(rowHandle) && GetChildRowCount(rowHandle) > 0)
            {
                rowHandle = GetChildRowHandle(rowHandle, 0);
            }

            if (rowHandle != FocusedRowHandle)
                FocusedRowHandle = rowHandle;
        }

        /// <summary>
        /// A hot-tracked group row is drawn in the hot-track colour.
        /// </summary>
        private void CustomGridView_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            if (!IsGroupRowHotTracked(e.RowHandle) || HotTrackBackColor.IsEmpty)
                return;

            e.Appearance.BackColor = HotTrackBackColor;
            e.Appearance.Options.UseBackColor = true;
        }
    }
}
