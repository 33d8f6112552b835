// Stand-in for java.lang.IllegalThreadStateException (the Java class library, served by IKVM in the product).
using System;

namespace java.lang
{
    [Serializable]
    public class IllegalThreadStateException : IllegalArgumentException
    {
        public IllegalThreadStateException() { }
        public IllegalThreadStateException(string message) : base(message) { }
    }
}
