/*
 * Chooses which tiles to request for a view at a given level, nearest to the view centre first,
 * and leaves out tiles with a negative row or column index.
 */
using System.Collections.Generic;
using System.Linq;
using BruTile;

namespace Garvanex.Maps.BruTile
{
    class FetchStrategy : IFetchStrategy
    {
        public IList<TileInfo> GetTilesWanted(ITileSchema schema, Extent extent, string levelId)
        {
            var tilesWanted = new List<TileInfo>();
            var unitsPerPixel = schema.Resolutions[levelId].UnitsPerPixel;
            // Keeps the level itself and all coarser levels, ordered from coarse to fine. Example:
            // resolutions 4, 2 and 1 with levelId at 2 give the keys for 4 and 2.
            var levels = schema.Resolutions.Where(k => unitsPerPixel <= k.Value.UnitsPerPixel).OrderByDescending(x => x.Value.UnitsPerPixel).Select(x => x.Key).ToList();
            foreach (var level in GetLevels(levels))
            {
                var tileInfos = schema.GetTileInfos(extent, level);
                var sorted = SortByPriority(tileInfos, extent.CenterX, extent.CenterY);
                foreach (var info in sorted)
                {
                    if (info.Index.Row >= 0 && info.Index.Col >= 0) tilesWanted.Add(info);
                }
            }
            return tilesWanted;
        }

        private static IEnumerable<string> GetLevels(IList<string> levels, int fastLevels = 0)
        {
            if (levels.Count == 0) yield break;

            // With the default fastLevels of 0, the pre-decrement gives -1, so this loop yields
            // nothing and only the last, finest level is returned.
            for (var i = 0; i < levels.Count - 1 && --fastLevels > 0; i++) yield return levels[i];
            yield return levels[levels.Count - 1];
        }

        private static IEnumerable<TileInfo> SortByPriority(IEnumerable<TileInfo> tiles, double centerX, double centerY)
        {
            // Sorts by the distance from each tile's centre to the view centre.
            return tiles.OrderBy(t => Distance(centerX, centerY, t.Extent.CenterX, t.Extent.CenterY));
        }

        public static double Distance(double x1, double y1, double x2, double y2)
        {
            return System.Math.Sqrt(System.Math.Pow(x1 - x2, 2) + System.Math.Pow(y1 - y2, 2));
        }
    }
}
