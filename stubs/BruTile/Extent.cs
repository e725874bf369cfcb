// Stand-in for BruTile's Extent: an axis-aligned rectangle in map units.
using System;

namespace BruTile
{
    public struct Extent : IEquatable<Extent>
    {
        private readonly double _minX;
        private readonly double _minY;
        private readonly double _maxX;
        private readonly double _maxY;

        public Extent(double minX, double minY, double maxX, double maxY)
        {
            if (minX > maxX || minY > maxY) throw new ArgumentException("min must not be greater than max");
            _minX = minX;
            _minY = minY;
            _maxX = maxX;
            _maxY = maxY;
        }

        public double MinX { get { return _minX; } }
        public double MinY { get { return _minY; } }
        public double MaxX { get { return _maxX; } }
        public double MaxY { get { return _maxY; } }
        public double Width { get { return _maxX - _minX; } }
        public double Height { get { return _maxY - _minY; } }
        public double CenterX { get { return (_minX + _maxX) / 2.0; } }
        public double CenterY { get { return (_minY + _maxY) / 2.0; } }

        /// <summary>
        /// Each test is strict, so extents that only share an edge do not intersect here; BruTile's
        /// Extent counts a shared edge as an intersection.
        /// </summary>
        public bool Intersects(Extent other)
        {
            return _minX < other._maxX && other._minX < _maxX && _minY < other._maxY && other._minY < _maxY;
        }

        public Extent Intersect(Extent other)
        {
            return new Extent(Math.Max(_minX, other._minX), Math.Max(_minY, other._minY),
                Math.Max(Math.Max(_minX, other._minX), Math.Min(_maxX, other._maxX)),
                Math.Max(Math.Max(_minY, other._minY), Math.Min(_maxY, other._maxY)));
        }

        public bool Equals(Extent other)
        {
            return _minX == other._minX && _minY == other._minY && _maxX == other._maxX && _maxY == other._maxY;
        }

        public override bool Equals(object obj)
        {
            return obj is Extent && Equals((Extent)obj);
        }

        public override int GetHashCode()
        {
            return _minX.GetHashCode() ^ (_minY.GetHashCode() * 7) ^ (_maxX.GetHashCode() * 13) ^ (_maxY.GetHashCode() * 31);
        }

        public static bool operator ==(Extent left, Extent right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Extent left, Extent right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3}", _minX, _minY, _maxX, _maxY);
        }
    }
}
