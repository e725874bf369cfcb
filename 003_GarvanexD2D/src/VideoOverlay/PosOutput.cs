/*
 * Defines a plain rectangular overlay item, resized with eight handles at its corners and edge
 * midpoints. GetHandleTypeByPoint finds the handle under the pointer. SetHandleLoction then moves
 * that handle's edges to the pointer. Before the move the pointer is clamped to the scene bounds,
 * and each moving edge is stopped at the opposite edge. Copies made by Clone and Compute go
 * through the copy constructor.
 */
using System;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX;
using System.Drawing;
using System.Windows;
using Point2 = System.Windows.Point;
using System.Collections.Generic;

namespace Garvanex.D2D.VideoOverlay
{
    public class PosOutput : VideoOverlayItem, ISceneItem
    {
        #region Construction

        public PosOutput()
        {
            IsSelectable = true;
            VideoOverlayItemType = VideoOverlayItemType.PosOutput;
        }

        public PosOutput(PosOutput other)
            : base(other)
        {
        }

        #endregion

        #region IItem members

        /// <summary>
        /// Casting throws for layers of other classes; the two defined layer types, Items and
        /// Handles, both return true.
        /// </summary>
        public bool IsDrawableOnLayer(ILayer layer)
        {
            var videoOverlayLayer = (VideoOverlayLayer)layer;
            switch (videoOverlayLayer.LayerType)
            {
                case VideoOverlayLayer.VideoOverlayLayerType.Items:
                case VideoOverlayLayer.VideoOverlayLayerType.Handles:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region implemented item members

        public override object Clone()
        {
            return new PosOutput(this);
        }


        /// <summary>
        /// A new copy is returned each time; renderTime and sceneData are not read, so the item
        /// never changes over time.
        /// </summary>
        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            var item = new PosOutput(this);
            return item;
        }

        public override HandleType GetHandleTypeByPoint(ISceneData sceneData, Point2 point)
        {
            // Unless the item is selected or active, no handle can be hit.
            if (!Status.HasFlag(ItemStatuses.Selected) && !Status.HasFlag(ItemStatuses.Active)) return HandleType.None;
            IDictionary<HandleType, Point2> handles = CalculateHandles(this);
            foreach (var handle in handles)
            {
                // The radius is 5 divided by the transform's M11 entry: at M11 = 0.5 it is 10
                // scene units. When handle circles overlap, the first one enumerated is returned.
                var circle = new Circle(handle.Value, 5 / sceneData.Transform.M11);
                if (circle.ContainsPoint(point)) return handle.Key;
            }
            return HandleType.None;
        }

        public override void SetHandleLoction(ISceneData sceneData, HandleType handleType, Point2 point)
        {
            // Clamps the pointer to the scene bounds before any edge moves.
            Point2 clampedPoint = Helpers.Clamp(point, sceneData.Bounds.TopLeft, sceneData.Bounds.BottomRight);

            switch (handleType)
            {
                case HandleType.ResizeSw:
                    // Rectangle x 0..100, y 0..50 with the pointer at (30,80) gives left
                    // Min(30,100) = 30 and bottom Max(80,0) = 80, so the result is x 30..100, y
                    // 0..80. Dragging past the right edge stops at zero width.
                    Rectangle = new Rect(
                        new Point2(Math.Min(clampedPoint.X, Rectangle.Right), Rectangle.Top),
                        new Point2(Rectangle.Right, Math.Max(clampedPoint.Y, Rectangle.Top)));
                    break;

                case HandleType.ResizeNe:
                    Rectangle = new Rect(
                        new Point2(Rectangle.Left, Math.Min(clampedPoint.Y, Rectangle.Bottom)),
                        new Point2(Math.Max(clampedPoint.X, Rectangle.Left), Rectangle.Bottom));
                    break;

                case HandleType.ResizeNw:
                    // Both the left and top edges follow the pointer, and the bottom-right corner
                    // stays put.
                    Rectangle = new Rect(
                        new Point2(Math.Min(clampedPoint.X, Rectangle.Right), Math.Min(clampedPoint.Y, Rectangle.Bottom)),
                        new Point2(Rectangle.Right, Rectangle.Bottom));
                    break;

                case HandleType.ResizeSe:
                    Rectangle = new Rect(
                        new Point2(Rectangle.Left, Rectangle.Top),
                        new Point2(Math.Max(clampedPoint.X, Rectangle.Left), Math.Max(clampedPoint.Y, Rectangle.Top)));
                    break;

                case HandleType.ResizeN:
                    // The four edge-midpoint cases each change one edge only.
                    Rectangle = new Rect(
                        new Point2(Rectangle.Left, Math.Min(clampedPoint.Y, Rectangle.Bottom)),
                        new Point2(Rectangle.Right, Rectangle.Bottom));
                    break;

                case HandleType.ResizeW:
                    Rectangle = new Rect(
                        new Point2(Math.Min(clampedPoint.X, Rectangle.Right), Rectangle.Top),
                        new Point2(Rectangle.Right, Rectangle.Bottom));
                    break;

                case HandleType.ResizeS:
                    Rectangle = new Rect(
                        new Point2(Rectangle.Left, Rectangle.Top),
                        new Point2(Rectangle.Right, Math.Max(clampedPoint.Y, Rectangle.Top)));
                    break;

                case HandleType.ResizeE:
                    Rectangle = new Rect(
                        new Point2(Rectangle.Left, Rectangle.Top),
                        new Point2(Math.Max(clampedPoint.X, Rectangle.Left), Rectangle.Bottom));
                    break;

                // Any other handle type, including None, changes nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the same eight points that PosOutputRenderer draws, so hit testing matches the
        /// drawn handles.
        /// </summary>
        public static IDictionary<HandleType, Point2> CalculateHandles(PosOutput item)
        {
            return new Dictionary<HandleType, Point2>
            {
                {HandleType.ResizeSw, new Point2(item.Rectangle.Left, item.Rectangle.Bottom)},
                {HandleType.ResizeNe, new Point2(item.Rectangle.Right, item.Rectangle.Top)},
                {HandleType.ResizeNw, new Point2(item.Rectangle.Left, item.Rectangle.Top)},
                {HandleType.ResizeSe, new Point2(item.Rectangle.Right, item.Rectangle.Bottom)},
                {HandleType.ResizeN, new Point2(HelpersD2D.Center(item.Rectangle).X, item.Rectangle.Top)},
                {HandleType.ResizeW, new Point2(item.Rectangle.Left, HelpersD2D.Center(item.Rectangle).Y)},
                {HandleType.ResizeS, new Point2(HelpersD2D.Center(item.Rectangle).X, item.Rectangle.Bottom)},
                {HandleType.ResizeE, new Point2(item.Rectangle.Right, HelpersD2D.Center(item.Rectangle).Y)}
            };
        }
        #endregion
    }//class PosOutput
}// namespace Garvanex.D2D.VideoOverlay
