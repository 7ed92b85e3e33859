using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Provides a mechanism for binding a parameter to an element of a stream.
    /// </summary>
    [Serializable]
    public struct ShaderSemantic
    {
    }
}
