/*
 * Draws the selection rectangle on the Selection layer only, as a translucent fill under a 2-pixel
 * frame.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D.VideoWall
{
	public class SelectionRectangleRenderer : VideoWallItemRenderer
	{
		public override void Render(RenderTarget renderTarget, VideoWallResources resources, IScene scene, ISceneItem sceneItem,
			VideoWallLayer enumLayer)
		{
			switch (enumLayer.LayerType)
			{
				case VideoWallLayer.VideoWallLayerType.Selection:
					DrawSelection(renderTarget, (SelectionSceneSceneItem) sceneItem, resources);
					break;
			}
		}

		private void DrawSelection(RenderTarget renderTarget, SelectionSceneSceneItem sceneItem, VideoWallResources resources)
		{
			// Aliased mode keeps the frame edges crisp, and it stays set on the target for
			// whatever draws after.
			renderTarget.AntialiasMode = AntialiasMode.Aliased;
			renderTarget.FillRectangle(sceneItem.Rectangle.ToRectangleF(), resources.SelectionFillBrush);
			renderTarget.DrawRectangle(sceneItem.Rectangle.ToRectangleF(), resources.SelectionFrameBrush, 2);
		}
	}
}
