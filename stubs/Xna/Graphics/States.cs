// Stand-in for the in-house XNA port: BlendState, DepthStencilState, RasterizerState. They only hold their
// settings: drawing is a no-op in this stand-in.
namespace Microsoft.Xna.Framework.Graphics
{
    public class BlendState
    {
        public Blend ColorSourceBlend { get; set; }
        public Blend ColorDestinationBlend { get; set; }
        public Blend AlphaSourceBlend { get; set; }
        public Blend AlphaDestinationBlend { get; set; }

        public BlendState()
        {
            ColorSourceBlend = Blend.One; AlphaSourceBlend = Blend.One;
            ColorDestinationBlend = Blend.Zero; AlphaDestinationBlend = Blend.Zero;
        }

        BlendState(Blend source, Blend destination)
        {
            ColorSourceBlend = source; AlphaSourceBlend = source;
            ColorDestinationBlend = destination; AlphaDestinationBlend = destination;
        }

        public static readonly BlendState Opaque = new BlendState(Blend.One, Blend.Zero);
        public static readonly BlendState AlphaBlend = new BlendState(Blend.One, Blend.InverseSourceAlpha);
        public static readonly BlendState Additive = new BlendState(Blend.SourceAlpha, Blend.One);
    }

    public class DepthStencilState
    {
        public bool DepthBufferEnable { get; set; }
        public bool DepthBufferWriteEnable { get; set; }

        public static readonly DepthStencilState Default = new DepthStencilState { DepthBufferEnable = true, DepthBufferWriteEnable = true };
        public static readonly DepthStencilState DepthRead = new DepthStencilState { DepthBufferEnable = true, DepthBufferWriteEnable = false };
        public static readonly DepthStencilState None = new DepthStencilState { DepthBufferEnable = false, DepthBufferWriteEnable = false };
    }

    public enum CullMode
    {
        None = 0,
        CullClockwiseFace = 1,
        CullCounterClockwiseFace = 2,
    }

    public class RasterizerState
    {
        public CullMode CullMode { get; set; }

        public static readonly RasterizerState CullNone = new RasterizerState { CullMode = CullMode.None };
        public static readonly RasterizerState CullCounterClockwise = new RasterizerState { CullMode = CullMode.CullCounterClockwiseFace };
    }
}
