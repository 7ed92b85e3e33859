/*
 * Checks the 2D helpers in Shared.Utils against small hand-worked cases: where segments cross,
 * point-in-triangle with edges counted as inside, point-to-segment distance with the closest point
 * or parameter clamped to the ends, and angle wrapping and conversion. Float results are compared
 * to four decimal places.
 */
using Microsoft.Xna.Framework;
using Shared.Utils;
using Xunit;

namespace Shared.Tests
{
    // The 016 geometry the gameplay rests on: threads crossing, area triangles, distances, angles.
    public class GeometryTests
    {
        [Fact]
        public void SegmentsCrossOnlyWithinBothEnds()
        {
            Vector2? pos;
            // The two diagonals of the 4 x 4 square cross at its centre, (2, 2).
            Assert.True(GeometryUtils2D.DoIntersect(new Segment2D(new Vector2(0, 0), new Vector2(4, 4)), new Segment2D(new Vector2(0, 4), new Vector2(4, 0)), out pos));
            Assert.Equal(2f, pos.Value.X, 4);
            Assert.Equal(2f, pos.Value.Y, 4);

            // A vertical segment (the branch that divides by the other line's X).
            Assert.True(GeometryUtils2D.DoIntersect(new Segment2D(new Vector2(1, -5), new Vector2(1, 5)), new Segment2D(new Vector2(-2, 1), new Vector2(4, 4)), out pos));
            // The second line has slope 3 / 6 = 0.5. At x = 1 it has risen 3 * 0.5 = 1.5 from y =
            // 1, giving y = 2.5.
            Assert.Equal(1f, pos.Value.X, 4);
            Assert.Equal(2.5f, pos.Value.Y, 4);

            // The lines cross, but beyond the end of the first segment.
            Assert.False(GeometryUtils2D.DoIntersect(new Segment2D(new Vector2(0, 0), new Vector2(1, 1)), new Segment2D(new Vector2(0, 4), new Vector2(4, 0)), out pos));
            // Parallel segments never cross.
            Assert.False(GeometryUtils2D.DoIntersect(new Segment2D(new Vector2(0, 0), new Vector2(4, 0)), new Segment2D(new Vector2(0, 1), new Vector2(4, 1)), out pos));
        }

        [Fact]
        public void PointInTriangleCountsEdgesAsInside()
        {
            Vector2 a = new Vector2(0, 0), b = new Vector2(10, 0), c = new Vector2(0, 10);
            // (5, 5) lies on the hypotenuse x + y = 10 and counts as inside. (6, 6) lies past it
            // and (-1, 2) lies left of the y axis, so both are outside.
            Assert.True(GeometryUtils2D.PointInTriangle(new Vector2(2, 2), a, b, c));
            Assert.True(GeometryUtils2D.PointInTriangle(new Vector2(5, 5), a, b, c));
            Assert.False(GeometryUtils2D.PointInTriangle(new Vector2(6, 6), a, b, c));
            Assert.False(GeometryUtils2D.PointInTriangle(new Vector2(-1, 2), a, b, c));
        }

        [Fact]
        public void DistancesToSegmentsClampAtTheEnds()
        {
            Segment2D s = new Segment2D(new Vector2(0, 0), new Vector2(4, 0));
            Vector2 closest;
            // (2, 3) projects straight down onto (2, 0), which is 3 away.
            Assert.Equal(3f, s.DistanceToPoint(new Vector2(2, 3), out closest), 4);
            Assert.Equal(new Vector2(2, 0), closest);
            // (6, 0) lies past the segment's end, so the closest point clamps to (4, 0), 2 away.
            Assert.Equal(2f, s.DistanceToPoint(new Vector2(6, 0), out closest), 4);
            Assert.Equal(new Vector2(4, 0), closest);

            float t;
            // (-3, 4) lies before the start, so t clamps to 0 and the distance to (0, 0) is sqrt(9
            // + 16) = 5.
            Assert.Equal(5f, GeometryUtils2D.MinDistance(s, new Vector2(-3, 4), out t), 4);
            Assert.Equal(0f, t);

            // t along a vertical segment comes from Y.
            Assert.Equal(0.25f, new Segment2D(new Vector2(3, 0), new Vector2(3, 8)).GetTFromPoint(new Vector2(3, 2)), 4);
            // dx = 3 and dy = 4 give a 3-4-5 triangle.
            Assert.Equal(5f, GeometryUtils2D.Distance(new Point(1, 1), new Point(4, 5)), 4);
        }

        [Fact]
        public void AnglesFoldIntoHalfATurn()
        {
            // The two angles sit 0.2 apart across the ±pi seam. The short way is returned rather
            // than 2pi - 0.2, and its sign flips when the arguments swap.
            Assert.Equal(-0.2f, MathUtils.AngleDist(MathHelper.Pi - 0.1f, -MathHelper.Pi + 0.1f), 4);
            Assert.Equal(0.2f, MathUtils.AngleDist(-MathHelper.Pi + 0.1f, MathHelper.Pi - 0.1f), 4);
            // (0, 3) points along +Y, which is pi/2. Going back from -pi/2 gives the unit vector
            // (0, -1).
            Assert.Equal((MathHelper.Pi / 2), new Vector2(0, 3).ToAngle(), 4);
            Vector2 v = (-(MathHelper.Pi / 2)).ToVector();
            Assert.Equal(0f, v.X, 4);
            Assert.Equal(-1f, v.Y, 4);
        }
    }
}
