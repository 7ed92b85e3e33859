/*
 * Exception type derived from NetworkException that adds no members or behavior of its own. Each
 * constructor forwards its arguments unchanged to the matching base constructor, so a handler that
 * catches NetworkException also catches this type.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    [Serializable()]
    public class NetworkNotAvailableException : NetworkException
    {
        #region Constructors
        public NetworkNotAvailableException() : base() { }
        public NetworkNotAvailableException(String message) : base(message) { }
        public NetworkNotAvailableException(String message, Exception innerException) :
            base(message, innerException) { }

        // Needed for correct deserialization of exceptions at the other end
        protected NetworkNotAvailableException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
