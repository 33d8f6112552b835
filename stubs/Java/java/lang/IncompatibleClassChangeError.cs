// Stand-in for java.lang.IncompatibleClassChangeError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class IncompatibleClassChangeError : LinkageError
    {
        public IncompatibleClassChangeError() { }
        public IncompatibleClassChangeError(string message) : base(message) { }
        public IncompatibleClassChangeError(string message, global::System.Exception cause) : base(message, cause) { }
        public IncompatibleClassChangeError(global::System.Exception cause) : base(cause) { }
        protected IncompatibleClassChangeError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
