/*
 * Precomputes the grid lines for a video wall from the item's size and the scene's GridSize. It
 * draws only on the Grid layer.
 */
using System;
using System.Windows;
using Garvanex.Data;
using Garvanex.Infrastructure;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.VideoWall
{
    public class GridSceneItem : Grid, ISceneItem
    {
        public readonly Line[] Lines;

        public GridSceneItem(Grid source, VideoWallData sceneData)
            : base(source)
        {
            // Two edge lines plus one line per row and one per column: a 3-column by 2-row grid on
            // 400 by 300 gives 7 lines, with horizontals at 150 and 300 and verticals at about
            // 133.3, 266.7 and 400.
            Lines = new Line[sceneData.GridSize.Height + sceneData.GridSize.Width + 2];
            int i = 0;
            // Top and left edges; the loops' last lines form the bottom and right edges.
            Lines[i++] = new Line(0, 0, (float)source.Width, 0).Offset(source.Location.ToVector2());
            Lines[i++] = new Line(0, 0, 0, (float)source.Height).Offset(source.Location.ToVector2());

            var horizontalWidth = source.Height / sceneData.GridSize.Height;
            for (int j = 0; j < sceneData.GridSize.Height; j++)
            {
                // Every line is shifted by the item's location, so a grid placed off the origin
                // moves with it.
                Lines[i++] = new Line(0, (float)(horizontalWidth * (j + 1)), (float)source.Width, (float)(horizontalWidth * (j + 1)))
                    .Offset(source.Location.ToVector2());
            }

            var verticalWidth = source.Width / sceneData.GridSize.Width;
            for (int j = 0; j < sceneData.GridSize.Width; j++)
            {
                Lines[i++] = new Line((float)(verticalWidth * (j + 1)), 0, (float)(verticalWidth * (j + 1)), (float)source.Height).Offset(source.Location.ToVector2());
            }
        }

        public Boolean IsDrawableOnLayer(ILayer layer)
        {
            // Casts the layer, so a non-VideoWallLayer throws InvalidCastException.
            return ((VideoWallLayer)layer).LayerType == VideoWallLayer.VideoWallLayerType.Grid;
        }
    }
}
