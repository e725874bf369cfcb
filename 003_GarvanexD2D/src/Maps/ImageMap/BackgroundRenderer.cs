/*
 * Draws a Background item's bitmap into its rectangle, but only when the layer being rendered is
 * the Background layer. The bitmap is looked up by the "BackgroundImage" key that
 * Background.EnumerateBitmaps declares.
 */
using Garvanex.Infrastructure.Utililities;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class BackgroundRenderer : MapItemRenderer
    {
        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
        {
            switch (enumLayer.LayerType)
            {
                case MapLayer.MapLayerType.Background:
                    // The cast assumes that items rendered on this layer are Background instances;
                    // any other type throws.
                    DrawBackground(renderTarget, (Background) sceneItem, resources);
                    break;
                default:
                    return;
            }         
        }


        void DrawBackground(RenderTarget renderTarget, Background itemItem, MapResources resources)
        {
            var bitmap = resources.Bitmaps.GetValueOrDefault("BackgroundImage");
            // When no bitmap is loaded under the key, nothing is drawn. Otherwise the bitmap is
            // stretched to the item's rectangle at full opacity with linear interpolation.
            if (bitmap != null)
                 renderTarget.DrawBitmap(bitmap, itemItem.Rectangle.ToRectangleF(), 1, BitmapInterpolationMode.Linear);
        }
    }
}
