// Stand-in for BruTile's MemoryCache: tiles kept in memory by index; when more than maxTiles are held,
// the least recently used ones are dropped down to minTiles (those keepTileInMemory names stay).
using System;
using System.Collections.Generic;
using System.Linq;

namespace BruTile.Cache
{
    public class MemoryCache<T>
    {
        private readonly object _syncRoot = new object();
        private readonly Dictionary<TileIndex, T> _bitmaps = new Dictionary<TileIndex, T>();
        private readonly Dictionary<TileIndex, long> _touched = new Dictionary<TileIndex, long>();
        private readonly Func<TileIndex, bool> _keepTileInMemory;
        private long _clock;

        public MemoryCache(int minTiles = 50, int maxTiles = 100, Func<TileIndex, bool> keepTileInMemory = null)
        {
            if (minTiles >= maxTiles) throw new ArgumentException("minTiles should be smaller than maxTiles");
            if (minTiles < 0) throw new ArgumentException("minTiles should be larger than zero");
            MinTiles = minTiles;
            MaxTiles = maxTiles;
            _keepTileInMemory = keepTileInMemory;
        }

        public int MinTiles { get; private set; }

        public int MaxTiles { get; private set; }

        public int TileCount
        {
            get { lock (_syncRoot) return _bitmaps.Count; }
        }

        public void Add(TileIndex index, T item)
        {
            lock (_syncRoot)
            {
                _bitmaps[index] = item;
                _touched[index] = ++_clock;
                if (_bitmaps.Count > MaxTiles) CleanUp();
            }
        }

        public void Remove(TileIndex index)
        {
            lock (_syncRoot)
            {
                if (!_bitmaps.ContainsKey(index)) return;
                var disposable = _bitmaps[index] as IDisposable;
                if (disposable != null) disposable.Dispose();
                _bitmaps.Remove(index);
                _touched.Remove(index);
            }
        }

        public T Find(TileIndex index)
        {
            lock (_syncRoot)
            {
                T item;
                if (!_bitmaps.TryGetValue(index, out item)) return default(T);
                _touched[index] = ++_clock;
                return item;
            }
        }

        public void Clear()
        {
            lock (_syncRoot)
            {
                foreach (var index in _bitmaps.Keys.ToList()) Remove(index);
            }
        }

        private void CleanUp()
        {
            var oldest = _touched.OrderBy(p => p.Value).Select(p => p.Key)
                .Where(i => _keepTileInMemory == null || !_keepTileInMemory(i)).ToList();
            foreach (var index in oldest)
            {
                if (_bitmaps.Count <= MinTiles) break;
                Remove(index);
            }
        }
    }
}
