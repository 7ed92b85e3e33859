// Stand-in for Tao.OpenGl (Tao Framework): the Gl calls and constants TalnoNo makes, forwarded to OpenTK's
// compatibility-profile GL on the current context (the one the SFML stand-in's RenderWindow made current).
using OpenTK.Graphics.OpenGL;

namespace Tao.OpenGl
{
    public static class Gl
    {
        public const int GL_FALSE = 0;
        public const int GL_TRUE = 1;
        public const int GL_LINES = 0x0001;
        public const int GL_QUADS = 0x0007;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_DEPTH_TEST = 0x0B71;
        public const int GL_BLEND = 0x0BE2;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_ALPHA_TEST = 0x0BC0;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_CURRENT_BIT = 0x00000001;
        public const int GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const int GL_VIEWPORT_BIT = 0x00000800;
        public const int GL_TRANSFORM_BIT = 0x00001000;
        public const int GL_ENABLE_BIT = 0x00002000;
        public const int GL_COLOR_BUFFER_BIT = 0x00004000;
        public const int GL_TEXTURE_BIT = 0x00040000;

        public static void glBegin(int mode) { GL.Begin((PrimitiveType)mode); }
        public static void glEnd() { GL.End(); }
        public static void glVertex3f(float x, float y, float z) { GL.Vertex3(x, y, z); }
        public static void glTexCoord2f(float s, float t) { GL.TexCoord2(s, t); }
        public static void glColor3f(float r, float g, float b) { GL.Color3(r, g, b); }
        public static void glColor4f(float r, float g, float b, float a) { GL.Color4(r, g, b, a); }
        public static void glMatrixMode(int mode) { GL.MatrixMode((MatrixMode)mode); }
        public static void glLoadIdentity() { GL.LoadIdentity(); }
        public static void glPushMatrix() { GL.PushMatrix(); }
        public static void glPopMatrix() { GL.PopMatrix(); }
        public static void glTranslatef(float x, float y, float z) { GL.Translate(x, y, z); }
        public static void glRotatef(float angle, float x, float y, float z) { GL.Rotate(angle, x, y, z); }
        public static void glEnable(int cap) { GL.Enable((EnableCap)cap); }
        public static void glDisable(int cap) { GL.Disable((EnableCap)cap); }
        public static void glDepthMask(int flag) { GL.DepthMask(flag != 0); }
        public static void glBlendFunc(int sfactor, int dfactor) { GL.BlendFunc((BlendingFactorSrc)sfactor, (BlendingFactorDest)dfactor); }
        public static void glClear(int mask) { GL.Clear((ClearBufferMask)mask); }
        public static void glLineWidth(float width) { GL.LineWidth(width); }
        public static void glPushAttrib(int mask) { GL.PushAttrib((AttribMask)mask); }
        public static void glPopAttrib() { GL.PopAttrib(); }
    }
}
