using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared.Utils;
using Shared.Graphics;

namespace Logic
{
    //Class that represents a web of threads
    public class WebThread
    {
        //Canvas
        Canvas canvas;

        //List of threads
        List<Thread> threads=new List<Thread>();

        //Constructs a web thread as a square
        public WebThread(Canvas canvas)
        {
            this.canvas = canvas;

            // The square is centred on the origin, so a 800x600 canvas gives corners (-400,-300)
            // to (400,300) and an initial area of 480000.
            int halfWidth = canvas.Width / 2;
            int halfHeight = canvas.Height / 2;

            //List of points of the square
            Point[] pts = new Point[4] { new Point(-halfWidth, -halfHeight), new Point(halfWidth, -halfHeight), new Point(halfWidth, halfHeight), new Point(-halfWidth, halfHeight) };

            //Create the threads
            threads.Add(new Thread(canvas,pts[0],pts[1]));
            threads.Add(new Thread(canvas, pts[1], pts[2]));
            threads.Add(new Thread(canvas, pts[2], pts[3]));
            threads.Add(new Thread(canvas, pts[3], pts[0]));

            //Link threads
            Thread.LinkThreads(threads[0], threads[1]);
            Thread.LinkThreads(threads[1], threads[2]);
            Thread.LinkThreads(threads[2], threads[3]);
            Thread.LinkThreads(threads[3], threads[0]);

            //Compute area
            this.Area = CalculateArea(threads[0]);
        }

        //Constructs a web thread from a list of linked threads
        public WebThread(Canvas canvas,List<Thread> listThreads)
        {
            // The given list is kept as is, not copied, so later edits to this web also change the
            // caller's list.
            this.canvas = canvas;

            //Copy the threads
            this.threads = listThreads;

            //Ensure all the threads are linked
            foreach(Thread thr in threads)
            {
                // Only checked in debug builds; an unlinked thread in release makes CalculateArea
                // and CompactWebThread walk off the ring.
                Debug.Assert(thr.Next != null && thr.Prev != null, "There's a thread not linked!");
            }

            //Compute area
            this.Area = CalculateArea(threads[0]);
        }

        //Gets threads
        public List<Thread> Threads { get { return threads; } }

        //Gets the area
        public float Area { get; private set; }

        //Renders the web with the given thread renderer
        public void Render(ThreadRenderer renderer,BaseCamera camera,Color color)
        {
            //Start rendering threads
            renderer.StartRenderingThreads(camera);

            //Iterate each thread and render it
            foreach (Thread thread in threads)
            {
                thread.Render(renderer, color);
            }

            //End rendering threads
            renderer.EndRenderingThreads();
        }

        //Finds the threads that contain pt
        public void FindThreads(Point pt,ref List<Thread> list)
        {
            //Clear the list first
            list.Clear();
           
            //Iterate each thread 
            foreach (Thread thread in threads)
            {
                if (thread.PointInThread(pt))
                {
                    list.Add(thread);
                }
            }

        }

        //Checks if the given point is in any of the threads of the web
        public bool PointInWebThread(Point pt)
        {
            //Iterate each thread 
            foreach (Thread thread in threads)
            {
                if (thread.PointInThread(pt))
                {
                    return true;
                }
            }

            return false;
        }


        //Checks if the given thread is in when covering an area of a given thread
        //The given thread should be fully in the covered area
        public bool ThreadInWeb(Thread thread)
        {
            //If None of the thread extremes are within a web thread, end
            if(!PointInWebThread(thread.StartPoint))
            {
                return false;
            }

            // The start point is already known to lie on the web here, so the threads found
            // through cPoint are the ones touching it.
            CanvasPoint cPoint = new CanvasPoint(thread.Canvas, thread.StartPoint);

            List<Thread> intersectionThreads = cPoint.threads;

            bool found = false;

            // The loop body is empty: the test and the increment do the work, stopping at the
            // first thread that also holds the end point.
            for(int i= 0; !found && i < intersectionThreads.Count; found = intersectionThreads[i].PointInThread(thread.EndPoint),i++)
            {
            }

            return found;
        }

