/*
 * Defines a mutable 2D vector with length, angle, normalization, scaling, arithmetic operators,
 * dot product and signed angle between two vectors. Point subtraction, Point.Offset and
 * Segment.Vector produce these vectors.
 */
using System;

namespace MobileRobot.LinearAlgebra
{
    public class Vector
    {

        #region Attributes

        private double _x;
        private double _y;

        public double X
        {
            get { return _x; }
            set { _x = value; }
        }
        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public double Length
        {
            get { return Math.Sqrt(_x * _x + _y * _y); }
        }

        public double Angle
        {
            get { return Math.Atan2(_y, _x); }
        }

        #endregion

        #region Constructors
        public Vector(double x, double y)
        {
            _x = x;
            _y = y;
        }

        public Vector(Point pA, Point pB)
        {
            _x = pB.X - pA.X;
            _y = pB.Y - pA.Y;
        }

        /// <summary>
        /// Builds a unit vector with x = sin and y = cos, so the angle is measured from the Y axis
        /// and not from X as in Angle.
        /// </summary>
        public Vector(double angle)
        {
            _x = Math.Sin(angle);
            _y = Math.Cos(angle);
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Scales in place to unit length; the division is skipped when the length is already
        /// exactly 1.
        /// </summary>
        public void Normalize()
        {
            double L = Length;
            if (L != 1)
            {
                _x = _x / L;
                _y = _y / L;
            }
        }

        public void Extend(double size)
        {
            _x *= size;
            _y *= size;
        }
        #endregion

        #region Operators

        public static Vector operator +(Vector vA, Vector vB)
        {
            return new Vector(vA.X + vB.X, vA.Y + vB.Y);
        }

        public static Vector operator -(Vector vA, Vector vB)
        {
            return new Vector(vA.X - vB.X, vA.Y - vB.Y);
        }

        /// <summary>
        /// The ! operator negates both components.
        /// </summary>
        public static Vector operator !(Vector v)
        {
            return new Vector(-v.X, -v.Y);
        }

        /// <summary>
        /// Returns a scaled copy, leaving v unchanged, unlike Extend.
        /// </summary>
        public static Vector operator *(Vector v, double d)
        {
            Vector v1 = new Vector(v.X, v.Y);
            v1.Extend(d);
            return v1;
        }

        public static double operator *(Vector v1, Vector v2)
        {
            return ScalarProduct(v1, v2);
        }
        #endregion

        public override string ToString()
        {
            // Formats with the current culture, unlike Point.ToString.
            return string.Format("V=({0};{1})",  _x, _y);
        }

        #region Methods

        public static double ScalarProduct(Vector v1, Vector v2)
        {
            return (v1.X * v2.X + v1.Y * v2.Y);
        }

        public static double GetAngle(Vector v1, Vector v2)
        {
            double scal = v1 * v2;
            double length = v1.Length * v2.Length;
            if (length == 0)
                return 0;
            // Clamps the cosine to [−1, 1] so rounding cannot push Acos outside its domain; the
            // result lies in [0, π].
            return Math.Acos(Math.Max(-1, Math.Min(1, scal / length)));
        }
        public static double GetAngleWithSign(Vector v1, Vector v2)
        {
            double angle = GetAngle(v1, v2);
            // The 2D cross product gives the sign: v1 = (1,0) and v2 = (0,1) give +1, so the
            // result is +π/2, positive when v2 is counter-clockwise from v1.
            double sin = v1.X * v2.Y - v1.Y * v2.X;
            if (sin >= 0)
                return angle;
            else
                return -angle;
        }
        #endregion
    }
}
