/*
 * A render-time copy of a GridCell's bounds, cell, exclusion and selection state that draws only
 * on the Items layer.
 */
using System.Windows;

namespace Garvanex.D2D.ExclusionGrid
{
  public class GridCellSceneItem : GridCell, ISceneItem
  {
    public GridCellSceneItem(GridCell source)
      : base(source)
    {
    }

    public bool IsDrawableOnLayer(ILayer layer)
    {
      return ((ExclusionGridLayer)layer).LayerType == ExclusionGridLayer.ExclusionGridLayerType.Items;
    }
  }
}
