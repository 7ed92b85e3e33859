using System.Collections.Generic;
using Logic;
using Microsoft.Xna.Framework;
using SyrovioSetupInfo;
using Xunit;

namespace AlviTra.Tests
{
    /// <summary>
    /// The thread and web rules the player's drawing rests on, on a canvas of the default level
    /// size (1000 x 560, centred on the origin, y growing downwards).
    /// </summary>
    public class ThreadRulesTests
    {
        class LevelSetup : GameSetupInfo
        {
            readonly LevelDesc level = new LevelDesc();
            public override LevelDesc Level { get { return level; } set { } }
        }

        readonly Canvas canvas = new Canvas(new LevelSetup(), null);

        Thread T(int x0, int y0, int x1, int y1) { return new Thread(canvas, new Point(x0, y0), new Point(x1, y1)); }

        // A drawn path of linked threads, as Player.createdThreads holds it.
        List<Thread> Path(params int[] xy)
        {
            List<Thread> path = new List<Thread>();
            for (int i = 2; i + 1 < xy.Length; i += 2)
            {
                Thread t = T(xy[i - 2], xy[i - 1], xy[i], xy[i + 1]);
                if (path.Count > 0) Thread.LinkThreads(path[path.Count - 1], t);
                path.Add(t);
            }
            return path;
        }

        [Fact]
        public void ThreadsIntersectOnlyWhereTheySharePoints()
        {
            Point at = new Point();
            Assert.True(Thread.Intersect(T(-10, 0, 10, 0), T(3, -5, 3, 5), ref at));
            Assert.Equal(new Point(3, 0), at);
            // Touching at an end counts; stopping short does not.
            Assert.True(Thread.Intersect(T(0, 0, 0, 10), T(-5, 10, 5, 10), ref at));
            Assert.Equal(new Point(0, 10), at);
            Assert.False(Thread.Intersect(T(0, 0, 0, 9), T(-5, 10, 5, 10), ref at));
            // Parallel threads: apart never, overlapping at the overlap nearest the first's start.
            Assert.False(Thread.Intersect(T(0, 0, 10, 0), T(0, 1, 10, 1), ref at));
            Assert.True(Thread.Intersect(T(20, 0, 0, 0), T(5, 0, 12, 0), ref at));
            Assert.Equal(new Point(12, 0), at);
        }

        [Fact]
        public void ADrawnThreadMeetsTheWebAtThePointNearestItsStart()
        {
            WebThread web = canvas.Web;
            Point end;
            // From inside up past the top border (y = -280): it ends on the border.
            Assert.True(web.IntersectsWeb(T(100, 0, 100, -300), out end));
            Assert.Equal(new Point(100, -280), end);
            // Across the whole canvas: the left border is met first.
            Assert.True(web.IntersectsWeb(T(0, 0, -600, 0), out end));
            Assert.Equal(new Point(-500, 0), end);
            Assert.False(web.IntersectsWeb(T(0, 0, 0, 100), out end));

            // The closest point of a thread, and of the web (where a killed player is put back).
            Point closest;
            Assert.Equal(30f, T(0, 0, 0, 100).DistanceToPoint(new Point(30, 40), out closest));
            Assert.Equal(new Point(0, 40), closest);
            Assert.Equal(5f, T(0, 0, 0, 100).DistanceToPoint(new Point(3, 104), out closest));
            Assert.Equal(new Point(0, 100), closest);
            Assert.Equal(new Point(-500, 10), web.FindClosestPointOnWeb(new Point(-490, 10)));
        }

        [Fact]
        public void AClosedThreadSplitsTheWebIntoTwoPartsThatTellInsideFromOutside()
        {
            WebThread web = canvas.Web;
            WebThread a, b;
            // Top border to bottom border at x = -300: 200 x 560 and 800 x 560.
            web.CreateWebThreadOptions(Path(-300, -280, -300, 280), out a, out b);
            Assert.Equal(new[] { 112000f, 448000f }, new[] { System.Math.Min(a.Area, b.Area), System.Math.Max(a.Area, b.Area) });
            WebThread small = a.Area < b.Area ? a : b, big = a.Area < b.Area ? b : a;
            Assert.True(small.PointInsideUncoveredArea(new Point(-400, 0)));
            Assert.False(big.PointInsideUncoveredArea(new Point(-400, 0)));
            Assert.True(big.PointInsideUncoveredArea(new Point(0, 0)));
            Assert.True(small.PointInWebThread(new Point(-300, 100)));

            // An L from the top border to the left one cuts off a corner: 200 x 280. (A split
            // relinks the old web's threads: the canvas then keeps one of the parts, so a new web.)
            web = new Canvas(new LevelSetup(), null).Web;
            web.CreateWebThreadOptions(Path(-300, -280, -300, 0, -500, 0), out a, out b);
            Assert.Equal(56000f, System.Math.Min(a.Area, b.Area));
            Assert.Equal(560000f, a.Area + b.Area);
        }
    }
}
