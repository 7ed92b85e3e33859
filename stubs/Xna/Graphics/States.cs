// Stand-in for the in-house XNA port: BlendState, DepthStencilState, RasterizerState. A BlendState holds the blend
// factors set on it; the predefined states are plain objects: drawing is a no-op in this stand-in.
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

        public static readonly BlendState AlphaBlend = new BlendState(Blend.One, Blend.InverseSourceAlpha);
        public static readonly BlendState Additive = new BlendState(Blend.SourceAlpha, Blend.One);
    }

    public class DepthStencilState
    {
        public static readonly DepthStencilState Default = new DepthStencilState();
        public static readonly DepthStencilState DepthRead = new DepthStencilState();
        public static readonly DepthStencilState None = new DepthStencilState();
    }

    public class RasterizerState
    {
        public static readonly RasterizerState CullNone = new RasterizerState();
    }
}
