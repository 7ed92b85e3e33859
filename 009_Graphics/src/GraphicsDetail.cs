using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Graphics
{
    /// <summary>
    /// Different levels of graphic detail.
    /// </summary>
    public enum GraphicsDetail
    {
        /// <summary>
        /// Low detail
        /// </summary>
        Low,
        /// <summary>
        /// Medium detail
        /// </summary>
        Medium,
        /// <summary>
        /// High detail
        /// </summary>
        High,

        low = Low,
        medium = Medium,
        high = High
    }
}
