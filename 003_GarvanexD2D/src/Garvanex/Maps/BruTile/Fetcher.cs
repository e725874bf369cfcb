using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using BruTile;
using BruTile.Cache;

namespace Garvanex.Maps.BruTile
{
    /// <summary>
    /// Fetches the tiles of the latest view on a worker thread, nearest the view centre first,
    /// skipping tiles already cached or already being fetched, and reports each result through
    /// DataChanged. A new view or AbortFetch drops the tiles of the previous view not yet fetched.
    /// </summary>
    public class Fetcher
    {
        /// <summary>
        /// At most this many fetch loops run at once; fewer when fewer tiles are wanted.
        /// </summary>
        private const int MaxThreads = 4;

        private readonly object _syncLock = new object();
        private readonly ITileSource _tileSource;
        private readonly MemoryCache<Tile> _memoryCache;
        private readonly IFetchStrategy _strategy = new FetchStrategy();
        private readonly HashSet<TileIndex> _tilesInProgress = new HashSet<TileIndex>();
        private readonly Queue<TileInfo> _tilesWanted = new Queue<TileInfo>();
        private int _threadCount;
        /// <summary>
        /// Bumped by every new view and by AbortFetch; a loop compares it with the value it saw on
        /// dequeue.
        /// </summary>
        private int _generation;

        public Fetcher(ITileSource tileSource, MemoryCache<Tile> memoryCache)
        {
            if (tileSource == null) throw new ArgumentNullException("tileSource");
            if (memoryCache == null) throw new ArgumentNullException("memoryCache");

            _tileSource = tileSource;
            _memoryCache = memoryCache;
        }

        public event DataChangedEventHandler DataChanged;

        public void ViewChanged(Extent extent, double resolution)
        {
            var schema = _tileSource.Schema;
            var level = global::BruTile.Utilities.GetNearestLevel(schema.Resolutions, resolution);
            var wanted = _strategy.GetTilesWanted(schema, extent, level);

            lock (_syncLock)
            {
                // The bump and the clear come before the refill, so loops still fetching the old
                // view's tiles see the change.
                _generation++;
                _tilesWanted.Clear();
                foreach (var info in wanted)
                {
                    // A tile being fetched is not queued again, so no tile is downloaded twice at
                    // once.
                    if (_tilesInProgress.Contains(info.Index)) continue;
                    if (_memoryCache.Find(info.Index) != null) continue;
                    _tilesWanted.Enqueue(info);
                }
                StartThreads();
            }
        }

        public void AbortFetch()
        {
            lock (_syncLock)
            {
                _generation++;
                _tilesWanted.Clear();
            }
        }

        protected virtual void OnDataChanged(DataChangedEventArgs e)
        {
            // The local copy keeps a handler removed on another thread from turning null between
            // check and call; handlers run on a pool thread.
            var handler = DataChanged;
            if (handler != null) handler(this, e);
        }

        private void StartThreads()
        {
            // With 10 tiles wanted and 1 loop running, 3 more start; with 2 tiles and none
            // running, 2 start.
            while (_threadCount < MaxThreads && _threadCount < _tilesWanted.Count)
            {
                _threadCount++;
                ThreadPool.QueueUserWorkItem(FetchLoop);
            }
        }

        private void FetchLoop(object state)
        {
            while (true)
            {
                TileInfo info;
                int generation;
                lock (_syncLock)
                {
                    if (_tilesWanted.Count == 0)
                    {
                        // Decremented under the same lock that saw the queue empty, so a later
                        // ViewChanged sees the lower count and starts a new loop.
                        _threadCount--;
                        return;
                    }
                    info = _tilesWanted.Dequeue();
                    // Marked before the download, so a ViewChanged during it does not queue the
                    // tile again.
                    _tilesInProgress.Add(info.Index);
                    generation = _generation;
                }

                var watch = Stopwatch.StartNew();
                Tile tile = null;
                Exception error = null;
                try
                {
                    // Fetched outside the lock, so other loops and ViewChanged are not held up by
                    // the download.
                    tile = new Tile { Info = info, Data = _tileSource.GetTile(info) };
                }
                catch (Exception ex)
                {
                    // A failure is reported, not thrown; an escaping exception would end the loop
                    // without decrementing _threadCount.
                    error = ex;
                }

                bool cancelled;
                lock (_syncLock)
                {
                    _tilesInProgress.Remove(info.Index);
                    // Cancelled when the view changed since the dequeue and the new view did not
                    // queue this tile.
                    cancelled = generation != _generation && !_tilesWanted.Contains(info);
                }

                // A result of an earlier view is still reported, so the tile is not fetched again.
                OnDataChanged(new DataChangedEventArgs(error, cancelled, error == null ? tile : null, watch.Elapsed));
            }
        }
    }
}
