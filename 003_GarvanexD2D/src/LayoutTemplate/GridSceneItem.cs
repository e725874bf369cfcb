/*
 * Turns a Grid into drawable line segments. It uses the row and column counts from the scene data,
 * and the renderer draws the segments one by one.
 */
using SharpDX;

namespace Garvanex.D2D.LayoutTemplate
{
    public class GridSceneItem : Grid, ISceneItem
    {
        public readonly Line[] Lines;

        public GridSceneItem(Grid source, LayoutTemplateData sceneData)
            : base(source)
        {
            // The array holds one top edge, one left edge, one line per row and one per column, so
            // there are Height + Width + 2 slots. A 3×2 grid gets 7 lines.
            Lines = new Line[sceneData.GridSize.Height + sceneData.GridSize.Width + 2];
            var i = 0;
            Lines[i++] = new Line(0, 0, (float)source.Width, 0).Offset(source.Location.ToVector2());
            Lines[i++] = new Line(0, 0, 0, (float)source.Height).Offset(source.Location.ToVector2());
            // This is the spacing between horizontal lines, despite the x in its name. With Height
            // 300 and 3 rows it is 100, giving lines at y = 100, 200 and 300. The last one lies on
            // the bottom edge.
            var xStep = source.Height / sceneData.GridSize.Height;
            for (var j = 0; j < sceneData.GridSize.Height; j++)
            {
                // Every line gets the Location offset. With the grid at (0,0) the offset has no
                // effect.
                Lines[i++] = new Line(0, (float)(xStep * (j + 1)), (float)source.Width, (float)(xStep * (j + 1))).Offset(source.Location.ToVector2());
            }

            // This is the spacing between vertical lines. With Width 900 and 3 columns the lines
            // fall at x = 300, 600 and 900, and the last one closes the right side.
            var yStep = source.Width / sceneData.GridSize.Width;
            for (var j = 0; j < sceneData.GridSize.Width; j++)
            {
                Lines[i++] = new Line((float)(yStep * (j + 1)), 0, (float)(yStep * (j + 1)), (float)source.Height).Offset(source.Location.ToVector2());
            }
        }

        public bool IsDrawableOnLayer(ILayer layer)
        {
            return ((LayoutTemplateLayer)layer).LayerType == LayoutTemplateLayer.LayoutTemplateLayerType.Grid;
        }
    }
}
