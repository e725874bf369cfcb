namespace Garvanex.D2D.Maps
{
    using System;
    
    /// <summary>The graphics object selected event args.</summary>
    public class MapItemEvenArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="MapItemEvenArgs"/> class.</summary>
        /// <param name="mapItem">The item.</param>
        public MapItemEvenArgs(MapItem mapItem)
        {
            // The map item is set once here and cannot be changed afterwards.
            this.MapItem = mapItem;
        }

        /// <summary>Gets the item.</summary>
        public MapItem MapItem { get; private set; }
    }
}
