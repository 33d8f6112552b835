// Stand-in for java.lang.NullPointerException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
        public NullPointerException(string message, global::System.Exception cause) : base(message, cause) { }
        public NullPointerException(global::System.Exception cause) : base(cause) { }
        protected NullPointerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
