// Stand-in for java.lang.ArrayStoreException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class ArrayStoreException : RuntimeException
    {
        public ArrayStoreException() { }
        public ArrayStoreException(string message) : base(message) { }
        public ArrayStoreException(string message, global::System.Exception cause) : base(message, cause) { }
        public ArrayStoreException(global::System.Exception cause) : base(cause) { }
        protected ArrayStoreException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
