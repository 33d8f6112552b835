// Stand-in for java.lang.ClassLoader (the Java class library, served by IKVM in the product). Classes are the .NET
// types of the loaded assemblies; a loader asks its parent first, then its own findClass.
using System.Reflection;

namespace java.lang
{
    public abstract class ClassLoader : Object
    {
        private readonly ClassLoader _parent;

        protected ClassLoader(ClassLoader parent) { _parent = parent; }

        internal static ClassLoader forAssembly(Assembly asm) => ikvm.runtime.AssemblyClassLoader.getAssemblyClassLoader(asm);

        public ClassLoader getParent() => _parent;

        public virtual Class loadClass(string name) => loadClass(name, false);

        protected virtual Class loadClass(string name, bool resolve)
        {
            if (_parent != null && _parent != this)
            {
                try { return _parent.loadClass(name); }
                catch (ClassNotFoundException) { }
            }
            return findClass(name);
        }

        protected virtual Class findClass(string name) => throw new ClassNotFoundException(name);

        public virtual java.net.URL getResource(string name) => (_parent != null && _parent != this ? _parent.getResource(name) : null) ?? findResource(name);

        public virtual java.util.Enumeration getResources(string name)
        {
            var all = new java.util.Vector();
            if (_parent != null && _parent != this)
                for (var e = _parent.getResources(name); e.hasMoreElements();) all.add(e.nextElement());
            for (var e = findResources(name); e.hasMoreElements();) all.add(e.nextElement());
            return all.elements();
        }

        protected virtual java.net.URL findResource(string name) => null;
        protected virtual java.util.Enumeration findResources(string name) => java.util.Collections.emptyEnumeration();
        protected virtual string findLibrary(string libname) => null;
    }
}