        //Compacts a web thread by eliminating unnecessary points
        public void CompactWebThread()
        {
            // Needs at least one thread; an empty list throws here.
            Thread iniThr = threads[0];

            Thread currThr = iniThr;

            do
            {
                Thread nextThread = currThr.Next;

                // Merges runs of threads with the same direction and drops zero-length ones, so a
                // straight edge split into three pieces becomes one thread.
                while (currThr.DirNorm == nextThread.DirNorm || nextThread.DirNorm == new Point(0, 0))
                {
                    //Compter the threads

                    currThr.EndPoint = nextThread.EndPoint;

                    // Relinking before removing keeps the ring closed while nextThread leaves the
                    // list.
                    Thread.LinkThreads(currThr, nextThread.Next);

                    //Remove it from the list
                    threads.Remove(nextThread);

                    //Set next
                    nextThread = currThr.Next;

                }

                // The loop ends on threads[0], which is never removed, because only threads after
                // currThr are merged away.
                currThr = nextThread;

            } while (currThr != threads[0]);

            //Calculate exterior area
            this.Area = CalculateArea(threads[0]);
        }

        //When drawing a thread, two options can apper. One from creating a clock-wise circle (starting from we know we are movinf right and ending when the thread has made a whole turn..) and the other a counter-clock-wise one
        //To make things easier, we'll save this two possible threads
        public void CreateWebThreadOptions(List<Thread> newThreads, out WebThread forward, out WebThread backwards)
        {
            forward = null;
            backwards = null;

            //Copy the new threads into a new list--the creation recquires two different pointers, we dont want to override them
            //The objective of this will be to copy the values

            List<Thread> forwardNewThreads = CopyListThreads(newThreads);
            // Both copies are needed because linking rewrites Next and Prev, and the forward and
            // backwards webs must not share new threads.
            List<Thread> backwardsNewThreads = CopyAndInvertListThreads(newThreads);

            //Iterate each thread in the original web and search where the extreme points are to construct the web
            //The extreme web contain the initial and final point of the new thread being added. Removing one of the threads and adding a new one order must be kept, so we want both the forward and backwards orders. Taht's why we have created the list of inverted threads.

            List<Thread> webThreads = this.threads;

            Point initialPoint = forwardNewThreads[0].StartPoint;
            Point finalPoint = forwardNewThreads[forwardNewThreads.Count - 1].EndPoint;

            Thread initialThread=null;
            Thread finalThread=null;
            
            // If a point touches two threads, as at a corner, the last one in list order wins.
            for (int i = 0; i <webThreads.Count; i++)
            {
                if(webThreads[i].PointInThread(initialPoint))
                {
                    initialThread = webThreads[i];
                }

                if(webThreads[i].PointInThread(finalPoint))
                {
                    finalThread = webThreads[i];
                }
            }

            //At this point, we should have found the two threads which are further away from our thread
            Debug.Assert(initialThread != null && finalThread != null, "Either the initial or final points are not within the web?!");

            // Without this check a release build would go on with null threads.
            if (initialThread == null || finalThread == null)
                return;

            //Each thread should be split into two threads, one beofre and one after the initial and final point
            Thread initialFirstForward, initialSecondForward, finalFirstForward, finalSecondForward;

            //Check if our thread only intersects with one thread in the web
            if(initialThread == finalThread)
            {
                //This is the case when both the initial and final points both intersect with the same thread
                //We need to sort them
                float tIni = initialThread.GetTFromPoint(initialPoint);
                float tFin = initialThread.GetTFromPoint(finalPoint);

                // Sorting by the parameter keeps the split pieces in the direction of the original
                // thread, whichever end of the new path comes first along it.
                if (tIni < tFin)
                {
                    initialFirstForward = new Thread(canvas, initialThread.StartPoint, initialPoint);
                    initialSecondForward = new Thread(canvas, initialPoint, finalPoint);
                    // In the single-thread case the middle piece is shared by both ends and is the
                    // part the new path replaces.
                    finalFirstForward = initialSecondForward;
                    finalSecondForward = new Thread(canvas, finalPoint, initialThread.EndPoint);
                }
                else
                {
                    finalFirstForward = new Thread(canvas, initialThread.StartPoint, finalPoint);
                    finalSecondForward = new Thread(canvas, finalPoint, initialPoint);
                    initialFirstForward = finalSecondForward;
                    initialSecondForward = new Thread(canvas, initialPoint, initialThread.EndPoint);
                }
            }
            else
            {
                //Otherwise, we just need to create our threads knowing the threads will intersect the new thread points
                initialFirstForward = new Thread(canvas, initialThread.StartPoint, initialPoint);
                initialSecondForward = new Thread(canvas, initialPoint, initialThread.EndPoint);
                finalFirstForward = new Thread(canvas, finalThread.StartPoint, finalPoint);
                finalSecondForward = new Thread(canvas, finalPoint, finalThread.EndPoint);
            }

            //Bypass the threads which are not within the forward web thread and link them
            Thread initialPrevForward = initialThread.Prev;
            Thread initialNextForward = initialThread.Next;
            Thread finalPrevForward = finalThread.Prev;
            Thread finalNextForward = finalThread.Next;

            //Check if the final thread is right before the initial thread..
            if (initialThread.Prev == finalThread || finalThread.Next==initialThread)
            {
                //If so, the configuration is the following
                //-Initial_b--final_b_Initial_f---final_f-
                //I should invert the initial and final point..

                Thread.LinkThreads(finalSecondForward, initialFirstForward);
            }
            else
            {
                Thread.LinkThreads(initialPrevForward, initialFirstForward);
                Thread.LinkThreads(finalSecondForward, finalNextForward);
            }

            //Join the new threads and link it properly
            Thread.LinkThreads(initialFirstForward, forwardNewThreads[0]);
            // Uses newThreads.Count because forwardNewThreads grows only after this line; both
            // counts are equal here.
            Thread.LinkThreads(forwardNewThreads[newThreads.Count - 1], finalSecondForward);

            //Add the rest of the web threads to the forward list, from the final point to the initial one

            Thread currThr = finalSecondForward;

            // Walks the ring from the new path's end back to its start, collecting the old threads
            // kept on this side.
            while (currThr != initialFirstForward)
            {
                forwardNewThreads.Add(currThr);

                currThr = currThr.Next;
            }

            forwardNewThreads.Add(initialFirstForward);

            forward = new WebThread(canvas, forwardNewThreads);

            //Repeat for backwards
            //Check if the initial thread is right before the final thread..
            if (finalPrevForward == initialThread || initialNextForward == finalThread)
            {
                Thread.LinkThreads(initialSecondForward, finalFirstForward);
            }
            else if(finalFirstForward != initialSecondForward)
            {
                Thread.LinkThreads(finalPrevForward, finalFirstForward);
                Thread.LinkThreads(initialSecondForward, initialNextForward);
            }

            //Join the new threads and link it properly
            Thread.LinkThreads(finalFirstForward, backwardsNewThreads[backwardsNewThreads.Count - 1]);
            Thread.LinkThreads(backwardsNewThreads[0], initialSecondForward);

            //Create the new list of backwards threads (restart vars)
            Thread lastBwd = backwardsNewThreads[0].Prev;
            currThr = backwardsNewThreads[0];

            backwardsNewThreads.Clear();

            while (currThr != lastBwd)
            {
                backwardsNewThreads.Add(currThr);

                currThr = currThr.Next;
            }

            backwardsNewThreads.Add(lastBwd);

            backwards = new WebThread(canvas, backwardsNewThreads);

            //Before ending, compact both threads-erase unnecessary points

            forward.CompactWebThread();
            backwards.CompactWebThread();
        }

