/*
 * Draws a PosOutput as a rectangle filled with the shared fill brush and given a control-brush
 * outline on the Items layer. On the Handles layer it draws a highlight outline and, when the item
 * is selected or active, the handle dots from PosOutput.CalculateHandles.
 */
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;
using System.Collections;
using System.Windows;


using SharpDX;
using SharpDX.Direct2D1;

using GdiPoint = System.Drawing.Point;

namespace Garvanex.D2D.VideoOverlay
{
    public class PosOutputRenderer : SceneItemRender<VideoOverlayResources, VideoOverlayLayer>
    {
        public override void Render(
                RenderTarget renderTarget, VideoOverlayResources resources,
                IScene scene, ISceneItem sceneItem, VideoOverlayLayer enumLayer)
        {
            // The item is cast to PosOutput, so only PosOutput items may reach this renderer;
            // other layer types draw nothing.
            switch (enumLayer.LayerType)
            {
                default:
                    break;
                case VideoOverlayLayer.VideoOverlayLayerType.Items:
                    DrawItem(renderTarget, scene, (PosOutput)sceneItem, resources);
                    break;
                case VideoOverlayLayer.VideoOverlayLayerType.Handles:
                    DrawHandles(renderTarget, scene, (PosOutput)sceneItem, resources);
                    break;
            }
        }
        #region private methods

        private void DrawItem(RenderTarget renderTarget, IScene sceneData, PosOutput item, VideoOverlayResources resources)
        {
            // The fill comes first and the width-2 outline second, so the outline is on top.
            renderTarget.FillRectangle(Helpers.ToRectangleF(item.Rectangle), resources.FillBrush);
            renderTarget.DrawRectangle(Helpers.ToRectangleF(item.Rectangle), resources.ControlBrush,2);
        }

        private void DrawHandles(RenderTarget renderTarget, IScene sceneData, PosOutput item, VideoOverlayResources resources)
        {
            // Hover or selection draws the outline; since one of those flags is set,
            // GetHandleBrush returns a brush rather than null.
            if (item.Status.HasFlag(ItemStatuses.Selected) || item.Status.HasFlag(ItemStatuses.MouseOver))
            {
                Brush handleBrush = VideoOverlayItemRendererHelper.GetHandleBrush(item.Status, resources);
                renderTarget.DrawRectangle(Helpers.ToRectangleF(item.Rectangle), handleBrush, 2);

                // Handle dots need Active or Selected, so hovering alone shows only the outline.
                if (item.Status.HasFlag(ItemStatuses.Active) || item.Status.HasFlag(ItemStatuses.Selected))
                {
                    IDictionary<HandleType, System.Windows.Point> handles = PosOutput.CalculateHandles(item);

                    foreach (var handle in handles)
                    {
                        VideoOverlayItemRendererHelper.DrawRoundHandle(renderTarget, Helpers.ToVector2(handle.Value), item.Status, resources);
                    }
                }
            }
        }
        #endregion
    }// PosOutputRenderer
}// namespace Garvanex.D2D.VideoOverlay
