using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared.Utils;

using Debug = System.Diagnostics.Debug;

namespace Logic
{
    /// <summary>
    /// Class for generation of the polygon representing the uncovered area
    /// for the web (or portable) version of the game.
    /// 
    /// Basically, if we don't have access to the stencil buffer for masking
    /// polygons, we need to mask them by hand. This is, this class receives
    /// the colour mask and generates the uncovered area polygon (a
    /// set of small triangles) so that we can clip it using textures.
    /// 
    /// Sort of implementation of this algorithm was taken from:
    /// http://www.geometrictools.com/Documentation/TriangulationByEarClipping.pdf
    /// </summary>
    public class UncoveredAreaPolygon
    {
        /// <summary>
        /// The maximum number of vertices for the poligon representing the uncovered
        /// area in the level.
        /// </summary>
        public const int VertexBufferSize = 4096;

        /// <summary>
        /// The depth for which the uncovered area will be rendered
        /// </summary>
        public const float DefaultZ = 90.0f;

        /// <summary>
        /// The referenced level
        /// </summary>
        private Canvas canvas;

        /// <summary>
        /// The colour mask to be used for the polygon
        /// </summary>
        private Color mask = new Color();

        /// <summary>
        /// Our vertex buffer for the polygon
        /// </summary>
        private VertexPositionColorTexture[] vertices = null;

        /// <summary>
        /// The number of triangles in the polygon
        /// </summary>
        private int numTriangles = 0;

        /// <summary>
        /// An auxiliary list of process sides in the algorithm. Once the algorithm
        /// end this list should be empty and the polygon gurranteed to be populated with
        /// triangles
        /// </summary>
        private List<Segment2D> sides = new List<Segment2D>(256);

        /// <summary>
        /// The polygon constructor.
        /// 
        /// This constructor will receive the mask colour which will be used for the rest of
        /// the life of the polygon. Also, the constructor requires a canvas to draw to
        /// </summary>
        /// <param name="mask"></param>
        public UncoveredAreaPolygon(Canvas canvas, Color uncoveredAreaMask)
        {
            // Holds 4096 vertices, which is at most 1365 triangles (3 per triangle). AddTriangle
            // does no bounds check.
            vertices    = new VertexPositionColorTexture[VertexBufferSize];
            GeneratePolygonForWeb(canvas, uncoveredAreaMask);
        }

        public Color Mask
        {
            get
            {
                return mask;
            }
            set
            {
                mask = value;
            }
        }

        public VertexPositionColorTexture[] Vertices
        {
            get
            {
                return vertices;
            }
        }

        public int NumTriangles
        {
            get
            {
                return numTriangles;
            }
        }

        public void Render()
        {
            canvas.BackgroundTexture.RenderUncoveredArea(canvas.Camera, vertices, numTriangles);
        }

        /// <summary>
        /// Ear clipping: each pass cuts one triangle off the polygon and replaces two sides with
        /// one, so the side count drops by one each time. A polygon with n sides gives n-2
        /// triangles.
        /// </summary>
        public void GeneratePolygonForWeb(Canvas canvas, Color uncoveredAreaMask)
        {
            this.numTriangles   = 0;

            this.canvas         = canvas;
            this.mask           = uncoveredAreaMask;

            // Generate the list of sides to work on
            GenerateListSides(canvas);


            // The last three sides become the final triangle, and then only its new closing side
            // is left in the list.
            while (sides.Count >= 3)
            {
                int oneIndex;
                int otherIndex;

                Vector2 sharedPos;
                Vector2 p0;
                Vector2 p1;

                FindEar(out oneIndex, out otherIndex, out sharedPos, out p0, out p1);
                Debug.Assert(otherIndex >= 0 && otherIndex < sides.Count, "What?! We don't have another segment sharing this vertex?");

                // add a new triangle into our vertex buffer
                AddTriangle(sharedPos, p0, p1);
                // The higher index is removed first so that the lower index still points at the
                // same side.
                Debug.Assert(oneIndex < otherIndex, "oneIndex must always be < than otherIndex");

                // Get rid of old sides
                sides.RemoveAt(otherIndex);
                sides.RemoveAt(oneIndex);

                // get one new side
                sides.Add(new Segment2D(p0, p1));
            }
        }

        /// <summary>
        /// Converts the level into a list of sides to work on in the algorithm
        /// </summary>
        private void GenerateListSides(Canvas canvas)
        {
            sides.Clear();

            // Every thread segment is treated as a polygon side. The sides must form one closed
            // loop that shares exact endpoints, within a squared distance of 0.0001.
            foreach(Thread t in canvas.Web.Threads)
            {
                sides.Add(t.Segment);
            }
        }

