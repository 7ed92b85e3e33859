/*
 * Declares a curve built from an indexed, editable list of 2D points, with settable X and Y bounds
 * and a value lookup by x.
 */
using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public interface IPointsCurve
    {
        float MinX { get; set; }
        float MaxX { get; set; }
        float MinY { get; set; }
        float MaxY { get; set; }

        int NumPoints { get; }

        void AddPoint(Vector2 point);
        void RemovePoint(int pointIndex);

        Vector2 GetPoint(int index);

        void ModifyPoint(int index, Vector2 newPos);

        float GetValue(float x);
    }
}
