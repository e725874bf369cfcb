// Stand-in for BruTile's ITileSchema: the levels, extent and tile layout of a tile source.
using System.Collections.Generic;

namespace BruTile
{
    public interface ITileSchema
    {
        string Name { get; }

        Extent Extent { get; }

        YAxis YAxis { get; }

        IDictionary<string, Resolution> Resolutions { get; }

        IEnumerable<TileInfo> GetTileInfos(Extent extent, string levelId);

        IEnumerable<TileInfo> GetTileInfos(Extent extent, double unitsPerPixel);
    }
}
