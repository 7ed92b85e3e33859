namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Holds no samplers yet and has no indexer or members beyond the constructor.
    /// </summary>
    public sealed class SamplerStateCollection
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.Xna.Framework.Graphics.SamplerStateCollection"/> class.
        /// </summary>
        public SamplerStateCollection()
        {
        }
        #endregion

    }
}
