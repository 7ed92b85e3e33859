using OpenTK.Graphics.OpenGL;

namespace Ralsalia.JALRENIX.Helpers
{
    /// <summary>
    /// A GL texture with a CPU-side pixel buffer.
    /// </summary>
    public abstract class Texture
    {
        protected bool _needsUpdate;
        public abstract int ID { get; }
        public abstract int[] Buffer { get; }
        public abstract void Dispose();

        /// <summary>
        /// The size is read from GL, which binds the texture: a caller that draws next draws this texture.
        /// </summary>
        public int Width { get { return Size(GetTextureParameter.TextureWidth); } }
        public int Height { get { return Size(GetTextureParameter.TextureHeight); } }

        int Size(GetTextureParameter name)
        {
            int size;
            GL.BindTexture(TextureTarget.Texture2D, ID);
            GL.GetTexLevelParameter(TextureTarget.Texture2D, 0, name, out size);
            return size;
        }
    }
}
