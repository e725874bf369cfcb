/*
 * Result of one tile fetch: an error or a tile, a cancelled flag and a time span. Values are set
 * only through the constructor. OsmData ignores any result that has an error or no tile.
 */
using System;

namespace Garvanex.Maps.BruTile
{
    public class DataChangedEventArgs
    {
        public DataChangedEventArgs(Exception error, bool cancelled, Tile tile, TimeSpan span)
        {
            Error     = error;
            Cancelled = cancelled;
            Tile      = tile;
            Span      = span;
        }

        public TimeSpan Span
        {
            get;
            private set;
        }

        public Exception Error
        {
            get;
            private set;
        }

        public bool Cancelled
        {
            get;
            private set;
        }

        public Tile Tile
        {
            get;
            private set;
        }
    }
}
