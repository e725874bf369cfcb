/*
 * A render-time copy of a SelectionScene's rectangle, cell and selection mode that draws only on
 * the Selection layer.
 */
namespace Garvanex.D2D.ExclusionGrid
{
  public class SelectionSceneSceneItem : SelectionScene, ISceneItem
  {
    public SelectionSceneSceneItem(SelectionScene source)
      : base(source)
    {
    }

    public bool IsDrawableOnLayer(ILayer layer)
    {
      return ((ExclusionGridLayer)layer).LayerType == ExclusionGridLayer.ExclusionGridLayerType.Selection;
    }
  }
}
