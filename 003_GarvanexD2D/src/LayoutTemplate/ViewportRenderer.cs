/*
 * Draws viewport scene items on the Items layer as an aliased frame two units wide, with the title
 * laid out in the same rectangle; all other layers are skipped.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D.LayoutTemplate
{
	public class ViewportRenderer : LayoutTemplateItemRenderer
	{
		public override void Render(RenderTarget renderTarget, LayoutTemplateResources resources, IScene scene, ISceneItem sceneItem, LayoutTemplateLayer enumLayer)
		{
			var layer = enumLayer.LayerType;
			switch (layer)
			{
				case LayoutTemplateLayer.LayoutTemplateLayerType.Items:
					{
						DrawItem(renderTarget, (ViewportSceneItem)sceneItem, resources);
						break;
					}
				default:
					return;
			}
		}

		private void DrawItem
			(RenderTarget renderTarget, ViewportSceneItem item, LayoutTemplateResources resources)
		{
			renderTarget.AntialiasMode = AntialiasMode.Aliased;

			renderTarget.DrawRectangle(item.Rectangle.ToRectangleF(), resources.CellFrameBrush, 2);

			// Viewports without a title get only the frame.
			if (item.Title != null)
				renderTarget.DrawText(
					item.Title,
					resources.PlaceholderTitleTextFormat,
					item.Rectangle.ToRectangleF(),
					resources.ItemTitleBrush);
		}
	}
}
