// Stand-in for java.util.IllegalFormatConversionException (the Java class library, served by IKVM in the product).
using System;

namespace java.util
{
    [Serializable]
    public class IllegalFormatConversionException : IllegalFormatException
    {
        public IllegalFormatConversionException() { }
        public IllegalFormatConversionException(string message) : base(message) { }
    }
}
