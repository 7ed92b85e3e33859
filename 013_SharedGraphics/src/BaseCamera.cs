/*
 * Holds a camera's view and projection matrices and its position; callers read them or push them
 * into a BasicEffect, and nothing here assigns the matrices, so setting them is left to derived
 * classes.
 */
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Shared.Graphics
{
    public class BaseCamera
    {
        protected Matrix viewMatrix;
        protected Matrix projMatrix;
        protected Vector3 pos;

        public BaseCamera()
            : base()
        {
        }

        public Matrix ViewMatrix
        {
            get { return viewMatrix; }
        }
        public Matrix ProjMatrix
        {
            get { return projMatrix; }
        }

        public Matrix ViewProjMatrix
        {
            // XNA multiplies row vectors, so view comes first: a world point is moved into camera
            // space, then projected.
            get { return viewMatrix * projMatrix; }
        }

        public virtual Vector3 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        public void SetBasicEffect(BasicEffect basicEffect)
        {
            basicEffect.Projection = projMatrix;
            basicEffect.View = viewMatrix;
        }
    }
}
