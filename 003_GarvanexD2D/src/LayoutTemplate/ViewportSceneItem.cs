/*
 * A frozen copy of a Viewport for the renderer, drawable only on the Items layer.
 */
namespace Garvanex.D2D.LayoutTemplate
{
	public class ViewportSceneItem : Viewport, ISceneItem
	{
		public ViewportSceneItem(Viewport source) : base(source)
		{
		}

		public bool IsDrawableOnLayer(ILayer layer)
		{
			return ((LayoutTemplateLayer)layer).LayerType == LayoutTemplateLayer.LayoutTemplateLayerType.Items;
		}
	}
}
