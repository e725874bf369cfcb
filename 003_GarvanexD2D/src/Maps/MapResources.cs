/*
 * Holds the Direct2D and DirectWrite objects used to draw maps: brushes, text formats, icon
 * bitmaps by key, and tile bitmaps by TileIndex. OnInitialize builds the device-dependent objects
 * against a render target, and OnRelease disposes the bitmaps and tiles. Each icon bitmap's source
 * is kept in _bitmapSources, which survives a release, so the next OnInitialize can rebuild every
 * bitmap. UpdateBitmaps keeps this set in step with a caller's desired sources. Tiles are created
 * lazily in GetTile from the slippy map cache and pruned by CleanupTiles. Updated events from the
 * slippy map data are forwarded through OnUpdated.
 */
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Utililities;
using Garvanex.D2D.BruTile;
using BruTile;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using D2D1Helper = ViewPortRendering.D2D1Helper;
using FontWeight = SharpDX.DirectWrite.FontWeight;
using TextAlignment = SharpDX.DirectWrite.TextAlignment;

namespace Garvanex.D2D.Maps
{
    public class MapResources : Resources
    {
        public static class ImageIds
        {
            public const string BackgroundImage = "BackgroundImage";
        }

        /// <summary>
        /// The colour is taken from a packed RGBA value, but its alpha is replaced with 0.8.
        /// </summary>
        public Color4 HandleSelectedBrushColor = new Color4(ColorBGRA.FromRgba(0xFFC4CBDB).ToColor3(), 0.8f);
        public Brush AttributionBackgroundBrush;
        public Brush AttributionTextBrush;
        public TextFormat AttributionTextFormat;
        public TextLayout AttributionTextLayout;
        public TextFormat DebugInfoTextFormat;
        public Brush DebugInfoTextBrush;

        public Color? BackColor;

        public Brush CameraSectorNormalBrush;
        public Brush CameraSectorWarnBrush;
        public Brush ControlBrush;
        public Brush DebugWarningBrush;
        public Brush HandleActiveBrush;
        public Brush HandleSelectedBrush;
        /// <summary>
        /// When WarnColor is null, CreateItemTitleWarnBrush falls back to black.
        /// </summary>
        public Color? WarnColor = new Color(ColorBGRA.FromRgba(0xFF0206C1).ToVector4());
        public TextFormat MapItemTitleFormat;
        public Brush TilePlaceHolderBrush;

        // Bitmaps
        readonly IDictionary<string, SharpDX.Direct2D1.Bitmap> _bitmaps = new SortedDictionary<string, SharpDX.Direct2D1.Bitmap>();
        /// <summary>
        /// Sources stay here after OnRelease so bitmaps can be recreated. A key may have a source
        /// but no bitmap when CreateBitmap returned null.
        /// </summary>
        readonly IDictionary<string, IBitmapSource> _bitmapSources = new SortedDictionary<string, IBitmapSource>();
        /// <summary>
        /// These tile bitmaps are owned here and disposed in CleanupTiles or OnRelease.
        /// SortedDictionary needs TileIndex to be ordered by the default comparer.
        /// </summary>
        readonly IDictionary<TileIndex, SharpDX.Direct2D1.Bitmap> _tiles = new SortedDictionary<TileIndex, SharpDX.Direct2D1.Bitmap>();

        public IDictionary<string, SharpDX.Direct2D1.Bitmap> Bitmaps
        {
            // This returns the live dictionary, so callers that add or remove entries directly
            // bypass _bitmapSources.
            get { return _bitmaps; }
        }

        // Slippy Map Data 
        private OsmData _slippyMapData;

        public OsmData SlippyMapData
        {
            get { return _slippyMapData; }
            set
            {
                // The handler is detached from the old data before switching, so the old instance
                // no longer drives OnUpdated. Assigning the same instance detaches and reattaches
                // it, leaving one subscription.
                if (_slippyMapData != null)
                {
                    _slippyMapData.Updated -= _slippyMapData_Updated;
                }

                _slippyMapData = value;

                if (_slippyMapData != null)
                {
                    _slippyMapData.Updated += _slippyMapData_Updated;
                }
            }
        }

