using System;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Garvanex.Controls.Grids.CustomGrid
{
  public class CustomGridGroupRowNavigator : GridGroupRowNavigator
  {
    private readonly GarvanexGridView _view;
    public CustomGridGroupRowNavigator(GridHandler handler)
      : base(handler)
    {
      _view = handler.View as GarvanexGridView;
    }

    public override bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
    {
      if (_view != null)
      {
        // Applies only in the default state, with multi-select, no modifier keys, and the click
        // off the row indicator; otherwise the base behavior runs.
        if (_view.IsAllGroupSelectedOnGroupClick && View.IsDefaultState && Control.ModifierKeys == Keys.None && View.IsMultiSelect && hitInfo.HitTest != GridHitTest.RowIndicator)
        {
          var selected = View.GetSelectedRows();
          // Range takes a start and a count, so the count spans from the lower to the higher of the
          // row handle and the max selected row. selected.Max() throws when nothing is selected.
          var rows = Enumerable.Range(Math.Min(hitInfo.RowHandle, selected.Max()), Math.Abs(hitInfo.RowHandle - selected.Max()) + 1)
                               .Where(x => !selected.Contains(x));

          foreach (var row in rows)
          {
            // Skips the focused row, invalid handles and master rows.
            if (row != View.FocusedRowHandle && IsValidRowIndex(row) && !View.IsMasterRow(row))
            {
              View.SelectRow(row);
            }
          }
          // Returning false after selecting stops the base group-row click handling.
          return false;
        }
      }
      return base.OnMouseUp(hitInfo, e);
    }
  }
}
