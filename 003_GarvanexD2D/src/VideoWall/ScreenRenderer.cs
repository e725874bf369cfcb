/*
 * Draws a video wall screen, but only on the Items layer. The two-pixel frame is drawn only for
 * screens marked as used. The title is drawn whenever it is non-null, centered in the screen
 * rectangle through the shared text format.
 */
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.VideoWall
{
    public class ScreenRenderer : VideoWallItemRenderer
    {
        public override void Render(RenderTarget renderTarget, VideoWallResources resources, IScene scene, ISceneItem sceneItem, VideoWallLayer enumLayer)
        {
            switch (enumLayer.LayerType)
            {
                case VideoWallLayer.VideoWallLayerType.Items:
                    DrawItem(renderTarget, (ScreenSceneItem)sceneItem, resources);
                    break;
            }
        }

        private void DrawItem(RenderTarget renderTarget, ScreenSceneItem item, VideoWallResources resources)
        {
            renderTarget.AntialiasMode = AntialiasMode.Aliased;
            if (item.IsUsed)
            {
                renderTarget.DrawRectangle(item.Rectangle.ToRectangleF(), resources.CellFrameBrush, 2f);
            }
            // A null title skips the text and leaves just the frame, or nothing at all if the
            // screen is not used.
            if (item.Title != null)
            {
                renderTarget.DrawText(item.Title, resources.PlaceholderTitleTextFormat, item.Rectangle.ToRectangleF(), resources.ItemTitleBrush);
            }
        }
    }
}
