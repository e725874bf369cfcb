/*
 * Maps a cell range given in grid units onto a scene rectangle and carries its exclusion and
 * selection state; Compute copies it into a GridCellSceneItem for drawing.
 */
using System;
using System.Windows;

namespace Garvanex.D2D.ExclusionGrid
{
  public class GridCell : SceneItem
  {
    public readonly SharpDX.Rectangle Cell;

    public GridCell(SharpDX.Rectangle cell, ExclusionGridData sceneData)
    {
      Cell = cell;
      var rowHeight = sceneData.Size.Height / sceneData.GridSize.Height;
      var colWidth = sceneData.Size.Width / sceneData.GridSize.Width;

      // Example: Size 400x300 with GridSize 4x3 gives 100 by 100 per cell, so a cell at Left 1,
      // Top 2 spanning 2 by 1 becomes the rectangle (100, 200, 200, 100).
      var rect = new Rect(colWidth * Cell.Left, rowHeight * Cell.Top, colWidth * Cell.Width, rowHeight * Cell.Height);

      Location = rect.Location;
      Size = rect.Size;
    }

    public GridCell(GridCell other)
      : base(other)
    {
      Cell = other.Cell;
      Size = other.Size;
      IsExcluded = other.IsExcluded;
      SelectionMode = other.SelectionMode;
    }

    public bool IsExcluded { get; set; }
    public SelectionMode SelectionMode { get; set; }

    public override object Clone()
    {
      return new GridCell(this);
    }

    public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
    {
      GridCellSceneItem item = new GridCellSceneItem(this);

      return item;
    }
  }
}
