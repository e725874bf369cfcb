/*
 * Renderable copy of a SelectionScene that accepts only the Selection layer.
 */
namespace Garvanex.D2D.VideoWall
{
	public class SelectionSceneSceneItem : SelectionScene, ISceneItem
	{
		public SelectionSceneSceneItem(SelectionScene source)
			: base(source)
		{
		}

		public bool IsDrawableOnLayer(ILayer layer)
		{
			return ((VideoWallLayer) layer).LayerType == VideoWallLayer.VideoWallLayerType.Selection;
		}
	}
}
