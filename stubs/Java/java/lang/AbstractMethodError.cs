// Stand-in for java.lang.AbstractMethodError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class AbstractMethodError : IncompatibleClassChangeError
    {
        public AbstractMethodError() { }
        public AbstractMethodError(string message) : base(message) { }
        public AbstractMethodError(string message, global::System.Exception cause) : base(message, cause) { }
        public AbstractMethodError(global::System.Exception cause) : base(cause) { }
        protected AbstractMethodError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
