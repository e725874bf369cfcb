/*
 * Yields, lazily, the handles of the direct children of a group row that are data rows; nested
 * group rows are skipped, not entered.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Grids.Heplers
{
	public static class GridViewHelpers
	{
		public static IEnumerable<int> GetGroupRows(this GridView gridView, int groupRowHandle)
		{
			int count = gridView.GetChildRowCount(groupRowHandle);

			for (int i = 0; i < count; i++)
			{
				int rowHandle = gridView.GetChildRowHandle(groupRowHandle, i);
				if (!gridView.IsDataRow(rowHandle))
					continue;

				yield return rowHandle;
			}
		}
	}
}
