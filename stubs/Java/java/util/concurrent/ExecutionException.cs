// Stand-in for java.util.concurrent.ExecutionException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util.concurrent
{
    [Serializable]
    public class ExecutionException : java.lang.Exception
    {
        public ExecutionException() { }
        public ExecutionException(string message) : base(message) { }
        public ExecutionException(string message, System.Exception cause) : base(message, cause) { }
        public ExecutionException(System.Exception cause) : base(cause) { }
        protected ExecutionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
