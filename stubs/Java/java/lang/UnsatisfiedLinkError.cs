// Stand-in for java.lang.UnsatisfiedLinkError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class UnsatisfiedLinkError : LinkageError
    {
        public UnsatisfiedLinkError() { }
        public UnsatisfiedLinkError(string message) : base(message) { }
        public UnsatisfiedLinkError(string message, global::System.Exception cause) : base(message, cause) { }
        public UnsatisfiedLinkError(global::System.Exception cause) : base(cause) { }
        protected UnsatisfiedLinkError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
