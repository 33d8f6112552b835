// Stand-in for java.lang.VirtualMachineError (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class VirtualMachineError : Error
    {
        public VirtualMachineError() { }
        public VirtualMachineError(string message) : base(message) { }
        public VirtualMachineError(string message, global::System.Exception cause) : base(message, cause) { }
        public VirtualMachineError(global::System.Exception cause) : base(cause) { }
        protected VirtualMachineError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
