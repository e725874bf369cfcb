/*
 * A grid column that can be marked as its view's auto-fill column and that accepts minimum widths
 * of 10 or less by writing GridColumn's non-public minWidth field through reflection. Setting
 * IsAutoFill on one column clears the flag on any other marked column of the same view.
 */
namespace Garvanex.Controls.Grids.CustomGrid
{
  using System;
  using System.Linq;
  using System.Reflection;

  using DevExpress.XtraGrid.Columns;
  public class GarvanexAutoFillGridColumn : GarvanexGridColumn
  {
    private bool _isAutoFill;

    public bool IsAutoFill
    {
      get { return _isAutoFill; }
      set { SetIsAutoFill(value); }
    }

    public override int MinWidth
    {
      get { return base.MinWidth; }
      set
      {
        // Values above 10 use the normal setter. Values of 10 or less skip it, and negatives are
        // first clamped to 0: for example, 5 goes straight into the field and -3 is stored as 0.
        if (value > 10)
        {
          base.MinWidth = value;
          return;
        }

        if (value < 0)
        {
          value = 0;
        }

        FieldInfo minWidthField = typeof(GridColumn).GetField("minWidth", BindingFlags.Instance | BindingFlags.NonPublic);
        if (minWidthField != null)
        {
          minWidthField.SetValue(this, value);
          // Writing the field directly raises no change notification, so the appearance change is
          // raised by hand.
          OnAppearanceChanged(this, EventArgs.Empty);
          return;
        }

        base.MinWidth = value;
      }
    }

    protected virtual void SetIsAutoFill(bool isAutoFill)
    {
      _isAutoFill = isAutoFill;
      // While loading, or with no view, only the flag is stored. Other columns and the width are
      // left untouched.
      if (IsLoading || View == null)
      {
        return;
      }

      if (_isAutoFill)
      {
        GarvanexAutoFillGridColumn oldAutoFillColumn = View.Columns.OfType<GarvanexAutoFillGridColumn>().SingleOrDefault(x => !ReferenceEquals(x, this) && x.IsAutoFill);
        if (oldAutoFillColumn != null)
        {
          oldAutoFillColumn.IsAutoFill = false;
        }

        Width += 1;
      }
      else
      {
        // BestFit resizes the column to its content once it stops auto-filling.
        BestFit();
      }
    }
  }
}
