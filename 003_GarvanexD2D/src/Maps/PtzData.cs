/*
 * An immutable position X,Y with a zoom level. Equality compares all three doubles through
 * object.Equals, so the three Equals overloads agree with one another. The hash is built from the
 * same three fields, which keeps equal values hashing alike.
 */
using System;
using System.Globalization;
using System.Windows;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.D2D.Maps
{
    public struct PtzData: IEquatable<PtzData>
    {
        public readonly double X;
        public readonly double Y;
        public readonly double Zoom;

        #region C'tors

        public PtzData(Point vector, double zoom)
        {
            X = vector.X;
            Y = vector.Y;
            Zoom = zoom;
        }

        public PtzData(double x, double y, double zoom)
        {
            X = x;
            Y = y;
            Zoom = zoom;
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Taking the argument by ref avoids copying the struct; the other two overloads delegate
        /// here.
        /// </summary>
        public bool Equals(ref PtzData other)
        {
            // object.Equals on boxed doubles uses Double.Equals, so NaN fields compare equal to
            // each other, unlike with ==.
            return object.Equals(other.X, X) && object.Equals(other.Y, Y) && object.Equals(other.Zoom, Zoom);
        }

        public bool Equals(PtzData other)
        {
            return Equals(ref other);
        }

        public override bool Equals(object value)
        {
            if (!(value is PtzData))
            {
                return false;
            }

            var other = (PtzData)value;

            return Equals(ref other);
        }

        public override int GetHashCode()
        {
            return HashHelper.GetHashCode(X, Y, Zoom);
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // The output follows the current culture's number format, so the decimal separator
            // varies by machine.
            return string.Format(CultureInfo.CurrentCulture, "X:{0} Y:{1} Z:{2}", X, Y, Zoom);
        }

        #endregion
    }
}
