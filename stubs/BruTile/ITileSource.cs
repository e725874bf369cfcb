// Stand-in for BruTile's ITileSource: a schema and the bytes of its tiles.
namespace BruTile
{
    public interface ITileSource
    {
        ITileSchema Schema { get; }

        string Name { get; }

        Attribution Attribution { get; }

        byte[] GetTile(TileInfo tileInfo);
    }
}
