// Stand-in for java.lang.CloneNotSupportedException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException() { }
        public CloneNotSupportedException(string message) : base(message) { }
        public CloneNotSupportedException(string message, global::System.Exception cause) : base(message, cause) { }
        public CloneNotSupportedException(global::System.Exception cause) : base(cause) { }
        protected CloneNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
