using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Graphics;
using Shared.Graphics;
using Microsoft.Xna.Framework.Graphics;
using Shared.Utils;

namespace Logic
{
	/// <summary>
	/// The thread is the main surface of gameplay. It links CanvasPoints (and has methods
	/// for interpolating CanvasPoints). It also defines where the player must move to land
	/// on a valid point and have the chance to switch threads.
	/// </summary>
	public class Thread
	{
		#region Constants

		public const float ThreadZ = 0.0f;

		#endregion

		#region Private Members
		// The reference to the corresponding canvas
		private Canvas canvas;

		// Start point
		private Point start;

		// End point
		private Point end;

		// Neighbouring threads in the chain
		private Thread next = null;
		private Thread prev = null;

		#endregion

		#region Constructor

		public Thread(Canvas canvas, Point a, Point b)
		{
			this.canvas = canvas;
			this.start = a;
			this.end = b;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get the reference to the corresponding Canvas.
		/// </summary>
		public Canvas Canvas { get { return this.canvas; } }

		/// <summary>
		/// Get the start point.
		/// </summary>
		public Point StartPoint { get { return this.start; } set { this.start = value; } }

		/// <summary>
		/// Get the end point.
		/// </summary>
		public Point EndPoint { get { return this.end; } set { this.end = value; } }

		/// <summary>
		/// The next Thread in the chain. It could be null.
		/// </summary>
		public Thread Next { get { return this.next; } set { this.next = value; } }

		/// <summary>
		/// The previous Thread in the chain. It could be null.
		/// </summary>
		public Thread Prev { get { return this.prev; } set { this.prev = value; } }
		
		/// <summary>
		/// Direction of the thread. NOT NORMALIZED.
		/// </summary>
		public Point Direction
		{
			get
			{
				Point dir = new Point(this.end.X - this.start.X, this.end.Y - this.start.Y);
				return dir;
			}
		}

		/// <summary>
		/// Normalized direction of the thread.
		/// </summary>
		public Point DirNorm
		{
			get
			{
				int dirX = this.end.X - this.start.X;
				// Each axis is reduced to its sign, so a thread from (2,5) to (2,1) gives (0,-1).
				// For a diagonal thread both components are nonzero and the result is not unit
				// length.
				if (dirX > 0) dirX = 1;
				else if (dirX < 0) dirX = -1;

				int dirY = this.end.Y - this.start.Y;
				if (dirY > 0) dirY = 1;
				else if (dirY < 0) dirY = -1;

				return new Point(dirX, dirY);
			}
		}

		/// <summary>
		/// Get the inside direction of the thread. This is the direction that points inside a shape,
		/// if the thread was part of a convex shape.
		/// </summary>
		public Point InsideDirNorm
		{
			get
			{
				Point dirNorm = this.DirNorm;
				// Rotates the unit direction by a quarter turn: (1,0) becomes (0,1) and (0,-1)
				// becomes (1,0).
				return new Point(-dirNorm.Y, dirNorm.X);
			}
		}

		/// <summary>
		/// Returns true if the thread is horizontal.
		/// </summary>
		public bool IsHorizontal
		{
			get
			{
				return this.Direction.Y == 0;
			}
		}

		/// <summary>
		/// Returns true if the thread is vertical.
		/// </summary>
		public bool IsVertical
		{
			get
			{
				return this.Direction.X == 0;
			}
		}

		/// <summary>
		/// Get the length of the thread.
		/// </summary>
		public int Length
		{
			get
			{
				Point n = this.DirNorm;
				// Only one axis is nonzero for a horizontal or vertical thread, so the absolute
				// delta on that axis is the length; a zero-length thread gives 0.
				if (n.X != 0)
				{
					Point dir = this.Direction;
					return Math.Abs(dir.X);
				}
				else
				{
					return Math.Abs(this.Direction.Y);
				}
			}
		}

		/// <summary>
		/// Returns a segment describing the thread.
		/// </summary>
		public Segment2D Segment
		{
			get
			{
				Vector2 startPos = new Vector2(this.start.X, this.start.Y);
				Vector2 endPos = new Vector2(this.end.X, this.end.Y);
				return new Segment2D(startPos, endPos);
			}
		}

		#endregion

		#region Public Methods

		public void Render(ThreadRenderer renderer, Color color)
		{
			// The offset at each end starts as this thread's inside direction and adds the
			// neighbour's at that corner, so a corner between (0,1) and (1,0) gets (1,1).
			Vector3 v0 = new Vector3(this.InsideDirNorm.X, this.InsideDirNorm.Y, 0.0f);
			Vector3 v1 = new Vector3(this.InsideDirNorm.X, this.InsideDirNorm.Y, 0.0f);

			if (this.prev != null) v0 += new Vector3(this.prev.InsideDirNorm.X, this.prev.InsideDirNorm.Y, 0.0f);
			if (this.next != null) v1 += new Vector3(this.next.InsideDirNorm.X, this.next.InsideDirNorm.Y, 0.0f);


			Vector3 a = new Vector3(this.start.X, this.start.Y, 0.0f);
			Vector3 b = new Vector3(this.end.X, this.end.Y, 0.0f);

			renderer.RenderThread(a, b, v0, v1, color);
		}

		public void DebugRender(GraphicsDevice graphics, DrawHelper drawer, Color color)
		{
			Vector3 a = new Vector3(this.start.X, this.start.Y, ThreadZ);
			Vector3 b = new Vector3(this.end.X, this.end.Y, ThreadZ);

			drawer.DrawLine(a, b, color);
			drawer.DrawCircle(a, new Vector3(0.0f, 0.0f, 1.0f), 5.0f, 5, Color.Blue);
			drawer.DrawCircle(b, new Vector3(0.0f, 0.0f, 1.0f), 5.0f, 5, Color.Blue);

		}

		/// <summary>
		/// Get the minimal and maximal points of the thread.
		/// </summary>
		public void GetMinMaxPt(out Point minPt, out Point maxPt)
		{
			// A zero-length thread counts as horizontal here; vertical threads compare by Y.
			if (this.IsHorizontal)
			{
				minPt = this.start.X > this.end.X ? this.end : this.start;
				maxPt = this.start.X > this.end.X ? this.start : this.end;
			}
			else
			{
				minPt = this.start.Y > this.end.Y ? this.end : this.start;
				maxPt = this.start.Y > this.end.Y ? this.start : this.end;
			}
		}

		/// <summary>
		/// Invert the thread.
		/// </summary>
		public void Invert()
		{
			Point temp = this.start;
			this.start = this.end;
			this.end = temp;
		}

		/// <summary>
		/// Check if a point is inside the thread.
		/// </summary>
		/// <param name="pt">The point to check.</param>
		/// <returns>True if the point is inside the thread.</returns>
		public bool PointInThread(Point pt)
		{
			bool result = false;
			if (this.IsHorizontal)
			{
				int minX = this.start.X > this.end.X ? this.end.X : this.start.X;
				// Using <= keeps min and max distinct comparisons; when X values are equal both
				// give the same value.
				int maxX = this.start.X <= this.end.X ? this.end.X : this.start.X;
				// The point must lie exactly on the thread's row and between the end points
				// inclusive, so both end points count as inside.
				result = pt.Y == this.start.Y && pt.X >= minX && pt.X <= maxX;
			}
			else if (this.IsVertical)
			{
				int minY = this.start.Y > this.end.Y ? this.end.Y : this.start.Y;
				int maxY = this.start.Y <= this.end.Y ? this.end.Y : this.start.Y;
				result = pt.X == this.start.X && pt.Y >= minY && pt.Y <= maxY;
			}
			else
			{
				// Diagonal threads are not handled: in debug builds this asserts, otherwise the
				// point is reported as not inside.
				System.Diagnostics.Debug.Assert(false, "Do we support this type of threads (not horizontal nor vertical)?");
			}

			return result;
		}

		/// <summary>
		/// Interpolates the thread at interpolation value t, where
		/// t = 0 is at the start, t = 1 is at the end, if 0 &lt; t &lt; 1
		/// it is inside the thread.
		/// </summary>
		/// <param name="t">The parameter.</param>
		/// <returns>The resulting point.</returns>
		public CanvasPoint GetPointFromT(float t)
		{
			// t is not clamped, so values outside 0..1 extrapolate past the ends; t=0.5 on
			// (0,0)-(10,0) gives (5,0).
			float x = (1.0f - t) * this.start.X + t * this.end.X;
			float y = (1.0f - t) * this.start.Y + t * this.end.Y;
			return new CanvasPoint(this.canvas, new Vector2(x, y));
		}

		/// <summary>
		/// Returns the parameter t for the thread
		/// t = 0 is at the start, t = 1 is at the end, if 0 &lt; t &lt; 1
		/// it is inside the thread.
		/// </summary>
		/// <param name="pt">The point.</param>
		public float GetTFromPoint(Point pt)
		{
			Vector2 startToStart = new Vector2(this.end.X - this.start.X, this.end.Y - this.start.Y);
			// A zero-length thread would divide by zero below, so it maps every point to t=0.
			if (startToStart.LengthSquared() < 0.0001f)
			{
				return 0.0f;
			}

			float length = startToStart.Length();
			startToStart.Normalize();

			Vector2 startToPoint = new Vector2(pt.X - this.start.X, pt.Y - this.start.Y);
			// Projects onto the unit direction and divides by the length, giving a fraction of the
			// thread: point (3,7) on (0,0)-(10,0) gives 3/10 = 0.3.
			float result = Vector2.Dot(startToPoint, startToStart) / length;
			return result;
		}

		/// <summary>
		/// Returns the parameter t for the thread
		/// t = 0 is at the start, t = 1 is at the end, if 0 &lt; t &lt; 1
		/// it is inside the thread.
		/// </summary>
		/// <param name="pos">The position.</param>
		public float GetTFromPoint(Vector2 pos)
		{
			Vector2 startToStart = new Vector2(this.end.X - this.start.X, this.end.Y - this.start.Y);
			if (startToStart.LengthSquared() < 0.0001f)
			{
				return 0.0f;
			}

			float length = startToStart.Length();
			startToStart.Normalize();

			Vector2 startToPoint = new Vector2(pos.X - this.start.X, pos.Y - this.start.Y);
			float result = Vector2.Dot(startToPoint, startToStart) / length;
			return result;
		}

		/// <summary>
		/// Adapts a point to the thread, it finds the t parameter for the
		/// thread and finds the closest point on the thread.
		/// </summary>
		/// <param name="pt">The point to adapt.</param>
		/// <returns>The closest point on the thread.</returns>
		public CanvasPoint AdaptPointToThread(Point pt)
		{
			float t = this.GetTFromPoint(pt);
			// Clamping to 0..1 snaps points beyond either end to that end point instead of
			// extrapolating.
			t = MathHelper.Clamp(t, 0.0f, 1.0f);
			return this.GetPointFromT(t);
		}

		/// <summary>
		/// Adapts a point to the thread, it finds the t parameter for the
		/// thread and finds the closest point on the thread.
		/// </summary>
		/// <param name="pos">The position to adapt.</param>
		/// <returns>The closest point on the thread.</returns>
		public CanvasPoint AdaptPointToThread(Vector2 pos)
		{
			// The position is rounded to whole canvas coordinates before projecting, so the result
			// can differ from projecting the exact position by up to half a unit.
			Point pt = new Point((int) Math.Round(pos.X), (int) Math.Round(pos.Y));
			float t = this.GetTFromPoint(pt);
			t = MathHelper.Clamp(t, 0.0f, 1.0f);
			return this.GetPointFromT(t);
		}

		/// <summary>
		/// Check if a segment intersect this thread. If they intersect, the position is
		/// returned by the function.
		/// </summary>
		/// <param name="segment">The segment to check.</param>
		/// <param name="crossPos">If the segment intersects, the position is written here.</param>
		/// <returns>True if the segment intersects.</returns>
		public bool DoesSegmentCrossThread(Segment2D segment, ref Vector2 crossPos)
		{
			Vector2? result;
			bool intersects = GeometryUtils2D.DoIntersect(segment, this.Segment, out result);

			if (intersects)
			{
				// crossPos is written only on intersection; otherwise the caller's value is left
				// as passed in.
				crossPos = result.Value;
			}

			return intersects;
		}

		/// <summary>
		/// Gives the distance from the Thread to a given point.
		/// </summary>
		public float DistanceToPoint(Point pt)
		{
			float result;

			Point min, max;
			this.GetMinMaxPt(out min, out max);

			// Anything not horizontal, including diagonals, takes the vertical branch, where the
			// debug assert fires for a diagonal.
			if (this.IsHorizontal)
			{
				// The thread is horizontal, the distance is either from the left end point,
				// the right end point, or directly above/below the thread.
				System.Diagnostics.Debug.Assert(min.Y == max.Y, "This should be horizontal!");

				// 1st) The point is to the left
				if (pt.X < min.X)
				{
					result = GeometryUtils2D.Distance(min, pt);
				}
				// 2nd) The point is to the right
				else if (pt.X > max.X)
				{
					result = GeometryUtils2D.Distance(max, pt);
				}
				// 3rd) The point is above or below
				else
				{
					// Between the end points the nearest point is straight above or below, so only
					// the Y difference counts: (4,7) to (0,2)-(10,2) gives 5.
					result = Math.Abs(pt.Y - min.Y);
				}
			}
			else
			{
				// The thread is vertical, the distance is either from the upper end point,
				// the lower end point, or directly right/left of the thread.
				System.Diagnostics.Debug.Assert(min.X == max.X, "This should be vertical!");

				// 1st) The point is above
				if (pt.Y < min.Y)
				{
					result = GeometryUtils2D.Distance(min, pt);
				}
				// 2nd) The point is below
				else if (pt.Y > max.Y)
				{
					result = GeometryUtils2D.Distance(max, pt);
				}
				// 3rd) The point is to the left or right
				else
				{
					result = Math.Abs(pt.X - min.X);
				}
			}

			return result;
		}

		/// <summary>
		/// Gives the distance from the Thread to a given point, and the closest point of the thread.
		/// </summary>
		public float DistanceToPoint(Point pt, out Point closestPt)
		{
			closestPt = this.AdaptPointToThread(pt).pos;
			return this.DistanceToPoint(pt);
		}

		/// <summary>
		/// Checks if two (horizontal or vertical) threads intersect. If they do, itPoint gets the
		/// intersection point closest to the start of the first thread.
		/// </summary>
		public static bool Intersect(Thread a, Thread b, ref Point itPoint)
		{
			if (a.IsHorizontal != b.IsHorizontal)
			{
				// One horizontal, one vertical: they can only cross at one point.
				Thread h = a.IsHorizontal ? a : b;
				Thread v = a.IsHorizontal ? b : a;
				Point cross = new Point(v.StartPoint.X, h.StartPoint.Y);
				if (h.PointInThread(cross) && v.PointInThread(cross))
				{
					itPoint = cross;
					return true;
				}
				return false;
			}

			// Parallel threads intersect only if they overlap: take the overlapping end point
			// closest to the start of the first thread.
			Point[] candidates = { a.StartPoint, a.EndPoint, b.StartPoint, b.EndPoint };
			bool found = false;
			float minDist = float.MaxValue;
			foreach (Point pt in candidates)
			{
				if (a.PointInThread(pt) && b.PointInThread(pt))
				{
					float dist = GeometryUtils2D.Distance(a.StartPoint, pt);
					if (dist < minDist)
					{
						minDist = dist;
						itPoint = pt;
						found = true;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Gives the distance from the Thread to a given point.
		/// </summary>
		public float DistanceToPoint(Vector2 pos)
		{
			float result;

			Point min, max;
			this.GetMinMaxPt(out min, out max);

			Vector2 vmin = new Vector2(min.X, min.Y);
			Vector2 vmax = new Vector2(max.X, max.Y);


			if (this.IsHorizontal)
			{
				// The thread is horizontal, the distance is either from the left end point,
				// the right end point, or directly above/below the thread.
				System.Diagnostics.Debug.Assert(min.Y == max.Y, "This should be horizontal!");

				// 1st) The point is to the left
				if (pos.X < vmin.X)
				{
					result = Vector2.Distance(vmin, pos);
				}
				// 2nd) The point is to the right
				else if (pos.X > vmax.X)
				{
					result = Vector2.Distance(vmax, pos);
				}
				// 3rd) The point is above or below
				else
				{
					// Within the X range of the thread, only the vertical offset matters.
					result = (float) Math.Abs(pos.Y - vmin.Y);
				}
			}
			else
			{
				// The thread is vertical, the distance is either from the upper end point,
				// the lower end point, or directly right/left of the thread.
				System.Diagnostics.Debug.Assert(min.X == max.X, "This should be vertical!");

				// 1st) The point is above
				if (pos.Y < vmin.Y)
				{
					result = Vector2.Distance(vmin, pos);
				}
				// 2nd) The point is below
				else if (pos.Y > vmax.Y)
				{
					result = Vector2.Distance(vmax, pos);
				}
				// 3rd) The point is to the left or right
				else
				{
					result = (float) Math.Abs(pos.X - vmin.X);
				}
			}

			return result;
		}

		#endregion

		#region Public static methods

		/// <summary>
		/// Link two threads.
		/// </summary>
		/// <param name="prev">The previous thread.</param>
		/// <param name="next">The next thread.</param>
		public static void LinkThreads(Thread prev, Thread next)
		{
			// Links both directions so Prev and Next stay symmetric; earlier neighbours of either
			// thread are overwritten without being unlinked.
			prev.next = next;
			next.prev = prev;
		}

		#endregion
	}
}