        //Checks if the given position (point) is within the uncovered area
        public bool PointInsideUncoveredArea(Vector2 pos)
        {
            // Rounds to the nearest whole point, so 2.5 becomes 2 and 3.5 becomes 4 under banker's
            // rounding.
            Point pt = new Point((int)Math.Round(pos.X), (int)Math.Round(pos.Y));
            return PointInsideUncoveredArea(pt);
        }

        //Checks if the given position (point) is within the uncovered area
        public bool PointInsideUncoveredArea(Point pos)
        {
            //Example if I'm moving on the web, theoretically Im withing the uncovered area..Return false
            if(PointInWebThread(pos))
            {
                return false;
            }

            //Count the number of vertical lines which the ray (from (0,0) to pos) intersects with
            List<int> interXpoints = new List<int>();

            foreach (Thread t in threads)
            {
                // Only vertical threads are counted; the outline is built from horizontal and
                // vertical threads.
                if(t.IsHorizontal)
                {
                    continue;
                }

                //Depending on the direction it will ocurr on the start or end points
                Point pt1, pt2;

                t.GetMinMaxPt(out pt1, out pt2);

                // The half-open range counts a shared vertex once, so a ray through a corner is
                // not counted twice.
                if(pos.Y>pt1.Y && pos.Y<=pt2.Y)
                {
                    interXpoints.Add(pt1.X);
                }
            }

            Debug.Assert(interXpoints.Count % 2 == 0, "we should have an even number of crossing points?!");

            //Calculate how many of them are less thatn pt.x and how many of them are greater
            int countInterLess = 0, countInterGreater = 0;

            foreach (int xCoord in interXpoints)
            {
                // Only crossings left of pos are counted for the parity test; the right count is
                // kept but not used.
                if (xCoord < pos.X)
                    countInterLess++;
                else if (xCoord > pos.X)
                    countInterGreater++;

                else
                    //If it passes an intersection, pt is in the edge of the uncov area
                    return false;
            }

            //If the number is odd, it's inside uncov. area if its even it isnt
            bool isInside = (countInterLess % 2 == 1);

            return isInside;
        }

