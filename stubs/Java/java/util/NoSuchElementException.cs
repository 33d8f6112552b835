// Stand-in for java.util.NoSuchElementException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util
{
    [Serializable]
    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
        public NoSuchElementException(string message, System.Exception cause) : base(message, cause) { }
        public NoSuchElementException(System.Exception cause) : base(cause) { }
        protected NoSuchElementException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
