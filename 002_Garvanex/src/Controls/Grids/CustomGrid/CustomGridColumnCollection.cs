using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace Garvanex.Controls.Grids.CustomGrid
{
  public class CustomGridColumnCollection : GridColumnCollection
  {
    public CustomGridColumnCollection(ColumnView view)
      : base(view)
    {
    }

    /// <summary>
    /// Every column this collection creates is a GarvanexAutoFillGridColumn.
    /// </summary>
    protected override GridColumn CreateColumn()
    {
      return new GarvanexAutoFillGridColumn();
    }
  }
}
