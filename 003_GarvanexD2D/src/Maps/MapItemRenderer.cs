/*
 * Shared drawing helpers for map item renderers. They cover handle circles, handle brushes chosen
 * by item status, and icon and title colors that switch to warning values while WarnEndTime is
 * set.
 */
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.Maps
{
    using Ellipse = SharpDX.Direct2D1.Ellipse;
    public abstract class MapItemRenderer : SceneItemRender<MapResources, MapLayer>
    {
        protected void DrawRoundHandle(RenderTarget renderTarget, Vector2 point, ItemStatuses itemStatuses,
            MapResources resources)
        {
            // Handles are filled circles of radius 5, the same radius the camera uses for handle
            // hit testing.
            renderTarget.FillEllipse(new Ellipse(point, 5, 5), GetHandleBrush(itemStatuses, resources));
        }

        protected Brush GetHandleBrush(ItemStatuses itemStatus, MapResources resources)
        {
            // Mouse-over and active both use the active brush and are checked before selected.
            // With none of these flags the result is null.
            if (itemStatus.HasFlag(ItemStatuses.MouseOver))
            {
                return resources.HandleActiveBrush;
            }

            if (itemStatus.HasFlag(ItemStatuses.Active))
            {
                return resources.HandleActiveBrush;
            }

            if (itemStatus.HasFlag(ItemStatuses.Selected))
            {
                return resources.HandleSelectedBrush;
            }

            return null;
        }

        protected static string GetRenderBitmapId(MapIconItem item, MapResources resources)
        {
            // Builds the same icon id and color pair that EnumerateBitmaps yields for the Warn or
            // Default state, so the id matches one of the bitmaps described there.
            var iconId = string.IsNullOrWhiteSpace(item.IconId) ? item.DefaultIconId : item.IconId;

            var state = item.WarnEndTime.HasValue
                ? BitmapState.Warn
                : BitmapState.Default;

            var warnColor = state == BitmapState.Warn ? resources.WarnColor : item.IconColor;

            var bitmapInfo = new BitmapInfo(iconId, warnColor);
            return bitmapInfo.BitmapId;
        }

        protected static Color? GetItemColor(MapIconItem item, MapResources resources)
        {
            var state = item.WarnEndTime.HasValue
                ? BitmapState.Warn
                : BitmapState.Default;

            var color = state == BitmapState.Warn ? resources.WarnColor : item.IconColor;

            return color;
        }

        protected Brush CreateItemTitleBrush(RenderTarget renderTarget, MapIconItem item, MapResources resources)
        {
            // Warning takes priority over a custom title color. The custom-color brush is created
            // here, so the caller must dispose it.
            if (item.WarnEndTime.HasValue)
            {
                return resources.CreateItemTitleWarnBrush(renderTarget);
            }

            if (item.TitleColor.HasValue)
            {
                return new SolidColorBrush(renderTarget, (Color4)item.TitleColor.Value);
            }
            return resources.CreateItemTitleNormalBrush(renderTarget);
        }
    }
}
