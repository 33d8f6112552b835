// Stand-in for java.lang.InstantiationException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class InstantiationException : ReflectiveOperationException
    {
        public InstantiationException() { }
        public InstantiationException(string message) : base(message) { }
        public InstantiationException(string message, global::System.Exception cause) : base(message, cause) { }
        public InstantiationException(global::System.Exception cause) : base(cause) { }
        protected InstantiationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
