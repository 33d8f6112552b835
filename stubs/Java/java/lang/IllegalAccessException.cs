// Stand-in for java.lang.IllegalAccessException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class IllegalAccessException : ReflectiveOperationException
    {
        public IllegalAccessException() { }
        public IllegalAccessException(string message) : base(message) { }
        public IllegalAccessException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalAccessException(global::System.Exception cause) : base(cause) { }
        protected IllegalAccessException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