        public void CleanupTiles(IList<TileIndex> preserve)
        {
            // The keys are copied with ToList because removing entries while enumerating the live
            // Keys collection would throw. Any tile not in preserve is disposed and removed.
            foreach (var tileIndex in _tiles.Keys.ToList())
            {
                if (!preserve.Contains(tileIndex))
                {
                    var bitmap = _tiles[tileIndex];
                    bitmap.Dispose();
                    _tiles.Remove(tileIndex);
                }
            }
        }

        public SharpDX.Direct2D1.Bitmap GetTile(TileIndex index, RenderTarget renderTarget)
        {
            SharpDX.Direct2D1.Bitmap bitmap;
            // A cache hit is returned without checking the render target. Tiles stay valid only
            // until OnRelease clears them.
            if (_tiles.TryGetValue(index, out bitmap) )
            {
                return bitmap;
            }

            var slippyMapData = _slippyMapData;

            if (slippyMapData == null)
            {
                // With no slippy data, no cache or no cached tile, the result is null. Nothing is
                // stored, so a later call tries again.
                return null;
            }

            var tileCache = slippyMapData.Cache;

            if (tileCache == null)
            {
                return null;
            }

            var tile = tileCache.Find(index);

            // get from cache 
            if (tile == null)
            {
                return null;
            }

            // The new bitmap is stored under its index, so later frames reuse it until it is
            // cleaned up.
            bitmap = new SharpDX.Direct2D1.Bitmap(D2D1Helper.CreateBitmap(renderTarget.NativePointer, tile.Data));
            _tiles.Add(index, bitmap);

            return bitmap;
        }

        /// <summary>
        /// Disposes and forgets the bitmap and its source. An unknown key changes nothing.
        /// </summary>
        public void RemoveBitmap(string key)
        {
            SharpDX.Direct2D1.Bitmap bitmap;

            if (Bitmaps.TryGetValue(key, out bitmap))
            {
                bitmap.Dispose();
                Bitmaps.Remove(key);
            }

            _bitmapSources.Remove(key);
        }

        /// <summary>
        /// Works in two passes. For example, with current keys {a,b} and requested {b,c}: a is
        /// removed, b is kept if its source is equal, and c is created. A null argument removes
        /// every bitmap.
        /// </summary>
        public void UpdateBitmaps(RenderTarget renderTarget, IDictionary<string, IBitmapSource> bitmapSources)
        {
            // Remove those not required 

            foreach (var key in _bitmapSources.Keys.ToList())
            {
                IBitmapSource value;

                if (bitmapSources == null || !bitmapSources.TryGetValue(key, out value))
                {
                    // RemoveBitmap changes _bitmapSources, which is why the loop walks a ToList
                    // copy of its keys.
                    RemoveBitmap(key);
                }
            }

            // Recreate or add 
            if (bitmapSources == null)
            {
                return;
            }

            foreach (var bitmapSource in bitmapSources)
            {
                LoadBitmap(bitmapSource.Key, bitmapSource.Value, renderTarget);
            }
        }

        public Brush CreateItemTitleWarnBrush(RenderTarget renderTarget)
        {
            // Title brush 
            var titleBrush = new SolidColorBrush(renderTarget, WarnColor.HasValue ? (Color4)WarnColor.Value : Color4.Black, new BrushProperties
            {
                Opacity = 1,
            });

            return titleBrush;
        }

        public Brush CreateItemTitleNormalBrush(RenderTarget renderTarget)
        {
            var titleBrush = new SolidColorBrush(renderTarget, Color4.Black);
            return titleBrush;
        }

