using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Represents a constant table and provides methods to access it.
    /// </summary>
    public class ShaderConstantTable
    {
        /// <summary>
        /// Occurs when the object is disposed.
        /// </summary>
        public event EventHandler Disposing;

        /// <summary>
        /// Empty finalizer: it frees nothing and never raises Disposing.
        /// </summary>
        ~ShaderConstantTable()
        {

        }
    }
}
