using System;

namespace Garvanex.Infrastructure.MathUtils
{
    /// <summary>
    /// Class representing trigonometry functions for use in the Mercator projection.
    /// </summary>
    public static class Trigonometry
    {
        /// <summary>
        /// Conversion constant for converting radians to degrees.
        /// </summary>
        public static readonly double DEGREES_PER_RADIAN = 360.0 / (2 * Math.PI);

        /// <summary>
        /// Conversion constant for converting degrees to radians.
        /// </summary>
        public static readonly double RADIANS_PER_DEGREE = (2 * Math.PI) / 360.0;
        
        /// <summary>
        /// Compute the Gudermannian inverse
        /// </summary>
        /// <param name="latitude">latitude value</param>
        /// <returns>Gudermenian inverse</returns>
        public static double GudermannianInv(double latitude)
        {
            // Works on the absolute latitude and reapplies the sign, so the result is
            // odd-symmetric. Example: 45 gives about 0.8814, and ±90 gives an infinite result.
            double sign = Math.Sign(latitude);
            double sin = Math.Sin(latitude * RADIANS_PER_DEGREE * sign);
            return sign * (Math.Log((1.0 + sin) / (1.0 - sin)) / 2.0);
        }

        /// <summary>
        /// Compute the Gudermannian.
        /// </summary>
        /// <param name="y">y value</param>
        /// <returns>Gudermenian</returns>
        public static double Gudermannian(double y)
        {
            // Inverse of GudermannianInv, returning degrees. Example: 0.8814 gives about 45.
            return Math.Atan(Math.Sinh(y)) * DEGREES_PER_RADIAN;
        }

        /// <summary>
        /// Convert a value in degrees to radians.
        /// </summary>
        /// <param name="degree">Value in degrees.</param>
        /// <returns>Value in radians.</returns>
        public static double ConvertToRadian(double degree)
        {
            return RADIANS_PER_DEGREE * degree;
        }

        /// <summary>
        /// Convert a value in radians to degrees.
        /// </summary>
        /// <param name="radian">Value in radians.</param>
        /// <returns>Value in degrees.</returns>
        public static double ConvertoToDegree(double radian)
        {
            return radian * DEGREES_PER_RADIAN;
        }
    }
}
