using System;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>
    /// A map view: the coordinate at its centre and its zoom level.
    /// </summary>
    [Serializable]
    public struct GeoPosition
    {
        public GeoCoordinate Coordinate { get; set; }

        public double Zoom { get; set; }
    }
}
