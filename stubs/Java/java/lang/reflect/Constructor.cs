// Stand-in for java.lang.reflect.Constructor (the Java class library, served by IKVM in the product).
using System.Linq;
using System.Reflection;

namespace java.lang.reflect
{
    public sealed class Constructor : AccessibleObject
    {
        private readonly ConstructorInfo _ctor;

        internal Constructor(ConstructorInfo ctor) { _ctor = ctor; }

        public Class getDeclaringClass() => Class.forType(_ctor.DeclaringType);
        public Class[] getParameterTypes() => _ctor.GetParameters().Select(p => Class.forType(p.ParameterType)).ToArray();
        public int getModifiers() => Modifier.of(_ctor);

        public object newInstance(params object[] args)
        {
            if (_ctor.DeclaringType.IsAbstract) throw new InstantiationException(_ctor.DeclaringType.FullName);
            try { return _ctor.Invoke(Boxing.fromJava(args, _ctor.GetParameters())); }
            catch (TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
            catch (global::System.ArgumentException e) { throw new IllegalArgumentException(e.Message); }
        }

        public object newInstance(object[] args, ikvm.@internal.CallerID callerID) => newInstance(args);

        public override bool equals(object obj) => obj is Constructor c && c._ctor == _ctor;
        public override int hashCode() => _ctor.GetHashCode();
    }
}
