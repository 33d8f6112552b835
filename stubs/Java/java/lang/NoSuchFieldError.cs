// Stand-in for java.lang.NoSuchFieldError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class NoSuchFieldError : IncompatibleClassChangeError
    {
        public NoSuchFieldError() { }
        public NoSuchFieldError(string message) : base(message) { }
        public NoSuchFieldError(string message, global::System.Exception cause) : base(message, cause) { }
        public NoSuchFieldError(global::System.Exception cause) : base(cause) { }
        protected NoSuchFieldError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
