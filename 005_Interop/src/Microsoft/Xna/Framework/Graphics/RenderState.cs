namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Represents the graphics device render states.
    /// </summary>
    public sealed class RenderState
    {
        #region Methods

        #region Constructors

        /// <summary>
        /// Prevents the <see cref="Microsoft.Xna.Framework.Graphics.RenderState"/> to be initialized explicitly.
        /// </summary>
        private RenderState()
        {
            // Prevent normal constructors.
        }
        #endregion

        #endregion
    }
}
