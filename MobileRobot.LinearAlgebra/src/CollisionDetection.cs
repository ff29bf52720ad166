/*
 * Answers yes/no geometric queries between points, segments and polygons for collision checking.
 * Each segment is turned into a line a·x + b·y + c = 0 (b = 1, or a = 1 and b = 0 for vertical
 * lines), lines are intersected by Cramer's rule, and the result is accepted if it falls within
 * both segments' bounding ranges. The point-in-polygon test casts rays built as segments and
 * counts edge crossings through IntersectSegmentSegment. The segment and polygon tests combine
 * these two.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MobileRobot.LinearAlgebra
{
    public class CollisionDetection
    {
        /// <summary>
        /// True when the point lies exactly on the line through the segment and inside its bounding
        /// box; the line test uses exact floating-point equality, so there is no tolerance here.
        /// </summary>
        public static bool IntersectPointSegment(Point point, Segment segment)
        {
            double A, B, C;
            Point p1 = segment.PointA;
            Point p2 = segment.PointB;

            // Bounding-box check first, so points on the infinite line but beyond either end are
            // rejected.
            if (point.X <= Math.Max(p1.X, p2.X) && point.X >= Math.Min(p1.X, p2.X) && point.Y >= Math.Min(p1.Y, p2.Y) && point.Y <= Math.Max(p1.Y, p2.Y))
            {
                if (p1.X != p2.X)
                {
                    // Non-vertical line as −m·x + y + (m·x1 − y1) = 0, where m is the slope; for
                    // (0,0)-(2,2), A = −1, B = 1, C = 0.
                    A = (p2.Y - p1.Y) / (p1.X - p2.X);
                    B = 1.0f;
                    C = p1.X * (p2.Y - p1.Y) / (p2.X - p1.X) - p1.Y;
                }
                else
                {
                    // Vertical line x = x1, written as 1·x + 0·y − x1 = 0, which avoids dividing
                    // by zero.
                    A = 1.0f;
                    B = 0;
                    C = -p1.X;
                }
                if (point.X * A + point.Y * B + C == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Intersects the two supporting lines, then checks that the crossing lies within both
        /// segments, widened by a small tolerance. Collinear segments count as intersecting when
        /// their bounding boxes overlap.
        /// </summary>
        public static bool IntersectSegmentSegment(Segment segment1, Segment segment2)
        {
            double A1, B1, C1, A2, B2, C2, x, y, delta;

            Point p1, p2, p3, p4;
            p1 = segment1.PointA;
            p2 = segment1.PointB;
            p3 = segment2.PointA;
            p4 = segment2.PointB;

            #region Terms

            // Same line form as IntersectPointSegment, built separately for each segment.
            if (p1.X != p2.X)
            {
                A1 = (p2.Y - p1.Y) / (p1.X - p2.X);
                B1 = 1.0f;
                C1 = p1.X * (p2.Y - p1.Y) / (p2.X - p1.X) - p1.Y;
            }
            else
            {
                A1 = 1.0f;
                B1 = 0;
                C1 = -p1.X;

            }
            if (p3.X != p4.X)
            {
                A2 = (p4.Y - p3.Y) / (p3.X - p4.X);
                B2 = 1.0f;
                C2 = p3.X * (p4.Y - p3.Y) / (p4.X - p3.X) - p3.Y;
            }
            else
            {
                A2 = 1.0f;
                B2 = 0;
                C2 = -p3.X;
            }
            // Only identical (A, B) pairs are treated as parallel; if A matches but B differs (one
            // line vertical), execution falls through to the general intersection below. The last
            // else pairs with the C1 == C2 test.
            if (A1 == A2)
                if (B1 == B2)
                    if (C1 == C2)
                        // Segments are lined up
                        if (!(Math.Max(p1.X, p2.X) < Math.Min(p3.X, p4.X) || Math.Min(p1.X, p2.X) > Math.Max(p3.X, p4.X) ||
                              Math.Max(p1.Y, p2.Y) < Math.Min(p3.Y, p4.Y) || Math.Min(p1.Y, p2.Y) > Math.Max(p3.Y, p4.Y)))
                            // Segments overlap
                            return true;
                        else
                            return false;
                    else
                        // Segments are parallel
                        return false;
            #endregion
            // Cramer's rule: for (0,0)-(2,2) against (0,2)-(2,0), A1 = −1, B1 = 1, C1 = 0, A2 = 1,
            // B2 = 1, C2 = −2, the determinant is −2 and the result is x = 1, y = 1.
            x = (B1 * C2 - B2 * C1) / (A1 * B2 - A2 * B1);
            y = (C1 * A2 - C2 * A1) / (A1 * B2 - A2 * B1);

            // Tolerance of one thousandth of the shorter segment, e.g. 0.005 for a shortest length
            // of 5, so crossings at or near an endpoint still count despite rounding.
            delta = Math.Min(segment1.Length, segment2.Length) / 1000.0;

            if (Math.Min(p1.X, p2.X) - delta < x && Math.Max(p1.X, p2.X) + delta > x &&
                Math.Min(p1.Y, p2.Y) - delta < y && Math.Max(p1.Y, p2.Y) + delta > y &&
                Math.Min(p3.X, p4.X) - delta < x && Math.Max(p3.X, p4.X) + delta > x &&
                Math.Min(p3.Y, p4.Y) - delta < y && Math.Max(p3.Y, p4.Y) + delta > y)
                return true;
            return false;

        }


        /// <summary>
        /// Strict inside test: points outside the bounding box or lying on any edge return false.
        /// Otherwise it counts edge crossings of rays toward both sides, first horizontally, then
        /// vertically.
        /// </summary>
        public static bool IntersectPointPolygon(Point point, Polygon polygon)
        {

            int k, l;
            Point p1, p2;
            Segment poly_segment;

            Segment horizontal1Segment, horizontal2Segment;
            int x1_check, x2_check;

            Segment vertical1Segment, vertical2Segment;
            int y1_check, y2_check;

            // Point is outside polygon's bounding box
            if (point.X < polygon.MinX || point.X > polygon.MaxX ||
                    point.Y < polygon.MinY || point.Y > polygon.MaxY)
                return false;

            // Counts edges the point lies on; one hit is enough to return false.
            l = 0;

            // Point lies on the polygon's edge
            for (k = 0; k < polygon.Count; k++)
            {
                p1 = polygon[k];
                // The wrapped index closes the polygon by pairing the last vertex with the first.
                p2 = polygon[Utils.ArrayOffset(k, polygon.Count, 1)];
                poly_segment = new Segment(p1, p2);

                if (IntersectPointSegment(point, poly_segment))
                    l++;
            }

            // Point lies on the polygon's edge
            if (l > 0)
                return false;

            // Two horizontal rays from the point to just beyond the bounding box, one to the left
            // and one to the right.
            horizontal1Segment = new Segment(point, new Point(polygon.MinX - 1, point.Y));
            horizontal2Segment = new Segment(point, new Point(polygon.MaxX + 1, point.Y));

            x1_check = x2_check = 0;
            for (k = 0; k < polygon.Count; k++)
            {
                p1 = polygon[k];
                p2 = polygon[Utils.ArrayOffset(k, polygon.Count, 1)];
                poly_segment = new Segment(p1, p2);

                if (IntersectSegmentSegment(horizontal1Segment, poly_segment))
                    x1_check++;

                if (IntersectSegmentSegment(horizontal2Segment, poly_segment))
                    x2_check++;
            }

            // Both counts odd means inside. A ray passing through a vertex meets both edges
            // sharing it and can change parity, so the two opposite rays are compared and only an
            // agreement is taken as the answer.
            if (x1_check % 2 == 1 && x2_check % 2 == 1)
                return true;

            if (x1_check % 2 == 0 && x2_check % 2 == 0)
                return false;

            // The horizontal rays disagreed, so vertical rays toward the top and bottom decide in
            // the same way.
            vertical1Segment = new Segment(point, new Point(point.X, polygon.MinY - 1));
            vertical2Segment = new Segment(point, new Point(point.X, polygon.MaxY + 1));

            y1_check = y2_check = 0;
            for (k = 0; k < polygon.Count; k++)
            {
                p1 = polygon[k];
                p2 = polygon[Utils.ArrayOffset(k, polygon.Count, 1)];
                poly_segment = new Segment(p1, p2);

                if (IntersectSegmentSegment(vertical1Segment, poly_segment))
                    y1_check++;

                if (IntersectSegmentSegment(vertical2Segment, poly_segment))
                    y2_check++;
            }

            if (y1_check % 2 == 1 && y2_check % 2 == 1)
                return true;

            if (y1_check % 2 == 0 && y2_check % 2 == 0)
                return false;

            // Both ray directions gave conflicting parities, and the point is treated as outside.
            return false;

        }

        /// <summary>
        /// True if either endpoint is strictly inside or the segment meets any side. An endpoint on
        /// an edge is not counted as inside, but it is usually caught by the side checks.
        /// </summary>
        public static bool IntersectSegmentPolygon(Segment segment, Polygon polygon)
        {
            if (IntersectPointPolygon(segment.PointA, polygon))
                return true;
            if (IntersectPointPolygon(segment.PointB, polygon))
                return true;

            Segment[] sides = polygon.Sides;
            for (int i = 0; i < sides.Length; i++)
                if (IntersectSegmentSegment(segment, sides[i]))
                    return true;
            return false;
        }


        /// <summary>
        /// Tests bounding-box centers and extents first, then vertices of each polygon inside the
        /// other, then every pair of sides.
        /// </summary>
        public static bool IntersectPolygonPolygon(Polygon polygon1, Polygon polygon2)
        {
            double dx = Math.Abs(polygon1.CenterX - polygon2.CenterX);
            double dy = Math.Abs(polygon1.CenterY - polygon2.CenterY);
            double w = polygon1.Width / 2 + polygon2.Width / 2;
            double h = polygon1.Height / 2 + polygon2.Height / 2;

            // Check of Polygons Bounding Boxes
            // If not, polygons don't intersect
            if ((dx > w) && (dy > h))
                return false;


            // Check if all points of each polygon are outside of the other one
            // If true, polygons don't intersect
            foreach (Point point in polygon1)
                if (IntersectPointPolygon(point, polygon2))
                    return true;
            foreach (Point point in polygon2)
                if (IntersectPointPolygon(point, polygon1))
                    return true;

            // Catches crossings where no vertex is strictly inside the other polygon, e.g. two
            // overlapping thin rectangles forming a cross.
            Segment[] sides1 = polygon1.Sides, sides2 = polygon2.Sides;
            for (int i = 0; i < sides1.Length; i++)
                for (int j = 0; j < sides2.Length; j++)
                    if (IntersectSegmentSegment(sides1[i], sides2[j]))
                        return true;

            return false;
        }


        /// <summary>
        /// True when no two non-adjacent sides intersect, i.e. the outline does not cross itself.
        /// </summary>
        public static bool IsPolygonValid(Polygon polygon)
        {
            int count = 0;

            Segment[] sides = polygon.Sides;
            for (int i = 0; i < sides.Length; i++)
                for (int j = 0; j < sides.Length; j++)
                {
                    if (i == j) continue;
                    // Adjacent sides share the same Point object from the polygon's list. Since
                    // Point does not overload ==, this compares references, and these pairs are
                    // skipped because they always touch at their shared vertex.
                    if (sides[i].PointA == sides[j].PointB || sides[i].PointB == sides[j].PointA)
                        continue;
                    // Each pair is visited in both orders, so each crossing is counted twice; only
                    // whether the count is zero matters.
                    if (IntersectSegmentSegment(sides[i], sides[j]))
                        count++;
                }


            if (count == 0)
                return true;
            else
                return false;
        }



    }
}
