// Stand-in for java.lang.Error (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
        public Error(string message, global::System.Exception cause) : base(message, cause) { }
        public Error(global::System.Exception cause) : base(cause) { }
        protected Error(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
