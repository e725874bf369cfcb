/*
 * Draws the grid's precomputed lines as one-pixel dashed strokes, on the Grid layer only.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D.ExclusionGrid
{
  public class GridRenderer : ExclusionGridItemRenderer
  {
    public override void Render(RenderTarget renderTarget, ExclusionGridResources resources, IScene scene, ISceneItem sceneItem, ExclusionGridLayer enumLayer)
    {
      switch (enumLayer.LayerType)
      {
        case ExclusionGridLayer.ExclusionGridLayerType.Grid:
          DrawGrid(renderTarget, (GridSceneItem)sceneItem, resources);
          break;
        default:
          break;
      }
    }

    private void DrawGrid(RenderTarget renderTarget, GridSceneItem item, ExclusionGridResources resources)
    {
      // The factory reference and the dashed stroke style are created for each draw and disposed
      // when it ends; antialiasing is turned off for the lines.
      using (var factory = renderTarget.Factory)
      using (var dotGridStyle = new StrokeStyle(factory, new StrokeStyleProperties() { DashStyle = DashStyle.Dash }))
      {
        renderTarget.AntialiasMode = AntialiasMode.Aliased;
        foreach (var line in item.Lines)
        {
          renderTarget.DrawLine(line.Point1, line.Point2, resources.DottedGridBrush, 1f, dotGridStyle);
        }
      }
    }
  }
}