        //Checks if the given position (point) is within the covered area
        public bool PointOutsideUncoveredArea(Vector2 pos)
        {
            Point pt = new Point((int)Math.Round(pos.X), (int)Math.Round(pos.Y));
            return PointOutsideUncoveredArea(pt);
        }

        //Checks if the given position (point) is within the covered area
        public bool PointOutsideUncoveredArea(Point pos)
        {
            //Example if I'm moving on the web, theoretically Im withing the uncovered area..Return false
            if (PointInWebThread(pos))
            {
                return false;
            }

            //Count the number of vertical lines which the ray (from (0,0) to pos) intersects with
            List<int> interXpoints = new List<int>();

            foreach (Thread t in threads)
            {
                if (t.IsHorizontal)
                {
                    continue;
                }

                //Depending on the direction it will ocurr on the start or end points
                Point pt1, pt2;

                t.GetMinMaxPt(out pt1, out pt2);

                if (pos.Y > pt1.Y && pos.Y <= pt2.Y)
                {
                    interXpoints.Add(pt1.X);
                }
            }

            Debug.Assert(interXpoints.Count % 2 == 0, "we should have an even number of crossing points?!");

            //Calculate how many of them are less thatn pt.x and how many of them are greater
            int countInterLess = 0, countInterGreater = 0;

            foreach (int xCoord in interXpoints)
            {
                if (xCoord < pos.X)
                    countInterLess++;
                else if (xCoord > pos.X)
                    countInterGreater++;

                else
                    //If it passes an intersection, pt is in the edge of the uncov area
                    return false;
            }

            //If the number is odd, it's inside uncov. area if its even it isnt
            bool isInside = (countInterLess % 2 == 1);

            // Points on the web and on a vertical edge return false here as well, so this is not
            // the plain negation of PointInsideUncoveredArea.
            return !isInside;
        }

        //Checks if the given segment intersects with any (the closest) of the threads in the web
        public bool DoesSegmentCrossWeb(Segment2D segment, out Vector2 crossingPt, out Thread crossingThread)
        {
            crossingPt = segment.P1;
            crossingThread = null;
            // The smallest parameter along the segment picks the crossing closest to P1.
            float minT = float.MaxValue;

            foreach (Thread t in threads)
            {
                Vector2 intersectionPoint = Vector2.Zero;

                if (t.DoesSegmentCrossThread(segment, ref intersectionPoint))
                {
                    //Check if the crossing point is the closest..
                    float auxT = segment.GetTFromPoint(intersectionPoint);

                    if (auxT < minT)
                    {
                        crossingPt = intersectionPoint;
                        crossingThread = t;
                        minT = auxT;
                    }
                }
            }

            return crossingThread != null;
        }

