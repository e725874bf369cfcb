/*
 * Immutable circle with a hit test. ContainsPoint compares the squared distance with the squared
 * radius, which avoids a square root. A point exactly on the edge counts as inside.
 */
using System.Windows;

namespace Garvanex.D2D
{
    public struct Circle
    {
        public readonly Point CenterPoint;
        public readonly double Radius;

        public Circle(Point centerPoint, double radius)
        {
            CenterPoint = centerPoint;
            Radius = radius;
        }

        public bool ContainsPoint(Point point)
        {
            var dist = new Vector(point.X - CenterPoint.X, point.Y - CenterPoint.Y);
            var therad = Radius;
            return (dist.LengthSquared <= (therad * therad));
        }
     }
}
