using System;
using System.Runtime.Serialization;

namespace Shared.Graphics
{
    /// <summary>
    /// Exception class to throw if any problem is found into the utilities 
    /// or helpers in Shared.Graphics.
    /// </summary>
    public class PIXToolsException : Exception
    {
        public PIXToolsException()
            : base()
        {
        }

        public PIXToolsException(string message)
            : base(message)
        {
        }

        public PIXToolsException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Standard serialization constructor, so the exception can be rebuilt from serialized
        /// data.
        /// </summary>
        protected PIXToolsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
