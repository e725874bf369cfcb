/*
 * Marks a selected range of cells, in grid units, as a scene rectangle with a selection mode;
 * Compute copies it into a SelectionSceneSceneItem for the Selection layer.
 */
using System.Windows;

namespace Garvanex.D2D.ExclusionGrid
{
  public class SelectionScene : SceneItem
  {
    public readonly SharpDX.Rectangle Cell;

    public SelectionScene(SharpDX.Rectangle cell, ExclusionGridData sceneData)
    {
      Cell = cell;
      var rowHeight = sceneData.Size.Height / sceneData.GridSize.Height;
      var colWidth = sceneData.Size.Width / sceneData.GridSize.Width;

      var rect = new Rect(colWidth * Cell.Left, rowHeight * Cell.Top, colWidth * Cell.Width, rowHeight * Cell.Height);

      Location = rect.Location;
      Size = rect.Size;
    }

    /// <summary>
    /// The rectangle comes through the base copy constructor; Cell and SelectionMode are copied
    /// here.
    /// </summary>
    public SelectionScene(SelectionScene other)
      : base(other)
    {
      Cell = other.Cell;
      SelectionMode = other.SelectionMode;
    }

    public SelectionMode SelectionMode { get; set; }

    public override object Clone()
    {
      return new SelectionScene(this);
    }

    public override ISceneItem Compute(ISceneData sceneData, System.TimeSpan renderTime)
    {
      var item = new SelectionSceneSceneItem(this);

      return item;
    }
  }
}
