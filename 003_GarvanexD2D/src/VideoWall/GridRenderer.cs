/*
 * Draws a GridSceneItem's lines as dotted, one-unit-wide, aliased strokes using DottedGridBrush.
 * Layers other than Grid draw nothing.
 */
using SharpDX.Direct2D1;
using Brush = SharpDX.Direct2D1.Brush;

namespace Garvanex.D2D.VideoWall
{
    public class GridRenderer : VideoWallItemRenderer
    {
        public override void Render(RenderTarget renderTarget, VideoWallResources resources, IScene scene, ISceneItem sceneItem, VideoWallLayer enumLayer)
        {
            var layer = enumLayer.LayerType;

            switch (layer)
            {
                case VideoWallLayer.VideoWallLayerType.Grid:
                    {
                        DrawGrid(renderTarget, (GridSceneItem)sceneItem, resources);
                        break;
                    }
            }           
        }

        private void DrawGrid(RenderTarget renderTarget, GridSceneItem item, VideoWallResources resources)
        {
            using (var fac = renderTarget.Factory)
            {
                // The dotted stroke style is created and disposed on every call rather than
                // cached.
                using (var strokeStyle = new StrokeStyle(fac, new StrokeStyleProperties { DashStyle = DashStyle.Dot }))
                {
                    // Aliased mode is set for the lines and is not restored afterwards, so later
                    // drawing on this target inherits it.
                    renderTarget.AntialiasMode = AntialiasMode.Aliased;

                    foreach (var line in item.Lines)
                    {
                        renderTarget.DrawLine(line.Point1, line.Point2, resources.DottedGridBrush, 1, strokeStyle);
                    }
                }
            }
        }
    }
}
