/*
 * Draws a MapLink in two layer passes. The Items pass draws the icon bitmap centred on the item's
 * scene-transformed position, then the optional title text below it. The Handles pass draws a ring
 * around an item that is selected or under the mouse. Each step replaces renderTarget.Transform
 * with a pure translation, so the scene matrix only moves the item and does not scale its icon,
 * text or ring. Layer types other than Items and Handles draw nothing.
 */
using System.Windows;
using System.Windows.Media;
using Garvanex.Infrastructure.Utililities;
using SharpDX;
using SharpDX.Direct2D1;
using Ellipse = SharpDX.Direct2D1.Ellipse;
using Matrix3x2 = SharpDX.Matrix3x2;
using Point = System.Windows.Point;

namespace Garvanex.D2D.Maps
{
    using Ellipse = SharpDX.Direct2D1.Ellipse;
    public class MapLinkRenderer : MapItemRenderer
    {
        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
        {
            switch (enumLayer.LayerType)
            {
                case MapLayer.MapLayerType.Items:
                    // The casts throw InvalidCastException if this renderer is given a scene item
                    // that is not a MapLink.
                    DrawItem(renderTarget, scene, (MapLink)sceneItem, resources);
                    break;
                case MapLayer.MapLayerType.Handles:
                    DrawHandles(renderTarget, scene, (MapLink)sceneItem, resources);
                    break;
            }
        }

        private void DrawItem(RenderTarget renderTarget, IScene scene, MapLink item, MapResources resources)
        {
            var bitmap = resources.Bitmaps.GetValueOrDefault(GetRenderBitmapId(item, resources));
            // A missing bitmap only skips the icon; the title is still drawn.
            if (bitmap != null)
            {
                var transform = scene.Matrix;
                // Half the bitmap size is subtracted to centre it. For example, a 32x32 bitmap at
                // screen point (100,50) gets its top-left corner at (84,34).
                Vector2 position = (transform.Transform(new Point(item.X, item.Y)) + new Vector(-bitmap.Size.Width / 2f, -bitmap.Size.Height / 2f)).ToVector2();
                var translation = Matrix3x2.Translation(position);
                renderTarget.Transform = translation;
                renderTarget.DrawBitmap(bitmap, 1f, BitmapInterpolationMode.Linear);
            }
            
            if (item.IsTitleVisible && item.Title != null)
            {
                // Draw title 
                var brush = CreateItemTitleBrush(renderTarget, item, resources);

                try
                {
                    var format = resources.MapItemTitleFormat;

                    var matrix = Matrix3x2.Translation(scene.Matrix.Transform(new Point(item.X, item.Y)).ToVector2());
                    renderTarget.Transform = matrix;

                    // The 200-wide box starts at -100, so the centre-aligned title is centred on
                    // the item. Its top sits 10 below the icon's bottom edge; for an icon 32 high,
                    // the box spans y 26 to 86.
                    var rect = new RectangleF(-100, (float)(item.IconSize.Height / 2.0 + 10), 200, 60);
                    renderTarget.DrawText(item.Title, format, rect, brush);
                }
                finally
                {
                    // The brush is created on every call, so it is disposed in finally even if
                    // DrawText throws.
                    if (brush != null) { brush.Dispose(); }
                }
            }
        }

        private void DrawHandles(RenderTarget renderTarget, IScene scene, MapLink item, MapResources resources)
        {
            if (item.Status.HasFlag(ItemStatuses.Selected) || item.Status.HasFlag(ItemStatuses.MouseOver))
            {
                var centre = item.IconSize;
                // The ring's radius is half the icon diagonal plus 5. For a 30x40 icon, the
                // diagonal is 50, so the radius is 30.
                var radius = new Vector(centre.Width, item.IconSize.Height).Length/2 + 5;
                var brush = GetHandleBrush(item.Status, resources);

                var matrix = scene.Matrix;
                var translation = Matrix3x2.Translation(matrix.Transform(new Point(item.X, item.Y)).ToVector2());
                renderTarget.Transform = translation;

                // The centre is (0,0) because the transform has already moved the origin to the
                // item. The stroke is 3 wide.
                renderTarget.DrawEllipse(new Ellipse(new Vector2(0, 0), (float)radius, (float)radius), brush, 3);
            }
        }
    }
}
