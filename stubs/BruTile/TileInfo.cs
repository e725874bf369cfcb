// Stand-in for BruTile's TileInfo: a tile's index and its extent in map units.
namespace BruTile
{
    public class TileInfo
    {
        public TileIndex Index { get; set; }

        public Extent Extent { get; set; }
    }
}
