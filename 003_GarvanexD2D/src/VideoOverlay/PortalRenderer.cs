/*
 * Draws a Portal: on the Items layer as a rectangle filled with the item's own color and given a
 * width-2 outline; on the Handles layer as a highlight outline and, when selected or active, round
 * handles at the points from Portal.CalculateHandles. Each call is chosen by the layer type.
 */
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;
using System.Windows;


using SharpDX;
using SharpDX.Direct2D1;

using GdiPoint = System.Drawing.Point;

namespace Garvanex.D2D.VideoOverlay
{
    public class PortalRenderer : SceneItemRender<VideoOverlayResources, VideoOverlayLayer>
    {
        public override void Render(
                RenderTarget renderTarget, VideoOverlayResources resources,
                IScene scene, ISceneItem sceneItem, VideoOverlayLayer enumLayer)
        {
            // Casts sceneItem to Portal, so only Portal items belong here; any other layer type
            // draws nothing.
            switch (enumLayer.LayerType)
            {
                default:
                    break;
                case VideoOverlayLayer.VideoOverlayLayerType.Items:
                    DrawItem(renderTarget, scene, (Portal) sceneItem, resources);
                    break;
                case VideoOverlayLayer.VideoOverlayLayerType.Handles:
                    DrawHandles(renderTarget, scene, (Portal) sceneItem, resources);
                    break;
            }
        }
        #region private methods

        private void DrawItem(RenderTarget renderTarget, IScene sceneData, Portal item, VideoOverlayResources resources)
        {
            // A brush is made from item.Color on every draw and disposed straight after the fill,
            // because each portal can have its own color.
            using (var fillBrush = new SolidColorBrush(renderTarget, item.Color))
            {
                renderTarget.FillRectangle(Helpers.ToRectangleF(item.Rectangle), fillBrush);
            }
            // Drawn after the fill so the outline stays on top.
            renderTarget.DrawRectangle(Helpers.ToRectangleF(item.Rectangle), resources.ControlBrush,2);
        }

        private void DrawHandles(RenderTarget renderTarget, IScene sceneData, Portal item, VideoOverlayResources resources)
        {
            // The highlight outline shows on hover or selection. GetHandleBrush is non-null here,
            // since Selected or MouseOver is set.
            if (item.Status.HasFlag(ItemStatuses.Selected) || item.Status.HasFlag(ItemStatuses.MouseOver))
            {
                Brush handleBrush = VideoOverlayItemRendererHelper.GetHandleBrush(item.Status, resources);
                renderTarget.DrawRectangle(Helpers.ToRectangleF(item.Rectangle), handleBrush, 2);

                // Handle dots need Active or Selected, so a hover alone gives only the outline.
                if (item.Status.HasFlag(ItemStatuses.Active) || item.Status.HasFlag(ItemStatuses.Selected))
                {
                    IDictionary<HandleType, System.Windows.Point> handles = Portal.CalculateHandles(item);

                    foreach (var handle in handles)
                    {
                        VideoOverlayItemRendererHelper.DrawRoundHandle(renderTarget, Helpers.ToVector2(handle.Value), item.Status, resources);
                    }
                }
            }
        }
        #endregion
    }// PortalRenderer
}// namespace Garvanex.D2D.VideoOverlay
