using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// A shader constant that was constructed from a <see cref="Microsoft.Xna.Framework.Graphics.ShaderConstantTable"/>.
    /// </summary>
    public sealed class ShaderConstant
    {
    }
}
