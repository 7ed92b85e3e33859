// Stand-in for the in-house XNA port: namespace Microsoft.Xna.Framework.Graphics.Helper, the XNA-to-OpenGL
// conversion that 005's RenderTarget2D calls for its depth renderbuffer.
using OpenTK.Graphics.OpenGL;

namespace Microsoft.Xna.Framework.Graphics.Helper
{
    public static class GLHelper
    {
        public static RenderbufferStorage ToRenderbufferStorage(this DepthFormat format)
        {
            switch (format)
            {
                case DepthFormat.Depth16: return RenderbufferStorage.DepthComponent16;
                case DepthFormat.Depth24: return RenderbufferStorage.DepthComponent24;
                default: return RenderbufferStorage.Depth24Stencil8;
            }
        }
    }
}
