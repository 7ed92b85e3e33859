// Stand-in for the in-house XNA port: the Microsoft.Xna.Framework.Graphics enums the code and 005's RenderTarget2D use.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat
    {
        /// <summary>
        /// Color is the only surface format declared here, whereas XNA's SurfaceFormat has many
        /// more.
        /// </summary>
        Color = 0,
    }

    public enum DepthFormat
    {
        None = 0,
        Depth16 = 1,
        Depth24 = 2,
        Depth24Stencil8 = 3,
    }

    public enum RenderTargetUsage
    {
        DiscardContents = 0,
        PreserveContents = 1,
        PlatformContents = 2,
    }

    public enum PrimitiveType
    {
        TriangleList = 0,
        TriangleStrip = 1,
        LineList = 2,
        LineStrip = 3,
    }

    public enum Blend
    {
        One = 0,
        Zero = 1,
        SourceAlpha = 6,
        InverseSourceAlpha = 7,
    }

    public enum BufferUsage
    {
        None = 0,
        WriteOnly = 1,
    }

    public enum IndexElementSize
    {
        SixteenBits = 0,
        ThirtyTwoBits = 1,
    }
}
