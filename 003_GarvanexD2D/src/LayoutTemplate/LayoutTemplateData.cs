/*
 * Holds the scene for a layout template. Besides the base list of items, it has a grid size in
 * cells, one grid item and an optional selection. Cloning copies both special items deeply.
 * GetAllItems yields the grid first, then the ordinary items, then the selection.
 */
namespace Garvanex.D2D.LayoutTemplate
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using SharpDX;

    public class LayoutTemplateData : SceneData<ISceneDataItem>
    {
        public LayoutTemplateData()
        {
            // A new template starts as a single 1×1 cell. The grid item is built from this
            // object's current Size.
            GridSize = new Size2(1, 1);
            GridItem = new Grid(this);
        }

        public LayoutTemplateData(LayoutTemplateData other)
            : base(other)
        {
            GridSize = other.GridSize;
            // Each special item is cloned rather than shared, so changing the copy's selection or
            // grid does not touch the source.
            if (other.SelectionSceneItem != null)
                SelectionSceneItem = (SelectionScene)other.SelectionSceneItem.Clone();
            if (other.GridItem != null)
                GridItem = (Grid)other.GridItem.Clone();
        }

        public Size2 GridSize { get; set; }
        public SelectionScene SelectionSceneItem { get; set; }
        public Grid GridItem { get; set; }
        /// <summary>
        /// Filters the general item list by type, so it only sees viewports added to Items. The
        /// grid and selection are never among them.
        /// </summary>
        public IEnumerable<Viewport> Viewports => Items.OfType<Viewport>();

        /// <summary>
        /// The yield order is fixed: grid, then items, then selection. The grid and selection are
        /// skipped when they are null.
        /// </summary>
        public override IEnumerable<ISceneDataItem> GetAllItems()
        {
            if (GridItem != null)
                yield return GridItem;
            foreach (var sceneItem in Items)
            {
                yield return sceneItem;
            }
            if (SelectionSceneItem != null)
                yield return SelectionSceneItem;
        }

        public override object Clone()
        {
            return new LayoutTemplateData(this);
        }
    }
}
