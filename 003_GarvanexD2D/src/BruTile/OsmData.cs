/*
 * Keeps a map view supplied with web map tiles. Setting BaseUrl builds an HTTP tile source and
 * fetcher, and UpdateExtent records the visible extent and resolution. Both only store state and
 * start a 250 ms timer. On its next tick the handler stops the timer and passes the latest view to
 * the fetcher, so a burst of view changes leads to a single request. Each tile the fetcher
 * delivers goes into the memory cache exposed by Cache, and Updated is then raised. One lock
 * guards the URL, fetcher, view and timer, and Dispose drops the fetcher by clearing the URL.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows;
using BruTile;
using BruTile.Cache;
using BruTile.Predefined;
using BruTile.Web;
using Garvanex.Maps.BruTile;
using Timer = System.Timers.Timer;

namespace Garvanex.D2D.BruTile
{
    public class OsmData : IDisposable
    {
        /// <summary>
        /// Schema with zoom levels 0 to 18, shared by the tile source and by callers that compute
        /// extents against it.
        /// </summary>
        public static readonly ITileSchema TileSchema = new GlobalSphericalMercator(0, 18, null);

        private static readonly Attribution OpenStreetMapAttribution =
            new Attribution("© OpenStreetMap contributors", "http://www.openstreetmap.org/copyright");

        private readonly object _syncLock = new object();
        /// <summary>
        /// KeepTileInMemory returns false, so no tile is exempt from eviction once the cache passes
        /// its size limits.
        /// </summary>
        private readonly MemoryCache<Tile> _tileCache = new MemoryCache<Tile>(200, 300, KeepTileInMemory);
        private readonly Timer _timer;

        private string            _baseUrl;
        private volatile bool     _isDisposed;
        private Extent            _extent;
        private double            _unitsPerPixel;
        private Fetcher           _fetcher;
        private EventHandler      _updated;

        public OsmData()
        {
            // Stays off until BaseUrl or UpdateExtent starts it, and each tick stops it again.
            _timer = new Timer(250) { Enabled = false };
            _timer.Elapsed += _timer_Elapsed;
        }

        public event EventHandler Updated
        {
            add
            {
                // Lock-free add: if another thread swaps _updated between the read and
                // CompareExchange, the returned value differs from comparison and the combine is
                // retried on the fresh list.
                var previous = _updated;
                EventHandler comparison;
                do
                {
                    comparison = previous;
                    var value2 = (EventHandler)Delegate.Combine(comparison, value);
                    previous = Interlocked.CompareExchange(ref _updated, value2, comparison);
                } while (previous != comparison);
            }
            remove
            {
                var previous = _updated;
                EventHandler comparison;
                do
                {
                    comparison = previous;
                    var value2 = (EventHandler)Delegate.Remove(comparison, value);
                    previous = Interlocked.CompareExchange(ref _updated, value2, comparison);
                } while (previous != comparison);
            }
        }

        public string BaseUrl
        {
            get
            {
                return _baseUrl;
            }
            set
            {
                lock (_syncLock)
                {
                    // Setting the same URL again leaves the running fetcher alone.
                    if (_baseUrl == value) return;

                    if (_fetcher != null)
                    {
                        // The old fetcher is aborted and unsubscribed, so its late results no
                        // longer reach the cache under the new URL.
                        _fetcher.AbortFetch();
                        _fetcher.DataChanged -= _fetcher_DataChanged;
                        _fetcher = null;
                    }

                    _baseUrl = value;

                    // A null URL leaves no fetcher, and later timer ticks then do nothing; Dispose
                    // relies on this.
                    if (_baseUrl == null) return;

                    _fetcher = new Fetcher(GetTitleSource(_baseUrl), _tileCache);
                    _fetcher.DataChanged += _fetcher_DataChanged;

                    // The new fetcher gets the current view on the next timer tick.
                    _timer.Start();
                }
            }
        }

        public MemoryCache<Tile> Cache
        {
            get { return _tileCache; }
        }

        /// <summary>
        /// Maps the viewport centre into map units and scales the viewport size by extent/bounds.
        /// Example: with bounds 1000 wide, extent 40000 wide and viewport 500 wide, the result is
        /// 20000 wide around the mapped centre.
        /// </summary>
        public static Extent GetExtent(ISceneData data, Extent extent)
        {
            var center = new System.Windows.Point(data.ViewPort.X + data.ViewPort.Width / 2.0, data.ViewPort.Y + data.ViewPort.Height / 2.0);
            var phys1  = DataToMap(center, data.Bounds, extent);
            var size1  = data.ViewPort.Width * extent.Width / data.Bounds.Width;
            var size2  = data.ViewPort.Height * extent.Height / data.Bounds.Height;
            return new Extent(phys1.X - size1 * 0.5, phys1.Y - size2 * 0.5, phys1.X + size1 * 0.5, phys1.Y + size2 * 0.5);
        }

        /// <summary>
        /// Map units per screen pixel, taking the finer axis. Example: extent width 20000,
        /// ScaleVector.X 2 and viewport width 500 give 20000 / 1000 = 20.
        /// </summary>
        public static double GetUnits(ISceneData data, Extent extent)
        {
            var wRes = extent.Width / (data.ScaleVector.X * data.ViewPort.Width);
            var hRes = extent.Height / (data.ScaleVector.Y * data.ViewPort.Height);
            var res  = System.Math.Min(wRes, hRes);
            return res;
        }

        public static double GetUnits(ISceneData data, ITileSchema schema)
        {
            // First narrows the whole schema extent to the part the viewport shows, then applies
            // the same ratio as the overload above.
            var extent = GetExtent(data, schema.Extent);
            var wRes   = extent.Width / (data.ScaleVector.X * data.ViewPort.Width);
            var hRes   = extent.Height / (data.ScaleVector.Y * data.ViewPort.Height);
            var res    = System.Math.Min(wRes, hRes);
            return res;
        }

        public void Dispose()
        {
            lock (_syncLock)
            {
                if (_isDisposed) return;

                _isDisposed = true;

                // Re-enters the lock held here, which Monitor allows, and aborts the fetcher
                // through the setter.
                BaseUrl = null;

                _timer.Dispose();
            }
        }

        public void UpdateExtent(Extent extent, double unitsPerPixel)
        {
            lock (_syncLock)
            {
                // An unchanged view does not start a new fetch.
                if (_extent == extent && _unitsPerPixel == unitsPerPixel) return;

                _extent         = extent;
                _unitsPerPixel  = unitsPerPixel;
                _timer.Start();
            }
        }
        
        protected virtual void OnUpdated()
        {
            // Copies the delegate first, so a concurrent removal cannot null it between the check
            // and the call.
            var handler = _updated;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private static Point DataToMap(Point point, Rect bounds, Extent extent)
        {
            var center = HelpersD2D.Center(bounds);
            // Offset from the bounds centre, scaled to extent size, so the bounds centre maps to
            // (0,0).
            var x = (point.X - center.X) / bounds.Width * extent.Width;
            var y = (point.Y - center.Y) / bounds.Height * extent.Height;
            y *= -1; // y axes is inverted from data to map (bitmap)
            return new Point(x, y);
        }

        private static ITileSource GetTitleSource(string baseUrl)
        {
            // Template URL with zoom, column and row placeholders, spread over the subdomain names
            // a, b and c.
            return new HttpTileSource(TileSchema, baseUrl + "/{z}/{x}/{y}.png", new[] { "a", "b", "c" }, null, null, null, null,
                OpenStreetMapAttribution);
        }

        private static bool KeepTileInMemory(TileIndex arg)
        {
            return false;
        }

        private void _fetcher_DataChanged(object sender, DataChangedEventArgs e)
        {
            // Failed or empty fetches are dropped and do not raise Updated.
            if (e.Error != null || e.Tile == null) return;

            _tileCache.Add(e.Tile.Info.Index, e.Tile);
            OnUpdated();
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_syncLock)
            {
                // Stopped before fetching, so one tick serves all changes made since the timer was
                // started.
                _timer.Stop();
                if (_fetcher == null) return;

                _fetcher.ViewChanged(_extent, _unitsPerPixel);
            }
        }
    }
}
