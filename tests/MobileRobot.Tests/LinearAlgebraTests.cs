/*
 * Checks the LinearAlgebra geometry. For CollisionDetection it covers point in polygon (where the
 * boundary counts as outside), segment crossing, polygon overlap and containment, and
 * self-intersection. For Polygon it covers envelopes, shape builders, moves, rotation and side
 * splitting. It also checks Vector differences and angles.
 */
using System;
using System.Linq;
using MobileRobot.LinearAlgebra;
using Xunit;

namespace MobileRobot.Tests
{
    public class LinearAlgebraTests
    {
        /// <summary>
        /// Builds a square centred on the origin with side 2 * half, its corners listed
        /// counterclockwise.
        /// </summary>
        private static Polygon Square(double half)
        {
            Polygon p = new Polygon();
            p.Add(-half, -half); p.Add(half, -half); p.Add(half, half); p.Add(-half, half);
            return p;
        }

        [Fact]
        public void PointInPolygonAndOnItsEdge()
        {
            Polygon square = Square(1);
            Assert.True(CollisionDetection.IntersectPointPolygon(new Point(0.2, 0.3), square));
            Assert.False(CollisionDetection.IntersectPointPolygon(new Point(1.5, 0), square));
            // (1,0) lies on the right edge of the square and is reported as outside.
            Assert.False(CollisionDetection.IntersectPointPolygon(new Point(1, 0), square));

            Polygon wide = new Polygon();
            wide.Add(0, 0); wide.Add(2, 0); wide.Add(2, 1); wide.Add(0, 1);
            // A point only 0.0005 inside the right edge still counts as inside.
            Assert.True(CollisionDetection.IntersectPointPolygon(new Point(1.9995, 0.5), wide));
            Polygon outline = new Polygon();
            outline.Add(1.135355126082169, 0.39434016892347445); outline.Add(1.3071925918085381, 0.29200793855230073);
            outline.Add(1.4606909373652985, 0.54976413714185424); outline.Add(1.2888534716389295, 0.652096367513028);
            // The outline is a tilted quadrilateral, and the point (1.15, 0.55) lies outside it.
            Assert.False(CollisionDetection.IntersectPointPolygon(new Point(1.15, 0.55), outline));
        }

        [Fact]
        public void SegmentsCrossingParallelAndOverlapping()
        {
            // The two diagonals of a 2 by 2 square cross at (1,1).
            Assert.True(CollisionDetection.IntersectSegmentSegment(new Segment(0, 0, 2, 2), new Segment(0, 2, 2, 0)));
            // The second segment ends at (0.9, 1.6), which is short of the first segment.
            Assert.False(CollisionDetection.IntersectSegmentSegment(new Segment(0, 0, 1, 1), new Segment(0, 2, 0.9, 1.1 + 0.5)));
            Assert.False(CollisionDetection.IntersectSegmentSegment(new Segment(0, 0, 2, 0), new Segment(0, 1, 2, 1)));
            // Collinear segments that overlap on [1,2] count as intersecting.
            Assert.True(CollisionDetection.IntersectSegmentSegment(new Segment(0, 0, 2, 0), new Segment(1, 0, 3, 0)));
            // The segments cross at (1,0), an interior point of both.
            Assert.True(CollisionDetection.IntersectSegmentSegment(new Segment(1, -1, 1, 1), new Segment(0, 0, 2, 0)));
        }

