// Stand-in for java.lang.NoSuchFieldException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class NoSuchFieldException : ReflectiveOperationException
    {
        public NoSuchFieldException() { }
        public NoSuchFieldException(string message) : base(message) { }
        public NoSuchFieldException(string message, global::System.Exception cause) : base(message, cause) { }
        public NoSuchFieldException(global::System.Exception cause) : base(cause) { }
        protected NoSuchFieldException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
