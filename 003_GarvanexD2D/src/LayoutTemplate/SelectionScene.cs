/*
 * Describes a selection as a rectangle of grid cells. The constructor converts it into scene
 * coordinates by scaling with the cell size, which is the scene size divided by the grid size.
 * Compute wraps it in a SelectionSceneSceneItem for drawing.
 */
namespace Garvanex.D2D.LayoutTemplate
{
    using System;
    using System.Windows;
    using SharpDX;
    using SharpDX.Direct2D1;
    using Size = System.Windows.Size;

    public class SelectionScene : SceneItem
    {
        public readonly Rectangle Cell;

        public SelectionScene(Rectangle cell, LayoutTemplateData sceneData)
        {
            Cell = cell;
            // With a 900×600 scene and a 3×2 grid, each cell is 300×300. A cell rectangle of (1,
            // 0, 2, 1) then becomes x 300, y 0, width 600 and height 300.
            var cellSize = new Rect(
                sceneData.Size.Width / sceneData.GridSize.Width * Cell.Left,
                sceneData.Size.Height / sceneData.GridSize.Height * Cell.Top,
                sceneData.Size.Width / sceneData.GridSize.Width * Cell.Width,
                sceneData.Size.Height / sceneData.GridSize.Height * Cell.Height);
            Location = cellSize.Location;
            Size = cellSize.Size;
        }

        public SelectionScene(SelectionScene other)
            : base(other)
        {
            // Only Cell is copied here; the base copy constructor handles the rest.
            Cell = other.Cell;
        }

        public override object Clone()
        {
            return new SelectionScene(this);
        }

        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            var sceneItem = new SelectionSceneSceneItem(this);
            return sceneItem;
        }
    }
}
