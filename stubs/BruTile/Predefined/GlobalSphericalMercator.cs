// Stand-in for BruTile's GlobalSphericalMercator: the world in spherical mercator metres (EPSG:3857),
// 256-pixel tiles, level z having 2^z by 2^z tiles; rows count from the bottom (TMS) unless told otherwise.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BruTile.Predefined
{
    public class GlobalSphericalMercator : ITileSchema
    {
        /// <summary>Half the earth's circumference at the equator, in metres (radius 6378137).</summary>
        public const double ScaleFactor = 20037508.342789244;
        public const int TileSize = 256;

        private readonly Dictionary<string, Resolution> _resolutions = new Dictionary<string, Resolution>();

        public GlobalSphericalMercator(int minZoomLevel = 0, int maxZoomLevel = 19, string name = null)
            : this(YAxis.TMS, minZoomLevel, maxZoomLevel, name)
        {
        }

        public GlobalSphericalMercator(YAxis yAxis, int maxZoomLevel, string name)
            : this(yAxis, 0, maxZoomLevel, name)
        {
        }

        public GlobalSphericalMercator(YAxis yAxis, int minZoomLevel, int maxZoomLevel, string name)
        {
            if (minZoomLevel < 0 || maxZoomLevel < minZoomLevel) throw new ArgumentException("Invalid zoom levels");

            YAxis = yAxis;
            Name = name ?? "GlobalSphericalMercator";
            Extent = new Extent(-ScaleFactor, -ScaleFactor, ScaleFactor, ScaleFactor);
            for (var z = minZoomLevel; z <= maxZoomLevel; z++)
            {
                var id = z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var count = 1 << z;
                _resolutions[id] = new Resolution(id, 2 * ScaleFactor / TileSize / count, TileSize, TileSize, count, count);
            }
        }

        public string Name { get; private set; }

        public Extent Extent { get; private set; }

        public YAxis YAxis { get; private set; }

        public IDictionary<string, Resolution> Resolutions
        {
            get { return _resolutions; }
        }

        public IEnumerable<TileInfo> GetTileInfos(Extent extent, double unitsPerPixel)
        {
            return GetTileInfos(extent, Utilities.GetNearestLevel(_resolutions, unitsPerPixel));
        }

        public IEnumerable<TileInfo> GetTileInfos(Extent extent, string levelId)
        {
            var resolution = _resolutions[levelId];
            if (!extent.Intersects(Extent)) return Enumerable.Empty<TileInfo>();

            var clipped = extent.Intersect(Extent);
            var tileWidth = resolution.TileWidth * resolution.UnitsPerPixel;
            var tileHeight = resolution.TileHeight * resolution.UnitsPerPixel;

            var firstCol = (int)Math.Floor((clipped.MinX - Extent.MinX) / tileWidth);
            var lastCol = (int)Math.Ceiling((clipped.MaxX - Extent.MinX) / tileWidth) - 1;
            // Rows counted from the bottom edge (TMS) or from the top edge (OSM).
            var firstRow = YAxis == YAxis.TMS
                ? (int)Math.Floor((clipped.MinY - Extent.MinY) / tileHeight)
                : (int)Math.Floor((Extent.MaxY - clipped.MaxY) / tileHeight);
            var lastRow = YAxis == YAxis.TMS
                ? (int)Math.Ceiling((clipped.MaxY - Extent.MinY) / tileHeight) - 1
                : (int)Math.Ceiling((Extent.MaxY - clipped.MinY) / tileHeight) - 1;

            firstCol = Math.Max(firstCol, 0);
            firstRow = Math.Max(firstRow, 0);
            lastCol = Math.Min(lastCol, resolution.MatrixWidth - 1);
            lastRow = Math.Min(lastRow, resolution.MatrixHeight - 1);

            var result = new List<TileInfo>();
            for (var col = firstCol; col <= lastCol; col++)
            {
                for (var row = firstRow; row <= lastRow; row++)
                {
                    var minX = Extent.MinX + col * tileWidth;
                    var minY = YAxis == YAxis.TMS ? Extent.MinY + row * tileHeight : Extent.MaxY - (row + 1) * tileHeight;
                    result.Add(new TileInfo
                    {
                        Index = new TileIndex(col, row, levelId),
                        Extent = new Extent(minX, minY, minX + tileWidth, minY + tileHeight)
                    });
                }
            }
            return result;
        }
    }
}
