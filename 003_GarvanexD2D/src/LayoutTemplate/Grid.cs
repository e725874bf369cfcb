/*
 * Describes the layout grid as a scene item that covers the whole scene. It starts at the origin
 * and takes its size from the scene data. Compute turns it into a GridSceneItem, which holds the
 * line geometry to draw.
 */
namespace Garvanex.D2D.LayoutTemplate
{
    using System;
    using System.Windows;

    public class Grid : SceneItem
    {
        public Grid(LayoutTemplateData sceneData)
        {
            Location = new Point(0, 0);
            Size = sceneData.Size;
        }

        /// <summary>
        /// Copies Size and Location explicitly after the base copy, so a clone keeps the same
        /// extent as its source.
        /// </summary>
        public Grid(Grid other)
            : base(other)
        {
            Size = other.Size;
            Location = other.Location;
        }

        protected override Rect GetVisibleBounds(ISceneData sceneData)
        {
            return sceneData.Bounds;
        }

        public override object Clone()
        {
            return new Grid(this);
        }

        /// <summary>
        /// The cast means this only works with LayoutTemplateData; any other ISceneData throws
        /// InvalidCastException.
        /// </summary>
        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            var sceneItem = new GridSceneItem(this, (LayoutTemplateData)sceneData);
            return sceneItem;
        }
    }
}
