// Stand-in for java.lang.Exception (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, global::System.Exception cause) : base(message, cause) { }
        public Exception(global::System.Exception cause) : base(cause) { }
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
