// Stand-in for SFML.Net 1.6 SFML.Graphics.Drawable / BlendMode: the transform and colour a drawable keeps
// (position, centre, scale, rotation in degrees), with SFML 1.6's local-to-global transform.
using System;

namespace SFML.Graphics
{
    public enum BlendMode { Alpha, Add, Multiply, None }

    public abstract class Drawable : IDisposable
    {
        private Vector2 position = new Vector2(0, 0);
        private Vector2 scale = new Vector2(1, 1);
        private Vector2 center = new Vector2(0, 0);
        private float rotation;
        private Color color = Color.White;
        private BlendMode blendMode = BlendMode.Alpha;

        public Vector2 Position { get { return position; } set { position = value; } }
        public Vector2 Scale { get { return scale; } set { scale = value; } }
        public Vector2 Center { get { return center; } set { center = value; } }
        public float Rotation { get { return rotation; } set { rotation = ((value % 360f) + 360f) % 360f; } }
        public Color Color { get { return color; } set { color = value; } }
        public BlendMode BlendMode { get { return blendMode; } set { blendMode = value; } }

        /// <summary>SFML 1.6: point in local coordinates -> global (centre, scale, rotation, then position).</summary>
        protected Vector2 TransformToGlobal(Vector2 point)
        {
            double angle = rotation * Math.PI / 180.0;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            float x = (point.X - center.X) * scale.X, y = (point.Y - center.Y) * scale.Y;
            return new Vector2(x * cos + y * sin + position.X, -x * sin + y * cos + position.Y);
        }

        public virtual void Dispose() { }
    }
}