        /// <summary>
        /// Finds an ear in the polygon
        /// </summary>
        /// <param name="index1"></param>
        /// <param name="index2"></param>
        private void FindEar(out int oneIndex, out int otherIndex, out Vector2 sharedPos, out Vector2 p0, out Vector2 p1)
        {
            Debug.Assert(sides.Count >= 3, "We have less than 3 sides?!");

            oneIndex    = -1;
            otherIndex  = -1;
            sharedPos   = new Vector2();
            p0          = new Vector2();
            p1          = new Vector2();

            // Three sides are already a triangle, so no test for an ear is needed.
            if(sides.Count == 3)
            {
                oneIndex    = 0;
                sharedPos   = sides[oneIndex].P0;

                otherIndex = FindIndexOfSideSharingPoint(oneIndex, sharedPos, out p0, out p1);

                return;
            }

            // If no vertex passes both tests, the loop ends and the last candidate tried is used
            // anyway.
            for(int i = 0; i < sides.Count; i++)
            {
                oneIndex    = i;
                sharedPos   = sides[i].P0;

                otherIndex  = FindIndexOfSideSharingPoint(oneIndex, sharedPos, out p0, out p1);
                Debug.Assert(otherIndex >= 0 && otherIndex < sides.Count, "The vertex is not shared?!");

                // A candidate is an ear when its closing segment lies inside the polygon and no
                // other vertex falls inside the triangle it forms.
                if(InsidePolygon(new Segment2D(p0, p1)) && !CoveringAnyPoint(sharedPos, p0, p1))
                {
                    break;
                }

                // Now try the other direction (the other vertex of the first side as a start)
                sharedPos   = sides[i].P1;
                otherIndex  = FindIndexOfSideSharingPoint(oneIndex, sharedPos, out p0, out p1);
                Debug.Assert(otherIndex >= 0 && otherIndex < sides.Count, "The vertex is not shared?!");

                if (InsidePolygon(new Segment2D(p0, p1)) && !CoveringAnyPoint(sharedPos, p0, p1))
                {
                    break;
                }
            }

            Debug.Assert(oneIndex != otherIndex);

            // Sorted so the caller can remove the higher index first.
            if (oneIndex > otherIndex)
            {
                int t     = oneIndex;
                oneIndex  = otherIndex;
                otherIndex = t;
            }
        }

        /// <summary>
        /// Adds a triangle into the polygon
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        private void AddTriangle(Vector2 p0, Vector2 p1, Vector2 p2)
        {
            // Triangles are stored as flat triples. Triangle k uses vertices 3k, 3k+1 and 3k+2.
            int index = 3 * numTriangles;

            vertices[index].Color              = mask;
            vertices[index].Position           = new Vector3(p0.X, p0.Y, DefaultZ);
            vertices[index].TextureCoordinate  = GetTextureUV(p0);

            vertices[index + 1].Color              = mask;
            vertices[index + 1].Position           = new Vector3(p1.X, p1.Y, DefaultZ);
            vertices[index + 1].TextureCoordinate  = GetTextureUV(p1);

            vertices[index + 2].Color              = mask;
            vertices[index + 2].Position           = new Vector3(p2.X, p2.Y, DefaultZ);
            vertices[index + 2].TextureCoordinate  = GetTextureUV(p2);

            numTriangles++;
        }

        /// <summary>
        /// Calculates the UV texture coordinates for a world position in the
        /// level.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private Vector2 GetTextureUV(Vector2 pos)
        {
            // Maps canvas bounds to 0..1. For example, Left=100, Width=200 and X=150 give u=0.25.
            float u = (pos.X - canvas.Left) / canvas.Width;
            float v = (pos.Y - canvas.Top) / canvas.Height;

            return new Vector2(u, v);
        }

        /// <summary>
        /// Given a list of sides and a vertex, this method returns the
        /// segment sharing that vertex and the opposite vertex to p.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private int FindIndexOfSideSharingPoint(int iniSegment, Vector2 sharedPt, out Vector2 p0, out Vector2 p1)
        {
            Debug.Assert(Vector2.DistanceSquared(sharedPt, sides[iniSegment].P0) < 0.0001f || Vector2.DistanceSquared(sharedPt, sides[iniSegment].P1) < 0.0001f,
                         "The given point doesn't belong to the given segment!");
            if (Vector2.DistanceSquared(sharedPt, sides[iniSegment].P0) < 0.0001f)
            {
                p0          = sides[iniSegment].P1;
                sharedPt    = sides[iniSegment].P0;
            }
            else
            {
                p0          = sides[iniSegment].P0;
                sharedPt    = sides[iniSegment].P1;
            }

            // If no neighbour is found, p1 equals p0 and the method returns -1.
            p1 = p0;

            for (int i = 0; i < sides.Count; i++)
            {
                if (i == iniSegment)
                {
                    continue;
                }

                if (Vector2.DistanceSquared(sharedPt, sides[i].P0) < 0.0001f)
                {
                    p1 = sides[i].P1;
                    return i;
                }

                if (Vector2.DistanceSquared(sharedPt, sides[i].P1) < 0.0001f)
                {
                    p1 = sides[i].P0;
                    return i;
                }
            }

            return -1;
        }

