// Stand-in for java.util.UnknownFormatConversionException (the Java class library, served by IKVM in the product).
using System;

namespace java.util
{
    [Serializable]
    public class UnknownFormatConversionException : IllegalFormatException
    {
        public UnknownFormatConversionException() { }
        public UnknownFormatConversionException(string message) : base(message) { }
    }
}