        [Fact]
        public void PolygonsOverlapAndSelfIntersection()
        {
            Polygon a = Square(1);
            Polygon b = Square(1);
            // Move is relative. b now covers [0.5, 2.5] by [-0.5, 1.5], which overlaps a.
            b.Move(1.5, 0.5);
            Assert.True(CollisionDetection.IntersectPolygonPolygon(a, b));
            // The next Move adds (3,0), which puts b's centre at (4.5, 0.5), clear of a.
            b.Move(3, 0);
            Assert.False(CollisionDetection.IntersectPolygonPolygon(a, b));
            // Square(2) contains a without any edges crossing, and containment still counts as
            // intersecting.
            Assert.True(CollisionDetection.IntersectPolygonPolygon(Square(2), a));
            Assert.True(CollisionDetection.IntersectSegmentPolygon(new Segment(-3, 0, 3, 0), a));

            Assert.True(CollisionDetection.IsPolygonValid(a));
            Polygon bowTie = new Polygon();
            bowTie.Add(0, 0); bowTie.Add(2, 2); bowTie.Add(2, 0); bowTie.Add(0, 2);
            // The order (0,0), (2,2), (2,0), (0,2) makes two sides cross at (1,1).
            Assert.False(CollisionDetection.IsPolygonValid(bowTie));

            Polygon lower = Square(1), upper = Square(1);
            lower.MoveTo(new Point(4, 1));
            upper.MoveTo(new Point(4, 4));
            // MoveTo is absolute. The squares span y from 0 to 2 and from 3 to 5, a gap of 1.
            Assert.False(CollisionDetection.IntersectPolygonPolygon(lower, upper));
            Polygon c = new Polygon();
            c.Add(0, 0); c.Add(3, 0); c.Add(3, 1); c.Add(1, 1); c.Add(1, 2); c.Add(3, 2); c.Add(3, 3); c.Add(0, 3);
            // A concave C shape is valid, because none of its sides cross.
            Assert.True(CollisionDetection.IsPolygonValid(c));
        }

        [Fact]
        public void EnvelopeSurroundsThePolygonAtTheIndent()
        {
            Polygon square = Square(1);
            Polygon envelope = Polygon.CreateEnvelope(square, 0.25);
            // With an indent of 0.25, every envelope point lies outside the square.
            Assert.All(envelope.Points, p => Assert.False(CollisionDetection.IntersectPointPolygon(p, square)));
            // 2 + 2 * 0.25 = 2.5.
            Assert.Equal(2.5, envelope.Width, 3);
            // Each envelope point's Parent is one of the square's own points.
            Assert.All(envelope.Points, p => Assert.Contains(p.Parent, square.Points));
        }

        [Fact]
        public void ShapesMoveAndRotate()
        {
            Polygon square = Polygon.MakeSquare(2);
            Assert.Equal(2, square.Width, 9);
            Assert.All(square.Sides, s => Assert.Equal(2, s.Length, 9));
            Assert.All(Polygon.MakeTriangle(3).Sides, s => Assert.Equal(3, s.Length, 9));
            // A star with 5 arms has 10 points.
            Assert.Equal(10, Polygon.MakeStar(1, 5).Count);

            square.MoveTo(new Point(5, -1));
            Assert.Equal(5, square.CenterX, 9);
            Assert.Equal(-1, square.CenterY, 9);
            square.Rotate(Math.PI / 4);
            // Rotating by 45 degrees turns the width into the diagonal, 2√2 ≈ 2.828.
            Assert.Equal(2 * Math.Sqrt(2), square.Width, 9);

            Polygon split = Polygon.SeparateLongSides(Square(1), 0.5);
            // Each side of Square(1) is 2 long. Split at 0.5 it gives 4 pieces, so 4 sides make 16
            // points.
            Assert.Equal(16, split.Count);
            // With a limit of 0.8, each side of 2 becomes 3 pieces of about 0.667.
            Assert.All(Polygon.SeparateLongSides(Square(1), 0.8).Sides, s => Assert.InRange(s.Length, 0, 0.8));
        }

        [Fact]
        public void VectorsBetweenPointsAndTheirAngles()
        {
            // Subtracting two Points gives a Vector, here (3-1, 1-0) = (2,1).
            Vector difference = new Point(3, 1) - new Point(1, 0);
            Assert.Equal(2, difference.X, 9);
            Assert.Equal(1, difference.Y, 9);

            Assert.Equal(Math.PI, new Vector(-1, 0).Angle, 9);
            // Angles range over (-π, π], so (-1,-1) gives -3π/4, not 5π/4.
            Assert.Equal(-3 * Math.PI / 4, new Vector(-1, -1).Angle, 9);

            Assert.Equal(0, Vector.GetAngle(new Vector(2, 5), new Vector(4, 10)), 9);
            Assert.Equal(Math.PI, Vector.GetAngle(new Vector(2, 5), new Vector(-2, -5)), 9);
            // A zero vector gives an angle of 0 instead of failing.
            Assert.Equal(0, Vector.GetAngle(new Vector(0, 0), new Vector(1, 0)), 9);
        }
    }
}
