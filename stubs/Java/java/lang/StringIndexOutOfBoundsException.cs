// Stand-in for java.lang.StringIndexOutOfBoundsException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public StringIndexOutOfBoundsException() { }
        public StringIndexOutOfBoundsException(string message) : base(message) { }
        public StringIndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
        public StringIndexOutOfBoundsException(global::System.Exception cause) : base(cause) { }
        public StringIndexOutOfBoundsException(int index) : base("Index out of range: " + index) { }
        protected StringIndexOutOfBoundsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
