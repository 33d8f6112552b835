// Stand-in for java.lang.reflect.Method (the Java class library, served by IKVM in the product), over a MethodInfo.
using System.Linq;
using System.Reflection;

namespace java.lang.reflect
{
    public sealed class Method : AccessibleObject
    {
        private readonly MethodInfo _method;

        internal Method(MethodInfo method) { _method = method; }

        public string getName() => _method.Name;
        public Class getReturnType() => Class.forType(_method.ReturnType);
        public Class[] getParameterTypes() => _method.GetParameters().Select(p => Class.forType(p.ParameterType)).ToArray();
        public Class getDeclaringClass() => Class.forType(_method.DeclaringType);
        public int getModifiers() => Modifier.of(_method);

        public object invoke(object obj, params object[] args)
        {
            if (obj == null && !_method.IsStatic) throw new NullPointerException();
            try { return Boxing.toJava(_method.Invoke(obj, Boxing.fromJava(args, _method.GetParameters()))); }
            catch (TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
            catch (global::System.ArgumentException e) { throw new IllegalArgumentException(e.Message); }
        }

        public object invoke(object obj, object[] args, ikvm.@internal.CallerID callerID) => invoke(obj, args);

        public annotation.Annotation getAnnotation(Class annotationClass) =>
            (_method.GetCustomAttributes(true).FirstOrDefault(a => annotationClass.type().IsInstanceOfType(a)) as annotation.Annotation);

        public override bool equals(object obj) => obj is Method m && m._method == _method;
        public override int hashCode() => _method.GetHashCode();
        public override string toString() => getReturnType().getName() + " " + getDeclaringClass().getName() + "." + getName() + "(" +
            string.Join(",", getParameterTypes().Select(c => c.getName())) + ")";
    }
}
