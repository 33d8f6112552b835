// Stand-in for java.lang.Class (the Java class library, served by IKVM in the product), kept over a global::System.Type.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;

namespace java.lang
{
    public sealed class Class : Object
    {
        private static readonly ConcurrentDictionary<Type, Class> _classes = new ConcurrentDictionary<Type, Class>();
        internal const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private readonly Type _type;

        private Class(Type type) { _type = type; }

        public static Class forType(Type type) => type == null ? null : _classes.GetOrAdd(type, t => new Class(t));

        public static implicit operator Class(Type type) => forType(type);

        /// <summary>The .NET type behind this class.</summary>
        public Type type() => _type;

        public static Class forName(string className)
        {
            Type t = findType(className);
            if (t == null) throw new ClassNotFoundException(className);
            return forType(t);
        }

        public static Class forName(string className, bool initialize, ClassLoader loader) => forName(className);

        internal static Type findType(string javaName)
        {
            switch (javaName)
            {
                case "java.lang.String": return typeof(string);
                case "java.lang.Object": return typeof(object);
                case "java.lang.Throwable": return typeof(global::System.Exception);
            }
            string name = javaName.Replace('$', '+');
            Type t = Type.GetType(name);
            if (t != null) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = asm.GetType(name);
                if (t != null) return t;
            }
            return null;
        }

        public string getName()
        {
            if (_type == typeof(string)) return "java.lang.String";
            if (_type == typeof(object)) return "java.lang.Object";
            if (_type == typeof(global::System.Exception)) return "java.lang.Throwable";
            if (_type.IsPrimitive || _type == typeof(void)) return primitiveName(_type);
            if (_type.IsArray) return "[" + arrayElementName(_type.GetElementType());
            return (_type.FullName ?? _type.Name).Replace('+', '$');
        }

        private static string primitiveName(Type t) =>
            t == typeof(int) ? "int" : t == typeof(long) ? "long" : t == typeof(bool) ? "boolean" : t == typeof(double) ? "double" :
            t == typeof(float) ? "float" : t == typeof(char) ? "char" : t == typeof(short) ? "short" : t == typeof(byte) ? "byte" : "void";

        private static string arrayElementName(Type e)
        {
            if (e.IsArray) return "[" + arrayElementName(e.GetElementType());
            if (!e.IsPrimitive) return "L" + forType(e).getName() + ";";
            return e == typeof(int) ? "I" : e == typeof(long) ? "J" : e == typeof(bool) ? "Z" : e == typeof(double) ? "D" :
                   e == typeof(float) ? "F" : e == typeof(char) ? "C" : e == typeof(short) ? "S" : "B";
        }

        public string getSimpleName()
        {
            if (_type.IsArray) return forType(_type.GetElementType()).getSimpleName() + "[]";
            if (_type == typeof(string)) return "String";
            if (_type == typeof(object)) return "Object";
            string n = _type.Name;
            int tick = n.IndexOf('`');
            return tick < 0 ? n : n.Substring(0, tick);
        }

        public bool isInstance(object obj) => obj != null && _type.IsInstanceOfType(obj);
        public bool isAssignableFrom(Class cls) => _type.IsAssignableFrom(cls._type);
        public bool isInterface() => _type.IsInterface;
        public bool isPrimitive() => _type.IsPrimitive;
        public object cast(object obj)
        {
            if (obj != null && !isInstance(obj)) throw new ClassCastException("Cannot cast " + Object.instancehelper_getClass(obj).getName() + " to " + getName());
            return obj;
        }
        public Class getSuperclass() => _type.IsInterface ? null : forType(_type.BaseType);
        public int getModifiers() => reflect.Modifier.of(_type);
        public bool desiredAssertionStatus() => false;
        public ClassLoader getClassLoader() => ClassLoader.forAssembly(_type.Assembly);
        public ClassLoader getClassLoader(ikvm.@internal.CallerID callerID) => getClassLoader();

