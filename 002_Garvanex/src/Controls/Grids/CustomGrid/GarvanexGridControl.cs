/*
 * Grid control whose default view is created by the name GarvanexGridView, which its own
 * registrator adds to the available views. When the control loads, it multiplies each such view's
 * MinRowHeight by the height factor it saved in ScaleControl. It also lets callers pass key
 * presses into OnKeyDown and reports which keys it accepts.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid;

namespace Garvanex.Controls.Grids.CustomGrid
{
  [ToolboxItem(true)]
  public class GarvanexGridControl : GridControl
  {
    public GarvanexGridControl()
    {
      this.Load += CustomGridControl_Load;
    }

    protected override DevExpress.XtraGrid.Views.Base.BaseView CreateDefaultView()
    {
      return CreateView("GarvanexGridView");
    }

    private System.Drawing.SizeF _factor = new System.Drawing.SizeF(1.0f, 1.0f);

    private void CustomGridControl_Load(object sender, System.EventArgs e)
    {
      foreach (GarvanexGridView view in this.Views.OfType<GarvanexGridView>())
      {
        // With a factor of 1.5 and a MinRowHeight of 20, the new value is 30. Fractions are
        // truncated, and if ScaleControl never ran the factor stays at 1.
        view.MinRowHeight = (int)(view.MinRowHeight * this._factor.Height);
      }
    }

    protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
    {
      base.ScaleControl(factor, specified);
      this._factor = factor;
    }

    protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
    {
      base.RegisterAvailableViewsCore(collection);
      collection.Add(new CustomGridViewInfoRegistrator());
    }

    public void PerformKeyDown(KeyEventArgs e)
    {
      this.OnKeyDown(e);
    }

    public virtual bool CanPerformKeyDown(KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case Keys.Prior:
        case Keys.Next:
        case Keys.Up:
        case Keys.Down:
          return true;
        case Keys.Space:
          // Space is accepted only when Control is held down.
          return e.Control;
        default:
          return false;
      }
    }
  }
}
