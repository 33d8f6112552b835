// Stand-in for java.lang.LinkageError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class LinkageError : Error
    {
        public LinkageError() { }
        public LinkageError(string message) : base(message) { }
        public LinkageError(string message, global::System.Exception cause) : base(message, cause) { }
        public LinkageError(global::System.Exception cause) : base(cause) { }
        protected LinkageError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
