// Stand-in for java.util.ConcurrentModificationException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util
{
    [Serializable]
    public class ConcurrentModificationException : java.lang.RuntimeException
    {
        public ConcurrentModificationException() { }
        public ConcurrentModificationException(string message) : base(message) { }
        public ConcurrentModificationException(string message, System.Exception cause) : base(message, cause) { }
        public ConcurrentModificationException(System.Exception cause) : base(cause) { }
        protected ConcurrentModificationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
