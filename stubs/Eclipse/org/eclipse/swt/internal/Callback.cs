// Stand-in for org.eclipse.swt.internal.Callback (a native function pointer calling a Java method; binding is handed
// to the project's iOS.Bind where it is available, otherwise the address is 0 as when callbacks run out).
namespace org.eclipse.swt.@internal
{
    public class Callback : java.lang.Object
    {
        private readonly object @object;
        private readonly string method;
        private readonly int argCount;
        private long address;

        public Callback(object @object, string method, int argCount) : this(@object, method, argCount, false) { }

        public Callback(object @object, string method, int argCount, bool isArrayBased) : this(@object, method, argCount, isArrayBased, 0) { }

        public Callback(object @object, string method, int argCount, bool isArrayBased, long errorResult)
        {
            this.@object = @object;
            this.method = method;
            this.argCount = argCount;
            address = bind(@object, method, argCount, errorResult);
        }

        /// <summary>Looks up the binder (org.eclipse.swt.internal.win32.iOS.Bind) by reflection, since it lives in the
        /// native-SWT part of the product.</summary>
        private static long bind(object obj, string method, int argCount, long errorResult)
        {
            var type = binder("Bind");
            if (type == null) return 0;
            return (long)type.Invoke(null, new object[] { obj, method, argCount, errorResult });
        }

        private static System.Reflection.MethodInfo binder(string name)
        {
            foreach (var a in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = a.GetType("org.eclipse.swt.internal.win32.iOS", false);
                if (t != null) return t.GetMethod(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            }
            return null;
        }

        public virtual long getAddress() => address;

        public virtual void dispose()
        {
            if (address == 0) return;
            binder("Unbind")?.Invoke(null, new object[] { address });
            address = 0;
        }

        public static int getEntryCount() => 0;
    }
}