        private void LogSides()
        {
            Log.WriteLine("Sides:");
            for (int i = 0; i < sides.Count; i++)
            {
                string text = String.Format("({0:0.0}, {1:0.0}) -> ({2:0.0}, {3:0.0})",
                                            sides[i].P0.X, sides[i].P0.Y,
                                            sides[i].P1.X, sides[i].P1.Y);
                Log.WriteLine(text);
            }
        }

        private bool InsidePolygon(Segment2D segment)
        {
            for(int i = 0; i < sides.Count; i++)
            {
                // Sides that touch the segment at an endpoint would always report an intersection,
                // so they are skipped.
                if(SharePoint(segment, sides[i]))
                {
                    continue;
                }

                Vector2? pos;
                if(GeometryUtils2D.DoIntersect(segment, sides[i], out pos))
                {
                    return false;
                }
            }

            // The point tests cast rays perpendicular to the segment.
            Vector2 dir     = segment.DirNormalized;
            Vector2 orto    = new Vector2(-dir.Y, dir.X);

            bool p0 = InsidePolygon(segment.GetPoint(0.33f), orto);
            bool p2 = InsidePolygon(segment.GetPoint(0.66f), orto);
            bool p1;

            // if p0 != p2 then try p1!
            if(p0 != p2)
            {
                p1 = InsidePolygon(segment.GetPoint(0.5f), orto);
            }
            else
            {
                p1 = p0;
            }

            return p1;
        }

        private bool SharePoint(Segment2D s0, Segment2D s1)
        {
            bool share = (Vector2.DistanceSquared(s0.P0, s1.P0) < 0.0001f || Vector2.DistanceSquared(s0.P0, s1.P1) < 0.0001f ||
                          Vector2.DistanceSquared(s0.P1, s1.P0) < 0.0001f || Vector2.DistanceSquared(s0.P1, s1.P1) < 0.0001f);
            return share;
        }

        private bool InsidePolygon(Vector2 p, Vector2 dir)
        {
            // dir must be about unit length, so the 10000-unit ray is long enough to leave the
            // level.
            Debug.Assert(dir.LengthSquared() >= 0.5f);

            Segment2D ray           = new Segment2D(p, p + 10000.0f * dir);
            List<Vector2> hitPoints = new List<Vector2>();

            int hits = 0;
            for(int i = 0; i < sides.Count; i++)
            {
                Vector2? pos;
                if(GeometryUtils2D.DoIntersect(ray, sides[i], out pos))
                {
                    // A ray through a shared vertex crosses two sides at the same point. The
                    // second hit cancels the first, so the vertex does not add to the crossing
                    // count.
                    bool vertex = hitPoints.Exists(v => Vector2.DistanceSquared(pos.Value, v) < 0.0001f);

                    if(!vertex)
                    {
                        hits++;
                        hitPoints.Add(pos.Value);
                    }
                    else
                    {
                        hits--;
                    }
                }
            }

            // An odd number of crossings means the point is inside.
            return (hits % 2) == 1;
        }

        private bool CoveringAnyPoint(Vector2 p0, Vector2 p1, Vector2 p2)
        {
            foreach(Segment2D s in sides)            
            {
                Vector2 a = s.P0;
                Vector2 b = s.P1;

                // The triangle's own corners are excluded, since they always lie on the triangle.
                if(!PointIsVertexInTriangle(a, p0, p1, p2) && GeometryUtils2D.PointInTriangle(a, p0, p1, p2) ||
                   !PointIsVertexInTriangle(b, p0, p1, p2) && GeometryUtils2D.PointInTriangle(b, p0, p1, p2))
                {
                    return true;
                }
            }

            return false;
        }
        
        private bool PointIsVertexInTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
        {
            float pa = Vector2.DistanceSquared(p, a);
            float pb = Vector2.DistanceSquared(p, b);
            float pc = Vector2.DistanceSquared(p, c);

            // This tolerance is ten times tighter than the 0.0001 used elsewhere in this class.
            return (pa < 0.00001f || pb < 0.00001f || pc < 0.00001f);
        }
    }
}
