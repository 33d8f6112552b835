// Stand-in for ikvm.runtime.AssemblyClassLoader (IKVM's runtime): the class loader of one .NET assembly. Classes
// are its types by Java name; resources are its manifest resources, named by ikvmres: URLs.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace ikvm.runtime
{
    public class AssemblyClassLoader : java.lang.ClassLoader
    {
        private static readonly ConcurrentDictionary<Assembly, java.lang.ClassLoader> _loaders = new ConcurrentDictionary<Assembly, java.lang.ClassLoader>();
        private readonly Assembly _assembly;

        public AssemblyClassLoader(Assembly assembly) : base(null) { _assembly = assembly; }

        /// <summary>The loader registered for the assembly: the first AssemblyClassLoader made for it.</summary>
        public static java.lang.ClassLoader getAssemblyClassLoader(Assembly asm) => _loaders.GetOrAdd(asm, a => new AssemblyClassLoader(a));

        public override java.lang.Class loadClass(string name)
        {
            Type t = _assembly.GetType(name.Replace('$', '+'));
            if (t != null) return java.lang.Class.forType(t);
            t = java.lang.Class.findType(name);
            if (t == null) throw new java.lang.ClassNotFoundException(name);
            return java.lang.Class.forType(t);
        }

        protected override java.lang.Class findClass(string name) => loadClass(name);

        public override java.net.URL getResource(string name) => findResource(name);

        protected override java.net.URL findResource(string name)
        {
            string res = resourceName(name);
            return res == null ? null : new java.net.URL("ikvmres://" + Uri.EscapeDataString(_assembly.FullName) + "/" + name.TrimStart('/'));
        }

        protected override java.util.Enumeration findResources(string name)
        {
            var v = new java.util.Vector();
            var url = findResource(name);
            if (url != null) v.add(url);
            return v.elements();
        }

        public override java.util.Enumeration getResources(string name) => findResources(name);

        /// <summary>The manifest resource for a Java resource path (slashes or dots as separators), or null.</summary>
        internal string resourceName(string name)
        {
            string path = name.TrimStart('/');
            string dotted = path.Replace('/', '.');
            foreach (var res in _assembly.GetManifestResourceNames())
                if (res == path || res == dotted || res.EndsWith("." + dotted, StringComparison.Ordinal)) return res;
            return null;
        }

        public override string toString() => _assembly.FullName;
    }
}
