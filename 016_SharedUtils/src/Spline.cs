using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    /// <summary>
    /// Generic math helper class.  This basically allows us to have generic equations where we might be dealing with floats,
    /// Vector2s, Vector3s, etc.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    abstract class GenericMathHelperClass<T>
    {
        /// <summary>
        /// Multiplies a by b
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public abstract T Multiply(float a, T b);

        /// <summary>
        /// Adds a + b
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public abstract T Add(T a, T b);
    }

    /// <summary>
    /// Each helper supplies the scalar multiply and add that Evaluate needs for one value type.
    /// </summary>
    class FloatMathHelperClass : GenericMathHelperClass<float>
    {
        public override float Multiply(float a, float b)
        {
            return a * b;
        }

        public override float Add(float a, float b)
        {
            return a + b;
        }
    }

    class Vector2MathHelperClass : GenericMathHelperClass<Vector2>
    {
        public override Vector2 Multiply(float a, Vector2 b)
        {
            return a * b;
        }
        public override Vector2 Add(Vector2 a, Vector2 b)
        {
            return a + b;
        }
    }

    class Vector3MathHelperClass : GenericMathHelperClass<Vector3>
    {
        public override Vector3 Multiply(float a, Vector3 b)
        {
            return a * b;
        }
        public override Vector3 Add(Vector3 a, Vector3 b)
        {
            return a + b;
        }
    }

    class Vector4MathHelperClass : GenericMathHelperClass<Vector4>
    {
        public override Vector4 Multiply(float a, Vector4 b)
        {
            return a * b;
        }
        public override Vector4 Add(Vector4 a, Vector4 b)
        {
            return a + b;
        }
    }

    /// <summary>
    /// Represents a catmull-rom spline, basically a curve that goes through each of its control points.
    /// 
    /// The difference between the algorithms below is that I slightly change the basis matrix.  The DirectX control points don't
    /// actually go through all the control points, whereas mine sort of do.  I use the following matrix and it works fine:
    /// -1/6   1/2  -1/2   1/6
    /// 1/2   -1    1/2    0
    /// -1/2   0    1/2    0
    /// 1/6  2/3   1/6    0
    /// 
    /// To remedy to have the spline pass through its first and last points, add additional control points or copies of its
    /// first and last points.  
    /// </summary>
    public class Spline<T>
    {
        /// <summary>Math helper</summary>
        GenericMathHelperClass<T> genericMathHelper;

        /// <summary>
        /// The control points of this spline, the spline pass through all of these
        /// </summary>
        List<T> controlPoints;

        /// <summary>
        /// Control points used while performing a spline evaluation.  This is an optimization to avoid 
        /// creating garbage and stressing out the garbage collector.
        /// </summary>
        T[] evaluationCtrlPoints = new T[4];

        /// <summary>
        /// Create a spline
        /// </summary>
        public Spline()
        {
            controlPoints = new List<T>();
            CreateGenericMathHelper();
        }

        /// <summary>
        /// Create a spline using the passed in points as its initial control points
        /// </summary>
        /// <param name="pts"></param>
        public Spline(List<T> pts)
        {
            controlPoints = new List<T>(pts);
            CreateGenericMathHelper();
        }

        /// <summary>
        /// Spline matrix that assists in the spline evaluation
        /// </summary>
        static Matrix SplineMatrix = new Matrix(
                        -1.0f / 6.0f, 1.0f / 2.0f, -1.0f / 2.0f, 1.0f / 6.0f,
                        1.0f / 2.0f, -1.0f, 1.0f / 2.0f, 0.0f,
                        -1.0f / 2.0f, 0.0f, 1.0f / 2.0f, 0.0f,
                        1.0f / 6.0f, 2.0f / 3.0f, 1.0f / 6.0f, 0.0f);
        /// <summary>
        /// This transpose is stored for reuse and is not read by any method shown here.
        /// </summary>
        static Matrix TransposeSplineMatrix = Matrix.Transpose(SplineMatrix);

        /// <summary>
        /// Get a read-only list of the control point for this Spline
        /// </summary>
        public ReadOnlyCollection<T> ControlPoints
        {
            // Each call wraps the live list, so the view reflects later edits but allocates a new
            // wrapper.
            get { return new ReadOnlyCollection<T>(controlPoints); }
        }

        /// <summary>
        /// Create the proper generic math helper class
        /// </summary>
        public void CreateGenericMathHelper()
        {
            // For any type other than float and the three vectors the helper stays null, and
            // Evaluate on a valid spline would then fail.
            genericMathHelper = null;

            if (typeof(T) == typeof(float))
            {
                genericMathHelper = new FloatMathHelperClass() as GenericMathHelperClass<T>;
            }
            else if (typeof(T) == typeof(Vector2))
            {
                genericMathHelper = new Vector2MathHelperClass() as GenericMathHelperClass<T>;
            }
            else if (typeof(T) == typeof(Vector3))
            {
                genericMathHelper = new Vector3MathHelperClass() as GenericMathHelperClass<T>;
            }
            else if (typeof(T) == typeof(Vector4))
            {
                genericMathHelper = new Vector4MathHelperClass() as GenericMathHelperClass<T>;
            }
        }

        /// <summary>
        /// Adds a control point to the spline
        /// </summary>
        /// <param name="pt"></param>
        public void AddPoint(T pt)
        {
            controlPoints.Add(pt);
        }

        /// <summary>
        /// Adds a control point at a specific index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pt"></param>
        public void InsertPoint(int index, T pt)
        {
            controlPoints.Insert(index, pt);
        }

        /// <summary>
        /// Remove a point at a particular index
        /// </summary>
        /// <param name="index"></param>
        public void RemovePoint(int index)
        {
            controlPoints.RemoveAt(index);
        }

        /// <summary>
        /// Extends both ends of the spline so that the curve passes through each 
        /// control point in the spline.  When you use this method once, you can use
        /// all regular sones methods (like Evaluate) with splines.
        /// </summary>
        public void ExtendInitialAndFinalPoints()
        {
            // The guard still returns early in release builds where the assert is compiled out.
            Debug.Assert(controlPoints.Count > 0, "Can't extend a list of 0 points!");
            if (controlPoints.Count == 0)
                return;

            // Add on two dummy points to each end
            controlPoints.Insert(0, controlPoints[0]);
            // Two copies at each end make the first and last real points reachable at the ends of
            // the parameter range.
            controlPoints.Insert(0, controlPoints[0]);

            controlPoints.Add(controlPoints[controlPoints.Count - 1]);
            controlPoints.Add(controlPoints[controlPoints.Count - 1]);
        }

        /// <summary>
        /// Clear this catmull-rom spline and start over
        /// </summary>
        public void Clear()
        {
            controlPoints.Clear();
        }

        /// <summary>
        /// Lets the user know whether this spline is valid, i.e. whether the spline passes the minimum requirement of 4 points
        /// </summary>
        public bool Valid()
        {
            // A segment blends four consecutive points, so fewer than four cannot be evaluated.
            return (controlPoints.Count >= 4);
        }

        /// <summary>
        /// Evaluate this spline at a value that ranges from 0.0f to Length of this spline.
        /// 
        /// Rounding down, this will find the index of two control points that need to be interpolated with. Find the percentage distance
        /// between those two control points according to t and use that as a basis for interpolation.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public T Evaluate(float t)
        {
            T ret = default(T);

            if (!Valid())
            {
                return ret;
            }
            // Negative t returns the first stored point, which equals the curve start only after
            // ExtendInitialAndFinalPoints.
            if (t < 0.0f)
            {
                // Return the beginning of the curve if it's before what should be possible
                return controlPoints[0];
            }
            else if (t >= controlPoints.Count - 3)
            {
                // Return the last point of the curve if it's past what should be possible
                return controlPoints[controlPoints.Count - 1];
            }
            else
            {
                // Get integer index of this position
                int i0 = (int)Math.Floor(t);
                // The window of four points starting at i0 stays in range because i0 is at most
                // Count minus 4 here.
                for (int i = 0; i < 4; i++)
                    evaluationCtrlPoints[i] = controlPoints[i0 + i];
                float fracT = t - i0;

                float tSquared = fracT * fracT;
                float tCubed = tSquared * fracT;
                Vector4 tVector = new Vector4(tCubed, tSquared, fracT, 1.0f);
                // The row vector (t cubed, t squared, t, 1) times the basis gives the four blend
                // weights; at t of 0 they are 1/6, 2/3, 1/6 and 0.
                Vector4 tMatrixResult = Vector4.Transform(tVector, SplineMatrix);

                ret = genericMathHelper.Add(
                    genericMathHelper.Add(genericMathHelper.Multiply(tMatrixResult.X, evaluationCtrlPoints[0]), genericMathHelper.Multiply(tMatrixResult.Y, evaluationCtrlPoints[1])),
                    genericMathHelper.Add(genericMathHelper.Multiply(tMatrixResult.Z, evaluationCtrlPoints[2]), genericMathHelper.Multiply(tMatrixResult.W, evaluationCtrlPoints[3])));
            }

            // An invalid spline returns default(T), such as zero or a zero vector.
            return ret;
        }

        /// <summary>
        /// Generate a number of points on the spline, dividing the possible total range up
        /// into points.Count segments.
        /// </summary>
        /// <param name="points"></param>
        public void GenerateSplinePoints(T[] points)
        {
            int npoints = points.Length;

            // The step spreads samples evenly over 0 to Count minus 3, so 5 points on 7 controls
            // step by 1.0; one point divides by zero.
            float tincrement = (controlPoints.Count - 3.0f) / ((float)npoints - 1.0f);
            float tvalue = 0.0f;
            for (int i = 0; i < npoints; i++)
            {
                points[i] = Evaluate(tvalue);
                // Accumulated float steps may land just below the end, so the last sample can come
                // from the final segment rather than the end clamp.
                tvalue += tincrement;
            }
        }

        /// <summary>
        /// Generate a number of points on the spline, dividing the possible total range up
        /// into nPoints segments.
        /// </summary>
        /// <param name="nPoints"></param>
        /// <param name="points"></param>
        public void GenerateSplinePoints(int nPoints, List<T> points)
        {
            float tincrement = (controlPoints.Count - 3.0f) / ((float)nPoints - 1.0f);

            // The list is cleared first so it holds exactly nPoints samples afterwards.
            points.Clear();
            float tvalue = 0.0f;
            for (int i = 0; i < nPoints; i++)
            {
                points.Add(Evaluate(tvalue));
                tvalue += tincrement;
            }
        }
    }
}
