/*
 * Holds the map tiles to draw for the current view as TilePlaceholder entries. Each entry carries
 * a tile index, map extent, level, resolution and a rectangle in scene coordinates. Compute builds
 * a fresh copy for each frame from the scene's geographic state. GetTiles lists the tiles of
 * another level that cover one placeholder, which the renderer uses for fallback images, and
 * ExtentToRect maps tile-schema extents onto the scene bounds.
 */
namespace Garvanex.D2D.Maps.GeoMap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using Garvanex.D2D.BruTile;

    using global::BruTile;

    /// <summary>
    ///     The slippy map.
    /// </summary>
    public class SlippyMap : MapItem, ISceneItem
    {
        /// <summary>The tiles.</summary>
        public IList<TilePlaceholder> Tiles;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SlippyMap" /> class.
        /// </summary>
        public SlippyMap()
        {
            // The map background cannot be selected, although HitTest still covers the whole
            // scene.
            IsSelectable = false;
        }

        public SlippyMap(SlippyMap other) : base(other)
        {
        }

        /// <summary>Is drawable.</summary>
        /// <param name="layer">Layer</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool IsDrawableOnLayer(ILayer layer)
        {
            return ((MapLayer)layer).LayerType == MapLayer.MapLayerType.SlippyMap;
        }

        public override object Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the same Tiles list.
            return MemberwiseClone();
        }

        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            // Compute leaves this instance unchanged; the returned copy gets its own new Tiles
            // list.
            var item = new SlippyMap(this);

            var geomapData = (GeoMapData)sceneData;
            var schema = GeoMapData.TileSchema;

            var extent = OsmData.GetExtent(geomapData, schema.Extent);
            var units = OsmData.GetUnits(sceneData, extent);
            // The level whose resolution is nearest the view's units per pixel supplies the
            // resolution recorded on every tile.
            var level = Utilities.GetNearestLevel(schema.Resolutions, units);

            var unitsPerPixel = schema.Resolutions[level].UnitsPerPixel;

            // Tile infos are requested for the view's own units rather than for the snapped
            // level's resolution.
            var tileInfos = schema.GetTileInfos(extent, units);

            item.Tiles = new List<TilePlaceholder>();
            
            foreach (var tileInfo in tileInfos)
            {
                var rect = ExtentToRect(tileInfo.Extent, geomapData.Bounds, schema);

                var tilePlaceholder = new TilePlaceholder
                                          {
                                              Index = tileInfo.Index,
                                              Extent = tileInfo.Extent,
                                              Rect = rect,
                                              UnitsPerPixel = unitsPerPixel,
                                              Level = level
                                          };

                item.Tiles.Add(tilePlaceholder);
            }

            return item;
        }

        /// <summary>
        /// Lists the tiles of the given level that cover the given tile's extent. A coarser level
        /// yields the tile containing it, and a finer level yields the tiles inside it.
        /// </summary>
        public static IList<TilePlaceholder> GetTiles(
            TilePlaceholder tile, 
            System.Windows.Rect extentBounds, 
            string level)
        {
            var res = GeoMapData.TileSchema.Resolutions[level].UnitsPerPixel;
            var tileInfos = GeoMapData.TileSchema.GetTileInfos(tile.Extent, res).ToList();
            var result = new List<TilePlaceholder>();

            foreach (var tileInfo in tileInfos)
            {
                var rect = ExtentToRect(tileInfo.Extent, extentBounds, GeoMapData.TileSchema);

                tile = new TilePlaceholder
                           {
                               Index = tileInfo.Index,
                               Extent = tileInfo.Extent,
                               Rect = rect,
                               UnitsPerPixel = res,
                               Level = level
                           };

                result.Add(tile);
            }

            return result;
        }

        public override bool HitTest(ISceneData sceneData, Point point)
        {
            // Any point inside the scene bounds counts as a hit.
            return sceneData.Bounds.Contains(point);
        }

        /// <summary>The extent to rect.</summary>
        /// <param name="extent">The extent.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="schema">The schema.</param>
        /// <returns>The <see cref="Rect"/>.</returns>
        private static Rect ExtentToRect(Extent extent, Rect bounds, ITileSchema schema)
        {
            // Extent coordinates are scaled by the bounds size divided by the schema extent size.
            // For example, bounds 1024 wide over a schema extent 2,048,000 wide give 0.0005 per
            // unit.
            var minX = extent.MinX * (bounds.Width / schema.Extent.Width);
            var minY = extent.MinY * (bounds.Height / schema.Extent.Height);
            var maxX = extent.MaxX * (bounds.Width / schema.Extent.Width);
            var maxY = extent.MaxY * (bounds.Height / schema.Extent.Height);

            // Y is negated because schema Y grows upward while scene Y grows downward. The rect is
            // then offset so the schema origin lands at the centre of the bounds.
            var rect = new Rect(new Point(minX, -maxY), new Point(maxX, -minY));
            rect.Offset(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);

            return rect;
        }
    }
}
