/*
 * Pairs a tile's schema info with its raw image bytes.
 */
using BruTile;

namespace Garvanex.Maps.BruTile
{
    public class Tile
    {
        public TileInfo Info { get; set; }

        public byte[] Data { get; set; }
    }
}
