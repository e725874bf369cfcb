/*
 * Draws a GridSceneItem, but only on the Grid layer; on other layers it draws nothing. It draws
 * every precomputed line with a dashed one-pixel stroke and the grid brush. It then draws a
 * two-pixel frame around the item's rectangle with the cell frame brush.
 */
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.LayoutTemplate
{
    public class GridRenderer : LayoutTemplateItemRenderer
    {
        public override void Render(RenderTarget renderTarget, LayoutTemplateResources resources, IScene scene, ISceneItem sceneItem, LayoutTemplateLayer enumLayer)
        {
            switch (enumLayer.LayerType)
            {
                case LayoutTemplateLayer.LayoutTemplateLayerType.Grid:
                    DrawGrid(renderTarget, (GridSceneItem)sceneItem, resources);
                    break;
            }
        }

        private void DrawGrid(RenderTarget renderTarget, GridSceneItem item, LayoutTemplateResources resources)
        {
            // Aliased mode keeps the one-pixel dashes sharp instead of smearing them across two
            // pixel rows.
            renderTarget.AntialiasMode = AntialiasMode.Aliased;
            using (var factory = renderTarget.Factory)
            {
                // A new dash style is built on each draw and released in the finally block, so a
                // failed draw call does not leak it.
                var dashSyle = new StrokeStyle(factory, new StrokeStyleProperties { DashStyle = DashStyle.Dash });
                try
                {
                    foreach (var line in item.Lines)
                    {
                        renderTarget.DrawLine(line.Point1, line.Point2, resources.DottedGridBrush, 1, dashSyle);
                    }
                    // The frame is drawn after the dashed lines so that it covers their ends at
                    // the outer edge.
                    renderTarget.DrawRectangle(item.Rectangle.ToRectangleF(), resources.CellFrameBrush, 2f);
                }
                finally
                {
                    dashSyle?.Dispose();
                }
            }
        }
    }
}
