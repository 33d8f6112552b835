// Stand-in for java.lang.IllegalStateException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
        public IllegalStateException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalStateException(global::System.Exception cause) : base(cause) { }
        protected IllegalStateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