        public object newInstance()
        {
            try { return Activator.CreateInstance(_type, true); }
            catch (MissingMethodException e) { throw new InstantiationException(e.Message); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public object newInstance(ikvm.@internal.CallerID callerID) => newInstance();

        // ---- members ----
        public reflect.Field getField(string name)
        {
            var f = _type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (f == null) throw new NoSuchFieldException(name);
            return new reflect.Field(f);
        }
        public reflect.Field getDeclaredField(string name)
        {
            var f = _type.GetField(name, All | BindingFlags.DeclaredOnly);
            if (f == null) throw new NoSuchFieldException(name);
            return new reflect.Field(f);
        }
        public reflect.Field getField(string name, ikvm.@internal.CallerID callerID) => getField(name);
        public reflect.Field getDeclaredField(string name, ikvm.@internal.CallerID callerID) => getDeclaredField(name);
        public reflect.Field[] getFields() =>
            _type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy).Select(f => new reflect.Field(f)).ToArray();
        public reflect.Field[] getDeclaredFields() =>
            _type.GetFields(All | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(global::System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)).Select(f => new reflect.Field(f)).ToArray();

        public reflect.Method getMethod(string name, params Class[] parameterTypes) =>
            findMethod(name, parameterTypes, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        public reflect.Method getDeclaredMethod(string name, params Class[] parameterTypes) =>
            findMethod(name, parameterTypes, All | BindingFlags.DeclaredOnly);
        public reflect.Method getDeclaredMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID callerID) => getDeclaredMethod(name, parameterTypes);
        public reflect.Method getMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID callerID) => getMethod(name, parameterTypes);
        public reflect.Method[] getMethods() =>
            _type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy).Select(m => new reflect.Method(m)).ToArray();

        private reflect.Method findMethod(string name, Class[] parameterTypes, BindingFlags flags)
        {
            var types = (parameterTypes ?? new Class[0]).Select(c => c._type).ToArray();
            var m = _type.GetMethod(name, flags, null, types, null);
            if (m == null) throw new NoSuchMethodException(getName() + "." + name);
            return new reflect.Method(m);
        }

        public reflect.Constructor getConstructor(params Class[] parameterTypes) => findConstructor(parameterTypes, BindingFlags.Public | BindingFlags.Instance);
        public reflect.Constructor getDeclaredConstructor(params Class[] parameterTypes) => findConstructor(parameterTypes, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        private reflect.Constructor findConstructor(Class[] parameterTypes, BindingFlags flags)
        {
            var types = (parameterTypes ?? new Class[0]).Select(c => c._type).ToArray();
            var c = _type.GetConstructor(flags, null, types, null);
            if (c == null) throw new NoSuchMethodException(getName() + ".<init>");
            return new reflect.Constructor(c);
        }

        /// <summary>Java annotations are carried by .NET attributes implementing the annotation interface.</summary>
        public annotation.Annotation getAnnotation(Class annotationClass) =>
            (annotation.Annotation)_type.GetCustomAttributes(true).FirstOrDefault(a => annotationClass._type.IsInstanceOfType(a));

        // ---- resources ----
        /// <summary>Opens a resource as Java names it: relative to this class's package, or absolute with a leading
        /// '/'. Looks in the class's assembly resources, then beside the assembly on disk.</summary>
        public java.io.InputStream getResourceAsStream(string name)
        {
            Stream s = openResource(name);
            return s == null ? null : new ikvm.io.InputStreamWrapper(s);
        }

        /// <summary>The URL (ikvmres:) of a resource of this class's assembly, or null.</summary>
        public java.net.URL getResource(string name) =>
            ((ikvm.runtime.AssemblyClassLoader)ikvm.runtime.AssemblyClassLoader.getAssemblyClassLoader(_type.Assembly)).getResource(resolveName(name));

        internal Stream openResource(string name)
        {
            string path = resolveName(name);
            var asm = _type.Assembly;
            string dotted = path.Replace('/', '.');
            foreach (var res in asm.GetManifestResourceNames())
            {
                if (res == path || res == dotted || res.EndsWith("." + dotted, StringComparison.Ordinal) || res.EndsWith("/" + path, StringComparison.Ordinal))
                    return asm.GetManifestResourceStream(res);
            }
            string dir = Path.GetDirectoryName(asm.Location);
            if (!string.IsNullOrEmpty(dir))
            {
                foreach (var candidate in new[] { Path.Combine(dir, path), Path.Combine(dir, Path.GetFileName(path)) })
                    if (File.Exists(candidate)) return File.OpenRead(candidate);
            }
            return null;
        }

        private string resolveName(string name)
        {
            if (name.StartsWith("/")) return name.Substring(1);
            string ns = _type.Namespace;
            return string.IsNullOrEmpty(ns) ? name : ns.Replace('.', '/') + "/" + name;
        }

        public override string toString() => (isInterface() ? "interface " : isPrimitive() ? "" : "class ") + getName();
    }
}
