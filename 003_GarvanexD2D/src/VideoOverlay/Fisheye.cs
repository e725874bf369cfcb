/*
 * Defines a circular video overlay item whose only geometry is its Rectangle; the center, radius,
 * handle points and hit area are all derived from it on demand. GetHandleTypeByPoint finds the
 * handle under the pointer, and SetHandleLoction then turns the pointer position into a new radius
 * around a fixed center. RespondSceneBoundsChange keeps the circle at the same relative place and
 * size when the scene bounds change.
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
    public class Fisheye : VideoOverlayItem, ISceneItem
    {
        #region Construction

        public Fisheye()
        {
            IsSelectable = true;
            VideoOverlayItemType = VideoOverlayItemType.Fisheye;
        }

        public Fisheye(Fisheye other)
            : base(other)
        {
        }

        #endregion

        #region IItem members

        /// <summary>
        /// Casting means any layer that is not a VideoOverlayLayer throws; both types the enum
        /// defines, Items and Handles, return true.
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
            return new Fisheye(this);
        }

        /// <summary>
        /// Returns a fresh copy and uses neither sceneData nor renderTime, so the fisheye looks the
        /// same in every frame.
        /// </summary>
        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            var item = new Fisheye(this);
            return item;
        }

        public override Rect GetPlacementBounds(ISceneData sceneData)
        {
            // A zero-sized rectangle at the center, so placement uses only the center point.
            Point2 center = HelpersD2D.Center(Rectangle);
            var result = new Rect(center.X, center.Y, 0, 0);
            return result;
        }

        public override bool HitTest(ISceneData sceneData, Point2 point)
        {
            var circle = new Ellipse(HelpersD2D.Center(Rectangle), Rectangle.Width / 2, Rectangle.Height / 2);
            return HelpersD2D.ContainsPoint(circle, point);
        }

        public override HandleType GetHandleTypeByPoint(ISceneData sceneData, Point2 point)
        {
            // Handles respond only while the item is selected or active.
            if(!Status.HasFlag(ItemStatuses.Selected) && !Status.HasFlag(ItemStatuses.Active)) return HandleType.None;
            IDictionary<HandleType, Point2> handles = CalculateHandles(this);
            foreach (var handle in handles)
            {
                // The 5 is divided by the transform's M11 entry, so at M11 = 2 the radius is 2.5
                // scene units. Where circles overlap, the handle enumerated first is returned.
                var circle = new Circle(handle.Value, 5 / sceneData.Transform.M11);
                if (circle.ContainsPoint(point)) return handle.Key;
            }
            return HandleType.None;
        }

        
        public override void RespondSceneBoundsChange(Rect oldBounds, Rect newBounds)
        {
            Point2 itemCenter = HelpersD2D.Center(Rectangle);
            // Maps the center proportionally, which needs a nonzero old width and height: center
            // (50,50) in old bounds 0,0,100x100 becomes (100,100) in new bounds 0,0,200x200.
            var normalizedCenter =
            new Point2((itemCenter.X - oldBounds.X) / (oldBounds.Width) * newBounds.Width + newBounds.X,
                (itemCenter.Y - oldBounds.Y) / (oldBounds.Height) * newBounds.Height + newBounds.Y);
            itemCenter = normalizedCenter;

            // Scales the radius by the ratio of the diagonals: in the same example 10 / 141.4 *
            // 282.8 = 20. Only the width is read, so the result is always a square.
            double size = ((Rectangle.Width / 2) / HelpersD2D.ToVector(oldBounds.Size).Length) * HelpersD2D.ToVector(newBounds.Size).Length;

            Rect changedRect = new Rect(itemCenter.X - size, itemCenter.Y - size, 2 * size, 2 * size);
            Rectangle = changedRect;
        }

        public override void SetHandleLoction(ISceneData sceneData, HandleType handleType, Point2 point)
        {
            Point2 itemCenter = HelpersD2D.Center(Rectangle);

            // Caps the radius at half the scene diagonal: 800x600 bounds give a diagonal of 1000
            // and a cap of 500.
            double maxSize = new Vector(sceneData.Bounds.Size.Width, sceneData.Bounds.Size.Height).Length / 2;

            // The handle type is ignored; every handle sets the radius to the pointer's distance
            // from the center.
            Vector size = itemCenter - point;
            double radiusFisheye = size.Length;

            if (radiusFisheye > maxSize) radiusFisheye = maxSize;

            var changedRect = new Rect(
                 itemCenter.X - radiusFisheye,
                 itemCenter.Y - radiusFisheye,
                 2 * radiusFisheye,
                 2 * radiusFisheye);
            Rectangle = changedRect;
        }

        /// <summary>
        /// Returns the four edge midpoints; FisheyeRenderer uses the same points, so drawn handles
        /// match hit-tested ones.
        /// </summary>
        public static IDictionary<HandleType, Point2> CalculateHandles(Fisheye item)
        {
            return new Dictionary<HandleType, Point2>
            {
                {HandleType.ResizeN, new Point2(HelpersD2D.Center(item.Rectangle).X, item.Rectangle.Top)},
                {HandleType.ResizeW, new Point2(item.Rectangle.Left, HelpersD2D.Center(item.Rectangle).Y)},
                {HandleType.ResizeS, new Point2(HelpersD2D.Center(item.Rectangle).X, item.Rectangle.Bottom)},
                {HandleType.ResizeE, new Point2(item.Rectangle.Right, HelpersD2D.Center(item.Rectangle).Y)}
            };
        }
        #endregion
    }//class Fisheye
}// namespace Garvanex.D2D.VideoOverlay
