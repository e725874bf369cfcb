/*
 * Finds the rectangle a grid selection covers: the lowest and highest selected row handle and the
 * lowest and highest visible column index. In cell-select mode only each row's selected cells
 * count; in any other mode each selected row spans all visible columns. With nothing selected, the
 * seed values remain, so each Min is int.MaxValue and each Max is int.MinValue, which lets a
 * caller spot the empty case by Min > Max.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Grids.Heplers {
    public class CellSelectionBoundaries {
        public int MinRowIndex { get; set; }
        public int MaxRowIndex { get; set; }
        public int MinColumnDisplayIndex { get; set; }
        public int MaxColumnDisplayIndex { get; set; }

        public static CellSelectionBoundaries GetSelectionBoundariesFrom(GridView gridView) {
            var calculatedMinRow = int.MaxValue;
            var calculatedMaxRow = int.MinValue;
            var calculatedMinCol = int.MaxValue;
            var calculatedMaxCol = int.MinValue;

            // The values are row handles, and the minimum and maximum are taken over them as
            // returned. For example, handles 3, 7 and 5 with selected cells at visible indices 1
            // and 4 give rows 3 to 7 and columns 1 to 4.
            foreach (var rowIndex in gridView.GetSelectedRows()) {
                MinInt(ref calculatedMinRow, rowIndex);
                MaxInt(ref calculatedMaxRow, rowIndex);

                GridColumn[] columns;

                if (gridView.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect) {
                    columns = gridView.GetSelectedCells(rowIndex);
                }
                else {
                    // In row selection every visible column counts; hidden ones are left out.
                    columns = new GridColumn[gridView.VisibleColumns.Count];
                    for (int i = 0; i < gridView.VisibleColumns.Count; i++) {
                        columns[i] = gridView.VisibleColumns[i];
                    }
                }

                foreach (var column in columns) {
                    // VisibleIndex is the on-screen position, so the bounds follow columns the
                    // user has reordered.
                    var columnDisplayIndex = column.VisibleIndex;
                    MinInt(ref calculatedMinCol, columnDisplayIndex);
                    MaxInt(ref calculatedMaxCol, columnDisplayIndex);
                }
            }
            return new CellSelectionBoundaries {
                MinRowIndex = calculatedMinRow,
                MaxRowIndex = calculatedMaxRow,
                MinColumnDisplayIndex = calculatedMinCol,
                MaxColumnDisplayIndex = calculatedMaxCol
            };
        }

        /// <summary>
        /// Lowers the running minimum in place when the candidate is smaller; MaxInt mirrors this
        /// for the maximum.
        /// </summary>
        private static void MinInt(ref int calculatedMin, int candidate) {
            if (calculatedMin > candidate) {
                calculatedMin = candidate;
            }
        }
        private static void MaxInt(ref int calculatedMax, int candidate) {
            if (calculatedMax < candidate) {
                calculatedMax = candidate;
            }
        }
    }
}
