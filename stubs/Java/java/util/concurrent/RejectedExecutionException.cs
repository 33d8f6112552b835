// Stand-in for java.util.concurrent.RejectedExecutionException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util.concurrent
{
    [Serializable]
    public class RejectedExecutionException : java.lang.RuntimeException
    {
        public RejectedExecutionException() { }
        public RejectedExecutionException(string message) : base(message) { }
        public RejectedExecutionException(string message, System.Exception cause) : base(message, cause) { }
        public RejectedExecutionException(System.Exception cause) : base(cause) { }
        protected RejectedExecutionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
