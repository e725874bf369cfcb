// Stand-in for BruTile's TileIndex: column, row and level id of one tile, ordered by level, column, row.
using System;

namespace BruTile
{
    public struct TileIndex : IComparable<TileIndex>, IComparable, IEquatable<TileIndex>
    {
        private readonly int _col;
        private readonly int _row;
        private readonly string _level;

        public TileIndex(int col, int row, string level)
        {
            _col = col;
            _row = row;
            _level = level;
        }

        public int Col { get { return _col; } }
        public int Row { get { return _row; } }
        public string Level { get { return _level; } }

        public int CompareTo(TileIndex other)
        {
            var c = string.CompareOrdinal(_level, other._level);
            if (c != 0) return c;
            if (_col != other._col) return _col < other._col ? -1 : 1;
            if (_row != other._row) return _row < other._row ? -1 : 1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            if (!(obj is TileIndex)) throw new ArgumentException("object is not a TileIndex");
            return CompareTo((TileIndex)obj);
        }

        public bool Equals(TileIndex other)
        {
            return _col == other._col && _row == other._row && _level == other._level;
        }

        public override bool Equals(object obj)
        {
            return obj is TileIndex && Equals((TileIndex)obj);
        }

        public override int GetHashCode()
        {
            return _col ^ (_row << 16) ^ (_level == null ? 0 : _level.GetHashCode());
        }

        public static bool operator ==(TileIndex left, TileIndex right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TileIndex left, TileIndex right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return string.Format("{0}/{1}/{2}", _level, _col, _row);
        }
    }
}
