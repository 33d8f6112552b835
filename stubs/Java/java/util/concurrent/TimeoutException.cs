// Stand-in for java.util.concurrent.TimeoutException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util.concurrent
{
    [Serializable]
    public class TimeoutException : java.lang.Exception
    {
        public TimeoutException() { }
        public TimeoutException(string message) : base(message) { }
        public TimeoutException(string message, System.Exception cause) : base(message, cause) { }
        public TimeoutException(System.Exception cause) : base(cause) { }
        protected TimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
