// Stand-in for java.lang.ClassNotFoundException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class ClassNotFoundException : ReflectiveOperationException
    {
        public ClassNotFoundException() { }
        public ClassNotFoundException(string message) : base(message) { }
        public ClassNotFoundException(string message, global::System.Exception cause) : base(message, cause) { }
        public ClassNotFoundException(global::System.Exception cause) : base(cause) { }
        protected ClassNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
