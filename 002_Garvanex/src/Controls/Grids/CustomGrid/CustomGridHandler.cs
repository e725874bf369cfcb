/*
 * Grid handler for GarvanexGridView that creates CustomGridGroupRowNavigator, so mouse handling on
 * group rows goes through its selection logic.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;

namespace Garvanex.Controls.Grids.CustomGrid
{
  public class CustomGridHandler : GridHandler
  {
    public CustomGridHandler(GarvanexGridView gridView)
      : base(gridView)
    {
    }

    protected override GridRowNavigator CreateGroupRowNavigator()
    {
      return new CustomGridGroupRowNavigator(this);
    }
  }
}
