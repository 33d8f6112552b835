// Stand-in for java.io.IOException (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, System.Exception cause) : base(message, cause) { }
        public IOException(System.Exception cause) : base(cause) { }
        protected IOException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
