// Stand-in for java.lang.SecurityException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class SecurityException : RuntimeException
    {
        public SecurityException() { }
        public SecurityException(string message) : base(message) { }
        public SecurityException(string message, global::System.Exception cause) : base(message, cause) { }
        public SecurityException(global::System.Exception cause) : base(cause) { }
        protected SecurityException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
