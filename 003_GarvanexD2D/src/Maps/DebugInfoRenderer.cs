/*
 * Draws a DebugInfo item's text across the whole client area when the debug-info layer is
 * rendered; other layers are ignored.
 */
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.Maps
{
    public class DebugInfoRenderer : MapItemRenderer
    {
        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem,
            MapLayer enumLayer)
        {
            MapLayer.MapLayerType? layerType = enumLayer.LayerType;

            if (!layerType.HasValue) return;

            switch (layerType.Value)
            {
                case MapLayer.MapLayerType.DebugInfo:
                    DrawBackground(renderTarget, scene, (DebugInfo)sceneItem, resources);
                    break;

                default:
                    break;
            }
        }

        private void DrawBackground(RenderTarget renderTarget, IScene scene, DebugInfo itemItem, MapResources resources)
        {
            // Resetting the transform draws the text in screen pixels, unaffected by any pan or
            // zoom left by earlier drawing.
            renderTarget.Transform = Matrix3x2.Identity;
            renderTarget.DrawText(itemItem.Text, resources.DebugInfoTextFormat, Helpers.ToRectangleF(scene.ClientRect),
                resources.DebugInfoTextBrush);
        }
    }
}
