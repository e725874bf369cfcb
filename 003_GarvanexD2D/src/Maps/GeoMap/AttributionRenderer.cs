/*
 * Draws the attribution text over a filled background in the bottom-right corner of the client
 * area, on the Attribution layer only; other layers draw nothing. Position and size come from the
 * metrics of the text layout prepared in resources.
 */
namespace Garvanex.D2D.Maps.GeoMap
{
    using SharpDX;
    using SharpDX.Direct2D1;

    /// <summary>The attribution renderer.</summary>
    public class AttributionRenderer : MapItemRenderer
    {
        /// <summary>The render.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="sceneItem">The scene item.</param>
        /// <param name="enumLayer">The enum layer.</param>
        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
        {
            switch (enumLayer.LayerType)
            {
                case MapLayer.MapLayerType.Attribution:
                    this.DrawAttribution(renderTarget, scene, (Attribution)sceneItem, resources);
                    break;
            }
        }

        /// <summary>The draw attribution.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="scene">The scene data.</param>
        /// <param name="attribution">The attribution.</param>
        /// <param name="resources">The resources.</param>
        private void DrawAttribution(RenderTarget renderTarget, IScene scene, Attribution attribution, MapResources resources)
        {
            // The identity transform means drawing happens in client pixels, so the label stays
            // fixed while the map pans or zooms.
            renderTarget.Transform = Matrix3x2.Identity;

            var textLayoutHeight = resources.AttributionTextLayout.Metrics.Height;
            // The width includes trailing whitespace, so the background covers the whole laid-out
            // line.
            var textLayoutWidth = resources.AttributionTextLayout.Metrics.WidthIncludingTrailingWhitespace;

            // The box's right and bottom edges line up with the client rect. A 1000 by 600 client
            // with a 180 by 16 layout gives a box starting at (820, 584).
            var backgroundRect = new RectangleF(
                (float)(scene.ClientRect.Right - textLayoutWidth),
                (float)(scene.ClientRect.Bottom - textLayoutHeight),
                textLayoutWidth,
                textLayoutHeight);

            // background
            renderTarget.FillRectangle(backgroundRect, resources.AttributionBackgroundBrush);
            
            // text
            var offset = new Vector2(resources.AttributionTextLayout.Metrics.Left, resources.AttributionTextLayout.Metrics.Top);
            // Subtracting the layout's Left and Top metrics shifts the text so its layout box
            // starts exactly at the background's corner.
            var point = backgroundRect.Location - offset;
            renderTarget.DrawTextLayout(point, resources.AttributionTextLayout, resources.AttributionTextBrush);
        }
    }
}
