/*
 * Holds a line segment between two Point references and derives its midpoint, direction vector,
 * angle and length on demand. CollisionDetection and Polygon.Sides build on it.
 */
namespace MobileRobot.LinearAlgebra
{
    public class Segment
    {
        private Point _pointA, _pointB;

        public Point PointA
        {
            get { return _pointA; }
            set { _pointA = value; }
        }
        public Point PointB
        {
            get { return _pointB; }
            set { _pointB = value; }
        }

        public Point Center
        {
            get { return new Point((_pointA.X + _pointB.X) / 2, (_pointA.Y + _pointB.Y) / 2); }
        }
        public Vector Vector
        {
            get { return new Vector(_pointA, _pointB); }
        }
        /// <summary>
        /// Direction from PointA to PointB as Math.Atan2, in the range −π to π.
        /// </summary>
        public double Angle
        {
            get { return this.Vector.Angle; }
        }

        public double Length
        {
            get { return Point.Distance(_pointA, _pointB); }
        }

        /// <summary>
        /// Stores the given Point objects themselves, so later changes to them show up in the
        /// segment.
        /// </summary>
        public Segment(Point pointA, Point pointB)
        {
            _pointA = pointA;
            _pointB = pointB;
        }
        public Segment(double x1, double y1, double x2, double y2)
        {
            _pointA = new Point(x1, y1);
            _pointB = new Point(x2, y2);
        }

    }
}
