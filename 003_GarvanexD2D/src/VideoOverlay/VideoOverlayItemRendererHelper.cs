/*
 * Shared drawing helpers for overlay handles. They pick a brush from an item's status flags and
 * draw round 5-unit handle dots. The Fisheye, Portal and PosOutput renderers all use them.
 */
using SharpDX;
using SharpDX.Direct2D1;

using GdiPoint = System.Drawing.Point;

namespace Garvanex.D2D.VideoOverlay
{
    public static class VideoOverlayItemRendererHelper
    {
        public static void DrawRoundHandle(RenderTarget renderTarget,
       Vector2 point,
       ItemStatuses itemStatuses,
       VideoOverlayResources resources)
        {
            // Active wins over Selected. With neither flag set nothing is drawn, which is why
            // hovering alone shows no dots.
            if (itemStatuses.HasFlag(ItemStatuses.Active))
            {
                renderTarget.FillEllipse(new SharpDX.Direct2D1.Ellipse(point, 5, 5), GetHandleBrush(ItemStatuses.Active, resources));
            }
            else if (itemStatuses.HasFlag(ItemStatuses.Selected))
            {
                renderTarget.FillEllipse(new SharpDX.Direct2D1.Ellipse(point, 5, 5), GetHandleBrush(ItemStatuses.Selected, resources));
            }
        }

        public static Brush GetHandleBrush(ItemStatuses itemStatus, VideoOverlayResources resources)
        {
            // Active and MouseOver use the active brush, while Selected alone uses the inactive
            // one.
            if (itemStatus.HasFlag(ItemStatuses.Active))
            {
                return resources.HandleActiveBrush;
            }
            else if (itemStatus.HasFlag(ItemStatuses.Selected))
            {
                return resources.HandleInactiveBrush;
            }
            else if (itemStatus.HasFlag(ItemStatuses.MouseOver))
            {
                return resources.HandleActiveBrush;
            }
            // Returns null when no flag matches; the renderers call this only when Selected or
            // MouseOver is set.
            return null;
        }
    }// class VideoOverlayItemRendererHelper
}// namespace Garvanex.D2D.VideoOverlay
