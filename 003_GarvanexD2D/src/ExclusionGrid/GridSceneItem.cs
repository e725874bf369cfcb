/*
 * Precomputes, for rendering, the lines of a grid laid over the source item's rectangle, using the
 * scene's row and column counts.
 */
namespace Garvanex.D2D.ExclusionGrid
{
  public class GridSceneItem : Grid, ISceneItem
  {
    public readonly Line[] Lines;

    public GridSceneItem(Grid source, ExclusionGridData sceneData)
      : base(source)
    {
      // Two lines for the top and left borders plus one per row and one per column; each row and
      // column line sits at its far edge, so the last ones form the bottom and right borders.
      // Example: 300 by 100 with GridSize 3 by 2 gives 7 lines: top, left, y = 50 and 100, x =
      // 100, 200 and 300.
      Lines = new Line[sceneData.GridSize.Height + sceneData.GridSize.Width + 2];
      int count = 0;
      Lines[count++] = new Line(0, 0, (float)source.Width, 0).Offset(Helpers.ToVector2(source.Location));
      Lines[count++] = new Line(0, 0, 0, (float)source.Height).Offset(Helpers.ToVector2(source.Location));

      double rowHeight = source.Height / sceneData.GridSize.Height;
      // horizontal lines
      for (int i = 0; i < sceneData.GridSize.Height; i++)
      {
        // All lines, including the borders and vertical lines, are offset by the location.
        Lines[count++] = new Line(0, (float)(rowHeight * (i + 1)), (float)source.Width, (float)(rowHeight * (i + 1))).Offset(Helpers.ToVector2(source.Location));
      }

      // vertical lines
      double colWidth = source.Width / sceneData.GridSize.Width;
      for (int i = 0; i < sceneData.GridSize.Width; i++)
      {
        Lines[count++] = new Line((float)(colWidth * (i + 1)), 0, (float)(colWidth * (i + 1)), (float)source.Height).Offset(Helpers.ToVector2(source.Location));
      }
    }

    public bool IsDrawableOnLayer(ILayer layer)
    {
      return ((ExclusionGridLayer)layer).LayerType == ExclusionGridLayer.ExclusionGridLayerType.Grid;
    }
  }
}
