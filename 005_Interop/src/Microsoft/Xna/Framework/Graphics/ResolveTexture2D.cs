/*
 * A 2D texture type that adds no members of its own.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{    
    public class ResolveTexture2D : Texture2D
    {
    }
}
