/*
 * Mutable struct grouping a tile's extent, Direct2D bitmap, index, level, WPF rectangle and units
 * per pixel.
 */
using BruTile;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.Maps.GeoMap
{
    public struct TilePlaceholder
    {
        public Extent Extent;
        public Bitmap Image;
        public TileIndex Index;
        public string Level;
        public System.Windows.Rect Rect;
        public double UnitsPerPixel;
    }
}
