// Stand-in for Tao.OpenGl's Glu (the GLU library binding): gluPerspective, done with glFrustum's maths on
// OpenTK's GL.
using System;
using OpenTK.Graphics.OpenGL;

namespace Tao.OpenGl
{
    public static class Glu
    {
        public static void gluPerspective(double fovy, double aspect, double zNear, double zFar)
        {
            double top = zNear * Math.Tan(fovy * Math.PI / 360.0);
            double right = top * aspect;
            GL.Frustum(-right, right, -top, top, zNear, zFar);
        }
    }
}
