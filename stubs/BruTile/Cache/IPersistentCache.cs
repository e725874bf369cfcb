// Stand-in for BruTile's IPersistentCache: a store of tile data that outlives the process.
namespace BruTile.Cache
{
    public interface IPersistentCache<T>
    {
        void Add(TileIndex index, T tile);

        void Remove(TileIndex index);

        T Find(TileIndex index);
    }
}
