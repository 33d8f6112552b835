// Stand-in for java.util.IllegalFormatException (the Java class library, served by IKVM in the product).
using System;

namespace java.util
{
    [Serializable]
    public class IllegalFormatException : java.lang.IllegalArgumentException
    {
        public IllegalFormatException() { }
        public IllegalFormatException(string message) : base(message) { }
    }
}
