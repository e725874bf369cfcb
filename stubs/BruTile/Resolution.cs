// Stand-in for BruTile's Resolution: one zoom level of a tile schema (map units per pixel, tile size, matrix size).
namespace BruTile
{
    public struct Resolution
    {
        public Resolution(string id, double unitsPerPixel, int tileWidth, int tileHeight, int matrixWidth, int matrixHeight)
        {
            Id = id;
            UnitsPerPixel = unitsPerPixel;
            TileWidth = tileWidth;
            TileHeight = tileHeight;
            MatrixWidth = matrixWidth;
            MatrixHeight = matrixHeight;
        }

        public string Id { get; private set; }

        public double UnitsPerPixel { get; private set; }

        public int TileWidth { get; private set; }

        public int TileHeight { get; private set; }

        public int MatrixWidth { get; private set; }

        public int MatrixHeight { get; private set; }
    }
}
