// Stand-in for java.lang.ArrayIndexOutOfBoundsException (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public ArrayIndexOutOfBoundsException() { }
        public ArrayIndexOutOfBoundsException(string message) : base(message) { }
        public ArrayIndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
        public ArrayIndexOutOfBoundsException(global::System.Exception cause) : base(cause) { }
        public ArrayIndexOutOfBoundsException(int index) : base("Index out of range: " + index) { }
        protected ArrayIndexOutOfBoundsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