        //Checks if the given thread touches the web; newEnd is the touching point closest to its start
        public bool IntersectsWeb(Thread t, out Point newEnd)
        {
            newEnd = t.EndPoint;
            bool intersects = false;
            float minDist = float.MaxValue;

            foreach (Thread webThread in threads)
            {
                Point itPoint = new Point();
                if (Thread.Intersect(t, webThread, ref itPoint))
                {
                    float dist = GeometryUtils2D.Distance(t.StartPoint, itPoint);
                    if (dist < minDist)
                    {
                        minDist = dist;
                        newEnd = itPoint;
                        intersects = true;
                    }
                }
            }

            return intersects;
        }

        //Checks if a circile intersects any of the threads...
        public bool DoesCircleIntersectWeb(Vector2 center, float radius, out Vector2 bestPosOut, out Thread intersectingThread)
        {
            bestPosOut = center;
            intersectingThread = null;
            bool returnValue = false;
            float minDist = float.MaxValue;

            for (int i = 0; i < threads.Count; i++)
            {
                float dist = threads[i].DistanceToPoint(center);

                // All threads closer than the radius make this return true, but only the closest
                // one sets the corrected position.
                if (dist < radius)
                {
                    returnValue = true;

                    //Calculate how much we need to move in the direction outside of the thread to move the sphere outside
                    if (dist < minDist)
                    {
                        minDist = dist;
                        intersectingThread = threads[i];

                        // Moves the centre by radius minus distance along the thread's inside
                        // direction, so a circle of radius 5 at distance 2 moves 3 units.
                        float movementCorrection = radius - dist;

                        Vector2 correction = movementCorrection * new Vector2(intersectingThread.InsideDirNorm.X, intersectingThread.InsideDirNorm.Y);

                        bestPosOut = center + correction;
                    }
                }
            }

            return returnValue;
        }

        //Finds the nearest position withing a given point which is valid..
        public Vector2 FindNearestPointInsideUncoveredArea(Vector2 pos)
        {
            //If the position is already valid, return it
            if(PointInsideUncoveredArea(pos))
            {
                return pos;
            }

            Vector2 closestPos = pos;
            float minDist = float.MaxValue;

            Thread closestThread = null;

            //Find the closest point to the web segments
            foreach(Thread t in threads)
            {
                Segment2D seg = t.Segment;

                Vector2 pt1;
                float dist = seg.DistanceToPoint(pos, out pt1);

                if(dist<minDist)
                {
                    closestPos = pt1;
                    closestThread = t;
                    minDist = dist;
                }
            }

            //The closest point may be a vertice, in such case this algorithm will be bad!
            //Take it to the extremes where a vertice condition may appear..
            Point intPt = new Point((int)Math.Round(closestPos.X), (int)Math.Round(closestPos.Y));

            float intT = closestThread.GetTFromPoint(intPt);

            // The parameter tells whether the closest point lies inside the thread or at or past
            // one of its ends.
            if(intT>0f && intT<1f)
            {
                //Surpass the thread circumventing the crossing point towards inside
                Point dir = closestThread.InsideDirNorm;

                // A one-unit step along the inside direction moves the point off the thread.
                closestPos += new Vector2(dir.X, dir.Y);
            }
            else if(intT<=0f)
            {
                //Closest to beginning
                intPt = closestThread.StartPoint;

                Point dir = closestThread.InsideDirNorm;

                // At a vertex both neighbouring inside directions are added, so the point moves
                // diagonally off the corner.
                Point prevDir = closestThread.Prev.InsideDirNorm;

                //Go outside...
                closestPos = new Vector2(intPt.X + dir.X + prevDir.X, intPt.Y + dir.Y + prevDir.Y);

            }
            else 
            {
                //Closest to end...
                intPt = closestThread.EndPoint;

                Point dir = closestThread.InsideDirNorm;

                Point prevDir = closestThread.Next.InsideDirNorm;

                //Go outside...
                closestPos = new Vector2(intPt.X + dir.X + prevDir.X, intPt.Y + dir.Y + prevDir.Y);

            }

            return closestPos;
        }


