/*
 * Fills grid cells on the Items layer only, choosing a brush from each cell's selection mode and
 * exclusion flag; other layers draw nothing.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D.ExclusionGrid
{
  /// <summary>
  /// Render grid cells
  /// </summary>
  public class GridCellRenderer : ExclusionGridItemRenderer
  {
    public override void Render(RenderTarget renderTarget, ExclusionGridResources resources, IScene scene, ISceneItem sceneItem, ExclusionGridLayer enumLayer)
    {
      switch (enumLayer.LayerType)
      {
        case ExclusionGridLayer.ExclusionGridLayerType.Items:
          DrawItem(renderTarget, (GridCellSceneItem)sceneItem, resources);
          break;
        default:
          break;
      }
    }

    private void DrawItem(RenderTarget renderTarget, GridCellSceneItem item, ExclusionGridResources resources)
    {
      // Aliased mode keeps cell edges hard instead of blending them with neighbouring pixels.
      renderTarget.AntialiasMode = AntialiasMode.Aliased;
      // None fills excluded cells only; Include fills excluded cells with
      // SelectedIncludedGridCellBrush; Exclude fills excluded cells as usual and all others with
      // SelectedExcludedGridCellBrush. A cell that is not excluded stays unfilled under None or
      // Include.
      switch (item.SelectionMode)
      {
        case SelectionMode.None:
          if (item.IsExcluded)
          {
            renderTarget.FillRectangle(Helpers.ToRectangleF(item.Rectangle), resources.ExculdedGridCellBrush);
          }
          break;
        case SelectionMode.Include:
          if (item.IsExcluded)
          {
            renderTarget.FillRectangle(Helpers.ToRectangleF(item.Rectangle), resources.SelectedIncludedGridCellBrush);
          }
          break;
        case SelectionMode.Exclude:
          if (item.IsExcluded)
          {
            renderTarget.FillRectangle(Helpers.ToRectangleF(item.Rectangle), resources.ExculdedGridCellBrush);
          }
          else
          {
            renderTarget.FillRectangle(Helpers.ToRectangleF(item.Rectangle), resources.SelectedExcludedGridCellBrush);
          }
          break;
        default:
          break;
      }
    }
  }
}
