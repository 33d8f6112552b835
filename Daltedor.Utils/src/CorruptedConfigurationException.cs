using System;
using System.Runtime.Serialization;

namespace Daltedor.Utils
{
    /// <summary>
    /// Represents exceptions which are thrown as a result of corrupted connection string/connection file.
    /// </summary>
    [Serializable]
    public class CorruptedConfigurationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of <see cref="CorruptedConfigurationException"/> class with default values
        /// </summary>
        public CorruptedConfigurationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CorruptedConfigurationException"/> class
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        /// <param name="inner">The exception that is the cause of the current exception, or <c>null</c> if no inner exception is specified</param>
        public CorruptedConfigurationException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CorruptedConfigurationException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected CorruptedConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
