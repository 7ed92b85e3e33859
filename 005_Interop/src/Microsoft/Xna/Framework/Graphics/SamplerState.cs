using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Has no fields, so every instance carries no state and stands for the default settings.
    /// </summary>
    public sealed class SamplerState
    {
        #region Methods

        #region Constructors
        
        /// <summary>
        /// Initializes a new state with a default set of states.
        /// </summary>
        public SamplerState()
        {
        }
        #endregion

        #region Base Class Override Methods

        /// <summary>
        /// Gets the string version of this object.
        /// </summary>
        /// <returns>
        /// The <see cref="System.String"/> version of this object.
        /// </returns>
        public override string ToString()
        {
            // Defers to object.ToString, which gives the type name.
            return base.ToString();
        }

        #endregion


        #endregion

    }
}
