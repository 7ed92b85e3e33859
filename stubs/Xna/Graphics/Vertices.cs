// Stand-in for the in-house XNA port: the vertex structs the code fills (VertexPositionColor,
// VertexPositionColorTexture, VertexPositionTexture).
namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Holds only the fields and constructor; XNA's struct also carries a description of its layout
    /// for the graphics device.
    /// </summary>
    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color) { Position = position; Color = color; }
    }

    public struct VertexPositionColorTexture
    {
        public Vector3 Position;
        public Color Color;
        public Vector2 TextureCoordinate;

        public VertexPositionColorTexture(Vector3 position, Color color, Vector2 textureCoordinate)
        {
            Position = position; Color = color; TextureCoordinate = textureCoordinate;
        }
    }

    public struct VertexPositionTexture
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;

        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate)
        {
            Position = position; TextureCoordinate = textureCoordinate;
        }
    }
}
