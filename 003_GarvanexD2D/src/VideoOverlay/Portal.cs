/*
 * Defines a rectangular, semi-transparent overlay item that carries its own fill Color and an
 * integer LinkedResourceId. It can be resized by eight handles at its corners and edge midpoints.
 * GetHandleTypeByPoint picks the handle under the pointer, then SetHandleLoction moves the
 * matching edges to the pointer position. The pointer is clamped to the scene bounds first, and
 * each moved edge is stopped at the opposite edge. Copying, cloning and Compute all go through the
 * copy constructor, so Color and the resource id travel with every copy.
 */
using System;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX;
using System.Drawing;
using System.Windows;

using Point2 = System.Windows.Point;
using System.Collections.Generic;

using Color = SharpDX.Color;

namespace Garvanex.D2D.VideoOverlay
{
    public class Portal : VideoOverlayItem, ISceneItem
    {
        #region Construction

        public Portal()
        {
            IsSelectable = true;
            VideoOverlayItemType = VideoOverlayItemType.Portal;
            // Blue with alpha 127 of 255, roughly half transparent; PortalRenderer fills with this
            // color.
            Color = new Color(Color.Blue.R, Color.Blue.G, Color.Blue.B, (byte)127);
        }

        public Portal(Portal other) 
            : base(other)
        {
            // Color and LinkedResourceId are copied here.
            Color = other.Color;
            LinkedResourceId = other.LinkedResourceId;
        }

        #endregion

        public Color Color { get; set; }

        public int LinkedResourceId { get; set; }

        #region IItem members

        /// <summary>
        /// Throws for a layer that is not a VideoOverlayLayer; Items and Handles both return true.
        /// </summary>
        public bool IsDrawableOnLayer(ILayer layer)
        {
            var videoOverlayLayer = (VideoOverlayLayer)layer;
            switch (videoOverlayLayer.LayerType)
            {
                case VideoOverlayLayer.VideoOverlayLayerType.Items :
                case VideoOverlayLayer.VideoOverlayLayerType.Handles :
                    return true;
                default :
                    return false;
            }
        }
        
        #endregion

        /// <summary>
        /// Corners first, then edge midpoints. PortalRenderer draws these same points, so what is
        /// drawn is what can be hit.
        /// </summary>
        public static IDictionary<HandleType, Point2> CalculateHandles(Portal item)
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

        #region implemented item members

        public override object Clone()
        {
            return new Portal(this);
        }


        /// <summary>
        /// Returns an unchanged copy; time and scene data play no part.
        /// </summary>
        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            var item = new Portal(this);
            return item;
        }

        public override HandleType GetHandleTypeByPoint(ISceneData sceneData, Point2 point)
        {
            // Handles are ignored unless the item is selected or active.
            if (!Status.HasFlag(ItemStatuses.Selected) && !Status.HasFlag(ItemStatuses.Active)) return HandleType.None;
            IDictionary<HandleType, Point2> handles = CalculateHandles(this);
            foreach (var handle in handles)
            {
                // The 5 is divided by the transform's M11 entry, so at M11 = 2 each handle circle
                // has a radius of 2.5 scene units; the first circle enumerated that contains the
                // point wins.
                var circle = new Circle(handle.Value, 5 / sceneData.Transform.M11);
                if (circle.ContainsPoint(point)) return handle.Key;
            }
            return HandleType.None;
        }

        public override void SetHandleLoction(ISceneData sceneData, HandleType handleType, Point2 point)
        {
            // Keeps the pointer inside the scene bounds, so a drag cannot push an edge outside the
            // scene.
            Point2 clampedPoint = Helpers.Clamp(point, sceneData.Bounds.TopLeft, sceneData.Bounds.BottomRight);

            switch (handleType)
            {
                case HandleType.ResizeSw:
                    // Example: Rectangle spans x 10..50 and y 10..40, and the pointer is at
                    // (20,60). Min(20,50) gives left 20 and Max(60,10) gives bottom 60, so the
                    // result spans x 20..50 and y 10..60. A pointer at x 70 gives left 50, a zero
                    // width, rather than flipping the rectangle.
                    Rectangle = new Rect(
                        new Point2(Math.Min(clampedPoint.X, Rectangle.Right), Rectangle.Top),
                        new Point2(Rectangle.Right, Math.Max(clampedPoint.Y, Rectangle.Top)));
                    break;

                case HandleType.ResizeNe:
                    // Moves the top and right edges. Min and Max stop each edge at the opposite
                    // one.
                    Rectangle = new Rect(
                        new Point2(Rectangle.Left, Math.Min(clampedPoint.Y, Rectangle.Bottom)),
                        new Point2(Math.Max(clampedPoint.X, Rectangle.Left), Rectangle.Bottom));
                    break;

                case HandleType.ResizeNw:
                    // Moves left and top together, while the bottom-right corner stays fixed.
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
                    // The edge-midpoint cases move a single edge and keep the other three.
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

                // HandleType.None and any other value leave the Rectangle unchanged.
                default:
                    break;
            }
        }

        #endregion
    }//class Portal
}// namespace Garvanex.D2D.VideoOverlay
