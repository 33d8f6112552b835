// Stand-in for java.lang.AssertionError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class AssertionError : Error
    {
        public AssertionError() { }
        public AssertionError(object detail) : base(String.valueOf(detail))
        {
            if (detail is global::System.Exception cause) initCause(cause);
        }
        public AssertionError(string message, global::System.Exception cause) : base(message, cause) { }
        protected AssertionError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
