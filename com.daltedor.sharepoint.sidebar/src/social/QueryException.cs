/*
 * A Java-style exception for query failures, which can wrap a cause.
 */
using System;
using System.Runtime.Serialization;

namespace com.daltedor.sharepoint.sidebar.social
{
    [Serializable]
    public class QueryException : java.lang.Exception
    {
        public QueryException()
        {
        }

        public QueryException(Exception throwable) : base(throwable)
        {
        }

        /// <summary>
        /// Because the class is [Serializable], this constructor rebuilds the exception during
        /// deserialization.
        /// </summary>
        protected QueryException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
