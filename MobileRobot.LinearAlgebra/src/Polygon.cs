/*
 * Represents a closed polygon as an ordered list of Point references, with the last vertex joined
 * back to the first. It exposes the IList interface, derived bounding-box values and sides, and
 * in-place transforms. Static factories build regular shapes, and CreateEnvelope builds an outline
 * offset around a polygon. Most geometry goes through CollisionDetection and Utils.ArrayOffset for
 * wrap-around indexing. Bounds, center and sides are recomputed on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MobileRobot.LinearAlgebra
{
    [Serializable()]
    public class Polygon : IList<Point>
    {
        #region Attributes
        
        private List<Point> _points;

        public Point[] Points
        {
            // A new array each call, but it holds the same Point objects, so changing an element's
            // X or Y changes the polygon.
            get { return _points.ToArray(); }
        }

        public PointF[] SystemPoints
        {
            get { return PointConverter.FromPoint(Points); }
        }

        /// <summary>
        /// Builds a new GraphicsPath on each access from the float-converted vertices.
        /// </summary>
        public GraphicsPath GraphicsPath
        {
            get { 
                GraphicsPath path = new GraphicsPath();
                path.AddPolygon(SystemPoints);
                return path; 
            }
        }

        /// <summary>
        /// One segment per vertex; side i runs from vertex i to vertex i+1, and the last side wraps
        /// to vertex 0. Endpoints are the polygon's own Point objects, not copies.
        /// </summary>
        public Segment[] Sides
        {
            get
            {
                Segment[] returnedSegments = new Segment[Count];
                for (int i = 0; i < returnedSegments.Length; i++)
                {
                    Point p1 = _points[Utils.ArrayOffset(i, Count, 0)];
                    Point p2 = _points[Utils.ArrayOffset(i, Count, 1)];
                    returnedSegments[i] = new Segment(p1, p2);
                }

                return returnedSegments;
            }
        }

        public double DiagonalLength
        {
            get { return Math.Sqrt(Math.Pow(Width, 2) + Math.Pow(Height, 2)); }
        }

        public double MinX
        {
            get
            {
                // An empty polygon reports 0 for all four bounds, so its center, width and height
                // are also 0.
                if (Count > 0)
                {
                    double min = _points[0].X;
                    for(int i = 1; i < _points.Count; i++)
                         if (_points[i].X < min) min = _points[i].X;
                    return min;
                }
                return 0;
            }
        }
        public double MaxX
        {
            get 
            {
                if (Count > 0)
                {
                    double max = _points[0].X;
                    for (int i = 1; i < _points.Count; i++)
                        if (_points[i].X > max) max = _points[i].X;
                    return max;
                }
                return 0;
            }
        }
        public double MinY
        {
            get 
            {
                if (Count > 0)
                {
                    double min = _points[0].Y;
                    for(int i = 1; i < _points.Count; i++)
                        if (_points[i].Y < min) min = _points[i].Y;
                    return min;
                }
                return 0;
            }
        }
        public double MaxY
        {
            get 
            {
                if (Count > 0)
                {
                    double max = _points[0].Y;
                    for (int i = 1; i < _points.Count; i++)
                        if (_points[i].Y > max) max = _points[i].Y;
                    return max;
                }
                return 0;
            }
        }

        /// <summary>
        /// Center of the bounding box, not the centroid of the vertices.
        /// </summary>
        public Point Center
        {
            get { return new Point(CenterX, CenterY); }
        }

        public double CenterX
        {
            get { return (MaxX + MinX) / 2; }
        }
        public double CenterY
        {
            get { return (MaxY + MinY) / 2; }
        }

        public double Width
        {
            get { return this.MaxX - this.MinX; }
        }
        public double Height
        {
            get { return this.MaxY - this.MinY; }
        }
        #endregion

        #region Constructors

        public Polygon()
        {
            _points = new List<Point>();
        }

        /// <summary>
        /// Each input point is cloned, so later changes to the source points do not affect this
        /// polygon.
        /// </summary>
        public Polygon(IEnumerable<Point> points)
            : this()
        {
            foreach (Point point in points)
            {
                Add(point.Clone());
            }
        }

        

        #endregion

        #region Methods
        public void Reverse()
        {
            _points.Reverse();
        }
        /// <summary>
        /// Splits each side into ceil(length / maxLength) equal parts. A side of length 10 with
        /// maxLength 4 gives 3 parts, adding points at 3.33 and 6.67 after its start. Original
        /// vertices are added by reference and not cloned.
        /// </summary>
        public static Polygon SeparateLongSides(Polygon polygon, double maxLength)
        {
            Polygon result_polygon = new Polygon();

            foreach (Segment side in polygon.Sides)
            {
                double segmentLength = Point.Distance(side.PointA, side.PointB);
                int separations = (int)Math.Ceiling(segmentLength / maxLength);

                result_polygon.Add(side.PointA);
                if (separations > 1)
                    for (int i = 1; i < separations; i++)
                    {
                        Point newPoint = Point.Offset(side.PointA, side.PointB, segmentLength / separations * i);
                        result_polygon.Add(newPoint);
                    }
            }
            return result_polygon;
        }
        #region PathPlanning
        /// <summary>
        /// Offsets every vertex by indent and returns a new polygon; the array overload does the
        /// work. A negative indent swaps which vertices get a single point and which get an arc,
        /// and reverses the arc direction.
        /// </summary>
        public static Polygon CreateEnvelope(Polygon polygon, double indent)
        {
            return new Polygon(CreateEnvelope(polygon.Points, indent));
        }
        public static PointF[] CreateEnvelope(PointF[] ps, double indent)
        {
            Point[] p = PointConverter.ToPoint(ps);
            return PointConverter.FromPoint(CreateEnvelope(p, indent));
        }
        /// <summary>
        /// For each vertex, computes unit vectors toward its previous and next neighbours and the
        /// turn angle between them. A vertex lying inside the polygon formed without it gets one
        /// offset point on the angle bisector. Any other vertex gets an arc of points at distance
        /// indent around it. Every output point has its source vertex as Parent.
        /// </summary>
        public static Point[] CreateEnvelope(Point[] ps, double indent)
        {
            List<Point> result = new List<Point>();
            Point[] vt = new Point[6];

            double dxA, dyA, dxB, dyB, dA, dB;

            for (int i = 0; i < ps.Length; i++)
            {
                vt[0] = ps[Utils.ArrayOffset(i, ps.Length, -1)];
                vt[1] = ps[Utils.ArrayOffset(i, ps.Length, 0)];
                vt[2] = ps[Utils.ArrayOffset(i, ps.Length, 1)];

                bool isPointToCover = false;
                // The copy clones the points, so removing vertex i does not touch ps.
                Polygon newPolygon = new Polygon(ps);
                newPolygon.RemoveAt(i);
                isPointToCover = CollisionDetection.IntersectPointPolygon(new Point(ps[i].X, ps[i].Y), newPolygon);

                dxA = vt[0].X - vt[1].X;
                dyA = vt[0].Y - vt[1].Y;

                dxB = vt[2].X - vt[1].X;
                dyB = vt[2].Y - vt[1].Y;

                dA = Math.Sqrt(dxA * dxA + dyA * dyA);
                dB = Math.Sqrt(dxB * dxB + dyB * dyB);

                dxA /= dA;
                dyA /= dA;
                dxB /= dB;
                dyB /= dB;

                // π minus the angle between the two edges; this equals 0 for a straight run and
                // approaches π for a sharp spike.
                double angleBetween = Math.PI - Math.Acos(dxA * dxB + dyA * dyB);
                double angleToCos = Math.Acos(dxA) - (Math.PI / 2f);

                if (dyA > 0)
                    angleToCos = Math.PI - angleToCos;

                if (indent < 0)
                {
                    angleBetween = -angleBetween;
                    isPointToCover = !isPointToCover;
                }

                double xP, yP;

                if (isPointToCover)
                {
                    // Pushes the point out along the bisector by indent / cos(half angle), so that
                    // it stays at distance indent from both edges.
                    double otB = (indent / (Math.Cos(Math.Abs(angleBetween) / 2)));
                    xP = vt[1].X + otB * Math.Cos(-angleToCos - angleBetween / 2);
                    yP = vt[1].Y + otB * Math.Sin(-angleToCos - angleBetween / 2);
                    result.Add(new Point(xP, yP, ps[i]));
                }
                else
                {
                    // About three arc steps per radian, at least 1: a turn of π/2 (about 1.571)
                    // gives m = 4 and 5 points spaced about 0.393 rad apart.
                    int m = ((int)(angleBetween * 3) == 0) ? 1 : (int)(Math.Abs(angleBetween) * 3);
                    double dAngle = angleBetween / m;
                    for (int j = 0; j <= m; j++)
                    {
                        xP = vt[1].X + indent * (float)Math.Cos((j * dAngle) - angleToCos);
                        yP = vt[1].Y + indent * (float)Math.Sin((j * dAngle) - angleToCos);
                        result.Add(new Point(xP, yP, ps[i]));
                    }
                }

            }

            return result.ToArray();
        }
        #endregion
        #region Predefined polygons

        /// <summary>
        /// Places count vertices on a circle of the given radius around p, spaced 2π / count apart,
        /// starting at startAngle and going counter-clockwise in y-up coordinates.
        /// </summary>
        public static Polygon CreatePolygonFromPoint(Point p, int count, double radius, double startAngle)
        {
            double angle = Math.PI / count * 2;
            double currentAngle = startAngle;

            Polygon temp = new Polygon();

            for (int i = 0; i < count; i++)
                temp.Add(p.X + radius * Math.Cos(currentAngle + i * angle), p.Y + radius * Math.Sin(currentAngle + i * angle));

            return temp;
        }

        public static Polygon MakeTriangle(double sideLength)
        {
            // Circumradius of an equilateral triangle: side 2 gives R = 1 / sin(60°) ≈ 1.155.
            double R = sideLength / 2 / Math.Sin(Math.PI / 3);
            return CreatePolygonFromPoint(new Point(0, 0), 3, R, Math.PI / 6);
        }
        public static Polygon MakeSquare(double sideLength)
        {
            // Half the diagonal, side / √2. With a start of π/4, side 2 puts the vertices at (±1,
            // ±1).
            double R = Math.Sqrt(Math.Pow(sideLength, 2) / 2);
            return CreatePolygonFromPoint(new Point(0, 0), 4, R, Math.PI / 4);
        }
        public static Polygon MakeNGon(double radius, int sides)
        {
            return CreatePolygonFromPoint(new Point(0, 0), sides, radius, Math.PI / sides / 2);
        }
        public static Polygon MakeCircle(double radius)
        {
            return CreatePolygonFromPoint(new Point(0, 0), 24, radius, 0);
        }
        /// <summary>
        /// Builds 2·sides points on one circle, then pulls every even-indexed point radius/2 toward
        /// the bounding-box center to form the inner corners. It updates X and Y in place on the
        /// existing Point objects.
        /// </summary>
        public static Polygon MakeStar(double radius, int sides)
        {
            Polygon star = CreatePolygonFromPoint(new Point(0, 0), sides * 2, radius, Math.PI / sides / 2);
            Point centroid = star.Center;
            for (int i = 0; i < star.Count; i++)
                if (i % 2 == 0)
                {
                    Point point = Point.Offset(star[i], centroid, radius / 2);
                    star[i].X = point.X;
                    star[i].Y = point.Y;
                }
            return star;
        }

        #endregion
        #endregion
        #region IList Members

        public int IndexOf(Point item)
        {
            return _points.IndexOf(item);
        }

        public void Insert(int index, Point item)
        {
            _points.Insert(index, item);
        }

        public void Insert(int index, double x, double y)
        {
            _points.Insert(index, new Point(x, y));
        }

        public void RemoveAt(int index)
        {
            _points.RemoveAt(index);
        }

        public Point this[int index]
        {
            get
            {
                return _points[index];
            }
            set
            {
                _points[index] = value;
            }
        }
        /// <summary>
        /// Scales about the origin, not the center. It works through Points because that array
        /// holds the live Point objects.
        /// </summary>
        public void Zoom(double zx, double zy)
        {
            for (int i = 0; i < Count; i++)
            {
                Points[i].X *= zx;
                Points[i].Y *= zy;
            }
        }
        public void Move(double dx, double dy)
        {
            for (int i = 0; i < Count; i++)
            {
                Points[i].X += dx;
                Points[i].Y += dy;
            }
        }

        /// <summary>
        /// Translates the polygon so that its bounding-box center lands on p.
        /// </summary>
        public void MoveTo(Point p)
        {
            Move(p.X - CenterX, p.Y - CenterY);
        }
        public void MoveTo(double x, double y)
        {
            Move(x - CenterX, y - CenterY);
        }

        /// <summary>
        /// Standard counter-clockwise rotation about center (in y-up coordinates), applied in place
        /// to each vertex.
        /// </summary>
        public void Rotate(Point center, double angle)
        {
            for (int i = 0; i < Count; i++)
            {
                double x = _points[i].X - center.X;
                double y = _points[i].Y - center.Y;

                _points[i].X = center.X + Math.Cos(angle) * x - Math.Sin(angle) * y;
                _points[i].Y = center.Y + Math.Sin(angle) * x + Math.Cos(angle) * y;
            }

        }
        public void Rotate(double angle)
        {
            // Center is computed once before the loop, so the pivot stays fixed while the vertices
            // move.
            this.Rotate(Center, angle);
        }

        /// <summary>
        /// Copies coordinates only; the new points have no Parent, unlike the IEnumerable
        /// constructor.
        /// </summary>
        public Polygon Clone()
        {
            Polygon p = new Polygon();
            foreach (Point point in this.Points)
                p.Add(new Point(point.X, point.Y));
            return p;
        }

        #endregion

        #region ICollection Members

        public void Add(Point item)
        {
            _points.Add(item);
        }

        public void Add(double x, double y)
        {
            _points.Add(new Point(x, y));
        }
        /// <summary>
        /// Inserts the midpoint of the side between vertex index and its next (next = true) or
        /// previous neighbour. With 4 vertices, index 3 and next, the insertion happens at index 0,
        /// which still lies between the last and first vertex in cyclic order.
        /// </summary>
        public void SeparateSegmentAtPoint(int index, bool next)
        {
            Point pA = this.Points[index];
            Point pB = this.Points[Utils.ArrayOffset(index, this.Count, next ? 1 : -1)];
            double segmentLength = Point.Distance(pA, pB);
            Point middle = Point.Offset(pA, pB, segmentLength / 2);
            this.Insert(Utils.ArrayOffset(index, this.Count, next ? 1 : 0), middle);
        }

        public void Clear()
        {
            _points.Clear();
        }

        public bool Contains(Point item)
        {
            return _points.Contains(item);
        }

        public void CopyTo(Point[] array, int arrayIndex)
        {
            _points.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _points.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(Point item)
        {
            return _points.Remove(item);
        }

        #endregion

        #region IEnumerable<Point> Members

        public IEnumerator<Point> GetEnumerator()
        {
            return _points.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _points.GetEnumerator();
        }

        #endregion

    }
}
