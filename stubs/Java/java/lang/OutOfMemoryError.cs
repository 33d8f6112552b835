// Stand-in for java.lang.OutOfMemoryError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class OutOfMemoryError : VirtualMachineError
    {
        public OutOfMemoryError() { }
        public OutOfMemoryError(string message) : base(message) { }
        public OutOfMemoryError(string message, global::System.Exception cause) : base(message, cause) { }
        public OutOfMemoryError(global::System.Exception cause) : base(cause) { }
        protected OutOfMemoryError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
