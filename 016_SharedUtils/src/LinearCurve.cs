/*
 * Stores a piecewise linear function as control points kept in ascending X order and evaluates it
 * by interpolating between the two neighbours of x, holding the first or last Y outside the
 * covered range. Adding, modifying and constructing keep the order by inserting in place or
 * re-sorting, and GetValue relies on it. The Min and Max bounds are stored apart from the points
 * and here only scale the matching tolerance of RemovePoint by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Shared.Utils
{
    public class LinearCurve : IPointsCurve
    {
        #region Member Attributes

        List<Vector2> points = new List<Vector2>();
        
        #endregion Member Attributes

        #region Constructor

        public LinearCurve()
        {
            this.MinX = 0.0f;
            this.MinY = 0.0f;
            this.MaxX = 1.0f;
            this.MaxY = 1.0f;
        }

        public LinearCurve(float minX, float maxX, float minY, float maxY)
        {
            this.MinX = minX;
            this.MaxX = maxX;
            this.MinY = minY;
            this.MaxY = maxY;
        }

        /// <summary>
        /// Needs at least one point. The list is kept by reference and sorted in place, so the
        /// caller's list is reordered and later edits to it change the curve.
        /// </summary>
        public LinearCurve(List<Vector2> points)
        {
            this.MinX = points[0].X;
            this.MaxX = points[0].X;
            this.MinY = points[0].Y;
            this.MaxY = points[0].Y;
            this.points = points;
            SortPoints();
        }

        public LinearCurve(List<Vector2> points, float minX, float maxX, float minY, float maxY)
        {            
            this.MinX = minX;
            this.MaxX = maxX;
            this.MinY = minY;
            this.MaxY = maxY;
            this.points = points;
            SortPoints();
        }

        #endregion Constructor

        #region IProperties

        public float MinX { get; set; }
        public float MaxX { get; set; }

        public float MinY { get; set; }
        public float MaxY { get; set; }

        [XmlIgnore]
        public int NumPoints
        {
            get { return points.Count; }
        }

        public List<Vector2> Points
        {
            get { return this.points; }
            // Assigning here skips sorting, so an unsorted list makes GetValue pick wrong
            // intervals.
            set { this.points = value; }
        }

        #endregion IProperties

        #region IMethods

        public void AddPoint(Vector2 point)
        {
            int j;
            // Stops at the first point with a larger X, so a new point whose X is already present
            // goes after the existing ones; X values {0,1,3} plus X 1 insert at index 2.
            for (j = 0; j < points.Count; j++)
            {
                if (point.X < points[j].X)
                    break;
            }

            if (j == points.Count)
            {
                points.Add(point);
            }
            else
            {
                points.Insert(j, point);
            }  
        }

        public void RemovePoint(Vector2 point)
        {
            // Tolerance is 0.01% of each range, e.g. 0.001 for X from 0 to 10; only the first
            // point within it is removed.
            float epsilonX = 0.0001f * (MaxX - MinX);
            float epsilonY = 0.0001f * (MaxY - MinY);

            int rmPt = points.FindIndex((Vector2 pt) =>
                {
                    return (Math.Abs(point.X - pt.X) <= epsilonX && Math.Abs(point.Y - pt.Y) <= epsilonY);
                });
            
            if (rmPt >= 0)
                points.RemoveAt(rmPt);            
        }

        public void RemovePoint(int pointIndex)
        {
            if (pointIndex < 0 || pointIndex >= points.Count)            
                return;
            
            points.RemoveAt(pointIndex);         
        }

        public Vector2 GetPoint(int index)
        {
            Debug.Assert(index >= 0 || index < points.Count, "Index out of bound");
            // Out-of-range indexes return the zero vector instead of throwing.
            if (index < 0 || index >= points.Count)
                return Vector2.Zero;

            return points[index];
        }

        public void ModifyPoint(int index, Vector2 newPos)
        {
            Debug.Assert(index >= 0 || index < points.Count, "Index out of bound");
            if (index < 0 || index >= points.Count)
                return;

            points[index] = newPos;

            // Re-sorting can move the point to another index, and since List.Sort is not stable,
            // points sharing an X may swap.
            SortPoints();
        }        

        public float GetValue(float x)
        {
            int numPts = points.Count;

            // If there's no point at all return zero.
            if (numPts == 0)
                return 0.0f;

            // If there's only one point.
            if (numPts == 1 || x <= points[0].X)
            {
                return points[0].Y;
            }

            // Find the range of points where x is.
            int j;
            // Finds the half-open interval [X(j-1), X(j)) holding x; two points with equal X form
            // an empty interval, so lambda never divides by zero.
            for (j = 1; j < numPts; j++)
            {
                if (x >= points[j - 1].X && x < points[j].X)
                    break;
            }

            // If we didn't find the points above, it means that
            // it should be the last one.
            if (j == numPts)
            {
                return points[numPts - 1].Y;
            }

            // x is in between two points, do linear interpolation.
            float lambda = (x - points[j - 1].X) / (points[j].X - points[j - 1].X);
            // Example: points (0,0) and (2,10) with x 0.5 give lambda 0.25 and y 2.5.
            float y = (1.0f - lambda) * points[j - 1].Y + lambda * points[j].Y;
            return y;
        }

        #endregion IMethods

        #region Private Methods

        private void SortPoints()
        {
            points.Sort(ComparePoints);
        }

        /// <summary>
        /// Orders by X alone; points with equal X compare equal whatever their Y.
        /// </summary>
        public static int ComparePoints(Vector2 a, Vector2 b)
        {
            if (a.X < b.X)
                return -1;
            else if (a.X > b.X)
                return 1;
            
            return 0;
        }

        #endregion Private Methods
    }
}
