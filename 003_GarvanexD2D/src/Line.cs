/*
 * Immutable pair of points forming a line segment. Offset moves the line by returning a new one,
 * so the original never changes.
 */
using SharpDX;

namespace Garvanex.D2D
{
    public struct Line
    {
        public readonly Vector2 Point1;
        public readonly Vector2 Point2;

        public Line(Vector2 point1, Vector2 point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public Line(float x1, float y1, float x2, float y2)
        {
            Point1 = new Vector2(x1, y1);
            Point2 = new Vector2(x2, y2);
        }

        public Line Offset(Vector2 point)
        {
            // Adds the vector to both ends. Offsetting (0,0)-(10,0) by (5,5) gives (5,5)-(15,5).
            return new Line(Point1 + point, Point2 + point);
        }
    }
}
