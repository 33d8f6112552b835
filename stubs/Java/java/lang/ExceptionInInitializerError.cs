// Stand-in for java.lang.ExceptionInInitializerError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class ExceptionInInitializerError : LinkageError
    {
        public ExceptionInInitializerError() { }
        public ExceptionInInitializerError(string message) : base(message) { }
        public ExceptionInInitializerError(string message, global::System.Exception cause) : base(message, cause) { }
        public ExceptionInInitializerError(global::System.Exception cause) : base(cause) { }
        protected ExceptionInInitializerError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
