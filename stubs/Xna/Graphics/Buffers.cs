// Stand-in for the in-house XNA port: VertexBuffer and IndexBuffer (keep their data; drawing is a no-op).
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class VertexBuffer : GraphicsResource
    {
        Array data;

        public VertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int vertexCount, BufferUsage usage)
        {
            VertexCount = vertexCount;
        }

        public int VertexCount { get; private set; }

        /// <summary>
        /// SetData only keeps a cloned copy of the array here, whereas XNA copies the data into the
        /// device's buffer.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct { this.data = (T[])data.Clone(); }
    }

    public class IndexBuffer : GraphicsResource
    {
        Array data;

        public IndexBuffer(GraphicsDevice graphicsDevice, IndexElementSize indexElementSize, int indexCount, BufferUsage usage)
        {
        }

        public void SetData<T>(T[] data) where T : struct { this.data = (T[])data.Clone(); }
    }
}