        //Finds the closest point on one of the threads given a position withing the boundaries
        //Used in the shotgun shooting
        public Point FindClosestPointOnWeb(Point pt)
        {
            //Get the closest thread and closest point on it

            float minDist = float.MaxValue;
            Point minPt = pt;

            foreach (Thread t in threads)
            {
                Point currPt;
                float dist = t.DistanceToPoint(pt, out currPt);

                if (dist < minDist)
                {
                    minPt = currPt;
                    minDist = dist;
                }
            }

            return minPt;
        }

        //Calculates the covered area given an initial thread and all of its successors
        public static float CalculateArea(Thread iniThread)
        {
            
            //Calculate the area which the thread surrounds

            int area;

            Thread currThr = iniThread;

            //Init area
            area = currThr.StartPoint.X * currThr.EndPoint.Y - currThr.StartPoint.Y * currThr.EndPoint.X;

            currThr = currThr.Next;

            //Iterate each thread 
            int numIter = 0;

            // The 2048 cap stops a broken ring from looping forever; past it the area is partial.
            while (currThr != iniThread&& numIter<2048)
            {

                // Each term is the cross product of the thread's end points, as in the shoelace
                // formula.
                int crossTerm = currThr.StartPoint.X * currThr.EndPoint.Y - currThr.StartPoint.Y * currThr.EndPoint.X;

                area += crossTerm;

                //Iterate..
                currThr = currThr.Next;

                numIter++;
            }

            Debug.Assert(numIter < 2048, "Something is wrong if we've done " + 2048 + " iterations... probably an infinte loop in the threads?");

            // The absolute value makes the area the same for clockwise and counter-clockwise
            // rings; the 4 corners of a 800x600 square give 480000.
            return 0.5f * Math.Abs(area);
        }


        //COPY OF A LIST OF THREADS-WITHOUT COPYING THE PTS!

        static public List<Thread> CopyListThreads(List<Thread> threads)
        {
            //Create a list..
            List<Thread> newThreads = new List<Thread>(threads.Count);

            for (int i = 0; i < threads.Count; i++)
            {
                Thread auxThr = new Thread(threads[i].Canvas, threads[i].StartPoint, threads[i].EndPoint);
                newThreads.Add(auxThr);
            }

            for (int i = 0; i < threads.Count; i++)
            {
                // IndexOf is linear, so the copy takes quadratic time in the number of threads.
                int prevIndex = threads.IndexOf(threads[i].Prev);
                int nextIndex = threads.IndexOf(threads[i].Next);

                // Links to threads outside the list are left null on the copy.
                if (prevIndex >= 0 && prevIndex < threads.Count)
                {
                    newThreads[i].Prev = newThreads[prevIndex];
                }

                if (nextIndex >= 0 && nextIndex < threads.Count)
                {
                    newThreads[i].Next = newThreads[nextIndex];
                }
            }

            return newThreads;
        }

        static public List<Thread>CopyAndInvertListThreads(List<Thread> threads)
        {
            //Create a list..
            List<Thread> newThreads = new List<Thread>(threads.Count);

            for (int i = 0; i < threads.Count; i++)
            {
                // Each copy runs the other way and swaps Next and Prev, so the inverted list goes
                // along the same path in reverse.
                Thread auxThr = new Thread(threads[i].Canvas, threads[i].EndPoint, threads[i].StartPoint);
                newThreads.Add(auxThr);
            }

            for (int i = 0; i < threads.Count; i++)
            {
                int prevIndex = threads.IndexOf(threads[i].Prev);
                int nextIndex = threads.IndexOf(threads[i].Next);

                if (prevIndex >= 0 && prevIndex < threads.Count)
                {
                    newThreads[i].Next = newThreads[prevIndex];
                }

                if (nextIndex >= 0 && nextIndex < threads.Count)
                {
                    newThreads[i].Prev = newThreads[nextIndex];
                }
            }

            return newThreads;

        }
    }

}
