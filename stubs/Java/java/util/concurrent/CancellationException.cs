// Stand-in for java.util.concurrent.CancellationException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util.concurrent
{
    [Serializable]
    public class CancellationException : java.lang.IllegalStateException
    {
        public CancellationException() { }
        public CancellationException(string message) : base(message) { }
        public CancellationException(string message, System.Exception cause) : base(message, cause) { }
        public CancellationException(System.Exception cause) : base(cause) { }
        protected CancellationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
