// Stand-in for java.util.MissingFormatArgumentException (the Java class library, served by IKVM in the product).
using System;

namespace java.util
{
    [Serializable]
    public class MissingFormatArgumentException : IllegalFormatException
    {
        public MissingFormatArgumentException() { }
        public MissingFormatArgumentException(string message) : base(message) { }
    }
}
