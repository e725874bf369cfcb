/*
 * Draws a Fisheye on the layer being rendered: on the Items layer as a filled, outlined ellipse,
 * and on the Handles layer as a highlight ring with round handles. The item's Rectangle supplies
 * the center and radii, and the handle points come from Fisheye.CalculateHandles. Brushes come
 * from the shared VideoOverlayResources.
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
    public class FisheyeRenderer : SceneItemRender<VideoOverlayResources, VideoOverlayLayer>
    {
        public override void Render(
                RenderTarget renderTarget, VideoOverlayResources resources,
                IScene scene, ISceneItem sceneItem, VideoOverlayLayer enumLayer)
        {
            // The sceneItem is cast to Fisheye, so this renderer must only be given Fisheye items;
            // any other layer type draws nothing.
            switch (enumLayer.LayerType)
            {
                default:
                    break;
                case VideoOverlayLayer.VideoOverlayLayerType.Items:
                    DrawItem(renderTarget, scene, (Fisheye)sceneItem, resources);
                    break;
                case VideoOverlayLayer.VideoOverlayLayerType.Handles:
                    DrawHandles(renderTarget, scene, (Fisheye)sceneItem, resources);
                    break;
            }
        }
        #region private methods

        private void DrawItem(RenderTarget renderTarget, IScene sceneData, Fisheye item, VideoOverlayResources resources)
        {
            // Radii are half the Rectangle's width and height. The fill is drawn before the
            // width-2 outline, so the outline stays on top.
            var shape = new SharpDX.Direct2D1.Ellipse(
                Helpers.ToVector2(HelpersD2D.Center(item.Rectangle)),
                (float)(item.Rectangle.Width / 2),
                (float)(item.Rectangle.Height / 2));
            renderTarget.FillEllipse(shape, resources.FillBrush);
            renderTarget.DrawEllipse(shape, resources.ControlBrush, 2);
        }

        private void DrawHandles(RenderTarget renderTarget, IScene sceneData, Fisheye item, VideoOverlayResources resources)
        {
            // A ring is drawn when the item is selected or hovered, but DrawRoundHandle fills only
            // for Active or Selected, so a hover alone shows the ring without dots.
            if (item.Status.HasFlag(ItemStatuses.Selected) || item.Status.HasFlag(ItemStatuses.MouseOver))
            {
                Brush handleBrush = VideoOverlayItemRendererHelper.GetHandleBrush(item.Status, resources);
                var shape = new SharpDX.Direct2D1.Ellipse(
                    Helpers.ToVector2(HelpersD2D.Center(item.Rectangle)),
                        (float)(item.Rectangle.Width / 2),
                        (float)(item.Rectangle.Height / 2));
                renderTarget.DrawEllipse(shape, handleBrush, 2);

                // The center dot is drawn here only; CalculateHandles has no entry for it, so
                // GetHandleTypeByPoint never reports it.
                VideoOverlayItemRendererHelper.DrawRoundHandle(renderTarget, Helpers.ToVector2(HelpersD2D.Center(item.Rectangle)), item.Status, resources);

                IDictionary<HandleType, System.Windows.Point> handles = Fisheye.CalculateHandles(item);

                foreach (var handle in handles)
                {
                    VideoOverlayItemRendererHelper.DrawRoundHandle(renderTarget, Helpers.ToVector2(handle.Value), item.Status, resources);
                }
            }
        }
        #endregion
    }// FisheyeRenderer
}// namespace Garvanex.D2D.VideoOverlay
