/*
 * A longitude and latitude pair kept as a value with exact equality, whose two parts
 * ValueTypeTypeConverter shows and edits in property grids.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>
    /// A position on the earth in degrees: longitude (east positive) and latitude (north positive).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ValueTypeTypeConverter))]
    public struct GeoCoordinate : IEquatable<GeoCoordinate>
    {
        /// <summary>
        /// The call to this() is needed because a struct constructor must assign every
        /// auto-property's backing field before it may use the setters.
        /// </summary>
        public GeoCoordinate(double longitude, double latitude) : this()
        {
            Longitude = longitude;
            Latitude = latitude;
        }

        public double Longitude { get; set; }

        public double Latitude { get; set; }

        public bool Equals(GeoCoordinate other)
        {
            return Longitude.Equals(other.Longitude) && Latitude.Equals(other.Latitude);
        }

        public override bool Equals(object obj)
        {
            return obj is GeoCoordinate && Equals((GeoCoordinate)obj);
        }

        public override int GetHashCode()
        {
            // The multiplication by 397 before the xor makes (1, 2) and (2, 1) hash differently in
            // most cases.
            return (Longitude.GetHashCode() * 397) ^ Latitude.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}; {1}", Longitude, Latitude);
        }
    }
}
