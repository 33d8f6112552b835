// Stand-in for java.lang.reflect.InvocationTargetException (the Java class library, served by IKVM in the product).
using System;

namespace java.lang.reflect
{
    [Serializable]
    public class InvocationTargetException : ReflectiveOperationException
    {
        private readonly global::System.Exception _target;

        public InvocationTargetException() { }
        public InvocationTargetException(global::System.Exception target) : base((string)null, target) { _target = target; }
        public InvocationTargetException(global::System.Exception target, string message) : base(message, target) { _target = target; }

        public global::System.Exception getTargetException() => _target;
        public override global::System.Exception getCause() => _target;
    }
}
