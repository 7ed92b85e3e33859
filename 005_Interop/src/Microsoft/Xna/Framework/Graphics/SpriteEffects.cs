namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Defines reflection to do on a sprite object.
    /// </summary>
    public enum SpriteEffects : int
    {
        /// <summary>
        /// No reflection.
        /// </summary>
        None = 0,

        /// <summary>
        /// Reverses on the horizontal axis.
        /// </summary>
        FlipHorizontally = 1,

        /// <summary>
        /// Reverses on the vertical axis.
        /// </summary>
        FlipVertically = 2,
    }
}
