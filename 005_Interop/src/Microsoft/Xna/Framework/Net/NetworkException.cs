#region Using Statements
using System;
using System.Runtime.Serialization;
#endregion

namespace Microsoft.Xna.Framework.Net
{
    #region NetworkException
    /// <summary>
    /// Represents errors that occur during a network session.
    /// </summary>
    [Serializable()]
    public class NetworkException : System.Exception
    {
        #region Public Constructors
        
        /// <summary>
        /// The three standard exception constructors. Together with [Serializable] and the
        /// protected constructor below, they let the type round-trip through serialization.
        /// </summary>
        public NetworkException() : base() { }
        public NetworkException(String message) : base(message) { }
        public NetworkException(String message, Exception innerException) :
            base(message, innerException) { }
        #endregion
        #region Constructors
        // Needed for correct deserialization of exceptions at the other end
        protected NetworkException(SerializationInfo info,
                                      StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
    #endregion
}
