/*
 * Mutable ellipse holding a centre and separate X and Y radii. It does no geometry of its own.
 */
using System.Windows;

namespace Garvanex.D2D
{
    public struct Ellipse
    {
        public Point  Point;
        public double RadiusX;
        public double RadiusY;

        public Ellipse(Point center, double radiusX, double radiusY)
        {
            Point = center;
            RadiusX = radiusX;
            RadiusY = radiusY;
        }
    }
}
