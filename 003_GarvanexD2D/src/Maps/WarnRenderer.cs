/*
 * Fills the scene's client area, inset by 20 pixels on every side, with the color of an
 * ImageMap.Background item when the background layer is rendered.
 */
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.Maps
{
    public class WarnRenderer : MapItemRenderer
    {
        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem,
            MapLayer enumLayer)
        {
            MapLayer.MapLayerType? layerType = enumLayer.LayerType;

            if (!layerType.HasValue) return;

            switch (layerType.Value)
            {
                case MapLayer.MapLayerType.Background:
                    DrawBackground(renderTarget, scene, sceneItem, resources);
                    break;

                default:
                    break;
            }
        }

        private void DrawBackground(RenderTarget renderTarget, IScene scene, ISceneItem itemItem, MapResources resources)
        {
            // The identity transform keeps the inset in screen pixels regardless of zoom.
            renderTarget.Transform = Matrix3x2.Identity;

            var rect = Helpers.ToRectangleF(scene.ClientRect);

            rect.Inflate(-20, -20);

            // The item must be an ImageMap.Background; any other type makes the cast throw.
            var background = (ImageMap.Background)itemItem;

            // The brush is created and disposed on each draw.
            using (var backgroudBrush = new SolidColorBrush(renderTarget, (Color4)background.Color))
            {
                renderTarget.FillRectangle(rect, backgroudBrush);
            }
        }
    }
}
