// Stand-in for ikvm.runtime.Util (IKVM's runtime): class objects for .NET types and objects.
using System;

namespace ikvm.runtime
{
    public sealed class Util
    {
        private Util() { }

        public static java.lang.Class getClassFromTypeHandle(RuntimeTypeHandle handle) => java.lang.Class.forType(Type.GetTypeFromHandle(handle));
        public static java.lang.Class getClassFromObject(object o) => o == null ? null : java.lang.Class.forType(o.GetType());
    }
}
