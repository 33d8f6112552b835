// Stand-in for java.lang.reflect.Proxy (the Java class library, served by IKVM in the product): builds, with
// Reflection.Emit, a class implementing the given interfaces whose every method calls the invocation handler.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace java.lang.reflect
{
    public class Proxy : Object
    {
        private static readonly ConcurrentDictionary<string, Tuple<Type, Method[]>> _types = new ConcurrentDictionary<string, Tuple<Type, Method[]>>();
        private static ModuleBuilder _module;

        protected InvocationHandler h;
        private Method[] _methods;

        protected Proxy(InvocationHandler h) { this.h = h; }

        public static object newProxyInstance(ClassLoader loader, Class[] interfaces, InvocationHandler h)
        {
            if (h == null) throw new NullPointerException();
            var key = string.Join(";", interfaces.Select(i => i.type().AssemblyQualifiedName));
            var built = _types.GetOrAdd(key, k => build(interfaces.Select(i => i.type()).ToArray()));
            var proxy = (Proxy)Activator.CreateInstance(built.Item1, h);
            proxy._methods = built.Item2;
            return proxy;
        }

        public static object newProxyInstance(ClassLoader loader, Class[] interfaces, InvocationHandler h, ikvm.@internal.CallerID callerID) =>
            newProxyInstance(loader, interfaces, h);

        /// <summary>Called by the generated methods: hands the call to the handler with Java-boxed arguments.</summary>
        protected object __invoke(int index, object[] args)
        {
            for (int i = 0; i < args.Length; i++) args[i] = Boxing.toJava(args[i]);
            return h.invoke(this, _methods[index], args.Length == 0 ? null : args);
        }

        protected static T __result<T>(object value) => (T)Boxing.fromJava(value, typeof(T));

        private static Tuple<Type, Method[]> build(Type[] interfaces)
        {
            lock (_types)
            {
                if (_module == null)
                {
                    var asm = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("JavaProxies"), AssemblyBuilderAccess.Run);
                    _module = asm.DefineDynamicModule("JavaProxies");
                }
                var tb = _module.DefineType("$Proxy" + _types.Count + "_" + Guid.NewGuid().ToString("N"),
                    TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.Class, typeof(Proxy), interfaces);

                var baseCtor = typeof(Proxy).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(InvocationHandler) }, null);
                var ctor = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(InvocationHandler) });
                var cil = ctor.GetILGenerator();
                cil.Emit(OpCodes.Ldarg_0);
                cil.Emit(OpCodes.Ldarg_1);
                cil.Emit(OpCodes.Call, baseCtor);
                cil.Emit(OpCodes.Ret);

                var invoke = typeof(Proxy).GetMethod("__invoke", BindingFlags.NonPublic | BindingFlags.Instance);
                var result = typeof(Proxy).GetMethod("__result", BindingFlags.NonPublic | BindingFlags.Static);
                var methods = new List<Method>();
                var all = interfaces.Concat(interfaces.SelectMany(i => i.GetInterfaces())).Distinct();
                foreach (var iface in all)
                {
                    foreach (var m in iface.GetMethods())
                    {
                        var ps = m.GetParameters();
                        var mb = tb.DefineMethod(iface.FullName + "." + m.Name,
                            MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                            m.ReturnType, ps.Select(p => p.ParameterType).ToArray());
                        var il = mb.GetILGenerator();
                        il.Emit(OpCodes.Ldarg_0);
                        il.Emit(OpCodes.Ldc_I4, methods.Count);
                        il.Emit(OpCodes.Ldc_I4, ps.Length);
                        il.Emit(OpCodes.Newarr, typeof(object));
                        for (int i = 0; i < ps.Length; i++)
                        {
                            il.Emit(OpCodes.Dup);
                            il.Emit(OpCodes.Ldc_I4, i);
                            il.Emit(OpCodes.Ldarg, i + 1);
                            if (ps[i].ParameterType.IsValueType) il.Emit(OpCodes.Box, ps[i].ParameterType);
                            il.Emit(OpCodes.Stelem_Ref);
                        }
                        il.Emit(OpCodes.Call, invoke);
                        if (m.ReturnType == typeof(void)) il.Emit(OpCodes.Pop);
                        else if (m.ReturnType.IsValueType) il.Emit(OpCodes.Call, result.MakeGenericMethod(m.ReturnType));
                        else il.Emit(OpCodes.Castclass, m.ReturnType);
                        il.Emit(OpCodes.Ret);
                        tb.DefineMethodOverride(mb, m);
                        methods.Add(new Method(m));
                    }
                }
                return Tuple.Create(tb.CreateType(), methods.ToArray());
            }
        }
    }
}