        protected override void OnInitialize(RenderTarget renderTarget, SharpDX.DirectWrite.Factory directWriteFactory)
        {
            Add(ControlBrush = new SolidColorBrush(renderTarget, new Color4(ColorBGRA.FromRgba(0xFFC4CBDB).ToVector4())));
            Add(CameraSectorNormalBrush = new SolidColorBrush(renderTarget, new Color4(0f, 0.6784314f, 1f, 0.15f)));
            Add(CameraSectorWarnBrush = new SolidColorBrush(renderTarget, new Color4(1, 0, 0, 0.15f)));
            Add(HandleActiveBrush = new SolidColorBrush(renderTarget, new Color4(1.0f, 0f, 0.5f, 0.8f)));
            Add(HandleSelectedBrush = new SolidColorBrush(renderTarget, HandleSelectedBrushColor));
            
            Add(MapItemTitleFormat = new TextFormat(directWriteFactory, "Segoe UI", 10.0f)
            {
                TextAlignment = TextAlignment.Center
            });

            Add(DebugWarningBrush = new SolidColorBrush(renderTarget,
              new Color4(1.0f, 0f, 0.5f, 0.8f), new BrushProperties
              {
                  Opacity = 0.3f
              }));

            Add(TilePlaceHolderBrush = new SolidColorBrush(renderTarget, Color4.White, new BrushProperties
            {
                Opacity = 0.3f
            }));

            Add(AttributionTextFormat = new TextFormat(directWriteFactory, "Segoe UI", FontWeight.Normal,
                    SharpDX.DirectWrite.FontStyle.Normal, 12.0f)
            {
                TextAlignment = TextAlignment.Center,
                ParagraphAlignment = SharpDX.DirectWrite.ParagraphAlignment.Center
            });

            Add(AttributionTextBrush = new SolidColorBrush(renderTarget, Color4.White));

            Add(AttributionBackgroundBrush = new SolidColorBrush(renderTarget, Color4.Black, new BrushProperties
            {
                Opacity = 0.3f,
            }));

            // Layout used to size attribution.
            AttributionTextLayout = new SharpDX.DirectWrite.TextLayout(directWriteFactory
                , " " + GeoMap.Attribution.Text + " ", AttributionTextFormat, 1000, 1000);

            // Debug info 
            Add(DebugInfoTextFormat = new TextFormat(directWriteFactory, "Segoe UI", FontWeight.Normal,
                   SharpDX.DirectWrite.FontStyle.Normal, 12.0f)
            {
                TextAlignment = TextAlignment.Leading,
                ParagraphAlignment = SharpDX.DirectWrite.ParagraphAlignment.Near
            });

            Add(DebugInfoTextBrush = new SolidColorBrush(renderTarget, (Color4)Color.Red));

            // Build Bitmaps from sources
            foreach (var bitmapSource in _bitmapSources)
            {
                // Sources whose CreateBitmap returns null stay registered without a bitmap, so
                // LoadBitmap will try them again.
                var bitmap = bitmapSource.Value.CreateBitmap(renderTarget);
                if (bitmap != null)
                {
                    _bitmaps.Add(bitmapSource.Key, bitmap);
                }
            }
        }

        protected override void OnRelease()
        {
            // Clearing SlippyMapData first detaches its Updated handler. _bitmapSources is kept on
            // purpose so the next OnInitialize can rebuild the bitmaps.
            SlippyMapData = null;

            // Bitmaps
            foreach (var bitmap in _bitmaps)
            {
                bitmap.Value.Dispose();
            }

            _bitmaps.Clear();

            foreach (var bitmap in _tiles)
            {
                bitmap.Value.Dispose();
            }

            _tiles.Clear();

            base.OnRelease();
        }

        void _slippyMapData_Updated(object sender, System.EventArgs e)
        {
            // A slippy map data update is passed on as an update of these resources.
            OnUpdated();
        }

        void LoadBitmap(string key, IBitmapSource bitmapSource, RenderTarget renderTarget)
        {
            // See if it's currently loaded, and equal 
            IBitmapSource existingSource;
            if (_bitmapSources.TryGetValue(key, out existingSource))
            {
                // Skipped only when the source is equal and its bitmap exists. An equal source
                // whose bitmap failed is recreated.
                if (bitmapSource.Equals(existingSource) && Bitmaps.ContainsKey(key))
                {
                    return;
                }
            }

            // The old entry is removed first because Add throws on a duplicate key.
            RemoveBitmap(key);

            // load or recreate 
            var bitmap = bitmapSource.CreateBitmap(renderTarget);
            if (bitmap != null)
            {
                Bitmaps.Add(key, bitmap);
            }

            // The source is recorded even when no bitmap was made.
            _bitmapSources.Add(key, bitmapSource);
        }
    }
}
