/*
 * Defines a mutable 2D point with double coordinates and an optional Parent link, together with
 * static distance and offset helpers and conversions to System.Drawing.PointF. Subtracting two
 * points gives a Vector, which connects points to the Vector type.
 */
using System;
using System.Drawing;

namespace MobileRobot.LinearAlgebra
{
    [Serializable()]
    public class Point
    {

        /// <summary>
        /// Set only through the three-argument constructor. CreateEnvelope uses it to link each
        /// generated point to the input vertex it came from.
        /// </summary>
        public Point Parent
        {
            get { return _parent; }
        }


        #region Point

        private double _x, _y;
        private Point _parent;

        public double X
        {
            get { return this._x; }
            set { _x = value; }
        }
        public double Y
        {
            get { return this._y; }
            set { _y = value; }
        }

        /// <summary>
        /// Single-precision views used when converting to PointF for drawing, so precision is lost
        /// beyond float range.
        /// </summary>
        public float FloatX
        {
            get { return (float)_x; }
        }
        public float FloatY
        {
            get { return (float)_y; }
        }

        public Point(double x, double y)
        {
            _x = x;
            _y = y;
            _parent = null;
        }
        public Point(double x, double y, Point parent)
        {
            _x = x;
            _y = y;
            _parent = parent;
        }

        public static double Distance(Point pA, Point pB)
        {

            double x = pB.X - pA.X;
            double y = pB.Y - pA.Y;

            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Moves from pA toward pB by the given distance, not by a fraction: from (0,0) toward
        /// (10,0) with offset 3, the result is (3,0). Offsets longer than the distance go past pB.
        /// </summary>
        public static Point Offset(Point pA, Point pB, double offset)
        {
            Vector vector = new Vector(pA, pB);
            vector.Normalize();
            vector.Extend(offset);

            return new Point(pA.X + vector.X, pA.Y + vector.Y);
        }
        public static Point Offset(Point p, Vector v)
        {
            return new Point(p.X + v.X, p.Y + v.Y);
        }

        /// <summary>
        /// Copies coordinates and keeps the same Parent reference.
        /// </summary>
        public Point Clone()
        {
            return new Point(_x, _y, _parent);
        }
        #endregion

        #region Operators

        /// <summary>
        /// Sum of coordinates returned as a Vector, not a Point.
        /// </summary>
        public static Vector operator +(Point pA, Point pB)
        {
            return new Vector(pA.X + pB.X, pA.Y + pB.Y);
        }

        /// <summary>
        /// Returns the vector from pB to pA, i.e. pA − pB componentwise.
        /// </summary>
        public static Vector operator -(Point pA, Point pB)
        {
            return new Vector(pB, pA);
        }

        #endregion

        #region Converters

        public static implicit operator PointF(Point p)
        {
            return PointConverter.FromPoint(p);
        }

        #endregion

        public override string ToString()
        { 
            // Always uses "." as the decimal separator, regardless of the current culture.
            return string.Format(Utils.NumberProvider, "X={0}; Y={1}", _x, _y);
        }
    }


    /// <summary>
    /// Converts between this Point and System.Drawing.PointF, one at a time or whole arrays.
    /// Conversion to PointF narrows to float; the Parent link is not carried over in either
    /// direction.
    /// </summary>
    public class PointConverter
    {
        #region Single point

        public static Point ToPoint(PointF p)
        {
            return new Point(p.X, p.Y);
        }

        public static PointF FromPoint(Point p)
        {
            return new PointF(p.FloatX, p.FloatY);
        }

        #endregion

        #region Arrays

        public static Point[] ToPoint(PointF[] ps)
        {
            return Array.ConvertAll<PointF, Point>(ps, new Converter<PointF, Point> (ToPoint));
        }

        public static PointF[] FromPoint(Point[] ps)
        {
            return Array.ConvertAll<Point, PointF>(ps, new Converter<Point, PointF>(FromPoint));
        }
        #endregion

    }
}
