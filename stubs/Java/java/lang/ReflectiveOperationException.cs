// Stand-in for java.lang.ReflectiveOperationException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException() { }
        public ReflectiveOperationException(string message) : base(message) { }
        public ReflectiveOperationException(string message, global::System.Exception cause) : base(message, cause) { }
        public ReflectiveOperationException(global::System.Exception cause) : base(cause) { }
        protected ReflectiveOperationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
