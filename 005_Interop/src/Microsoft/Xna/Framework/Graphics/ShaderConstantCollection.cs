using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Collection object that contains <see cref="Microsoft.Xna.Framework.Graphics.ShaderConstant"/> objects.
    /// </summary>
    public sealed class ShaderConstantCollection
    {
        #region Constructors
        /// <summary>
        /// Prevents the <see cref="ShaderConstantCollection"/> class to be initialized explicitly.
        /// </summary>
        ShaderConstantCollection()
        {
            // Prevent normal constructors.
        }
        #endregion
    }
}
