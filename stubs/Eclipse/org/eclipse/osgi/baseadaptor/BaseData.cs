// Stand-in for org.eclipse.osgi.baseadaptor.BaseData (Equinox base adaptor): the installed data of one bundle:
// id, location, BundleFile, manifest headers and storage area. An entry the BundleFile lacks is looked up among the
// manifest resources of the loaded assemblies (and of those in the install area): resource "<path>" of the assembly
// named after the bundle, or resource "<symbolic name>/<path>" of any assembly.
using System;
using System.Linq;
using System.Reflection;
using org.eclipse.osgi.baseadaptor.bundlefile;
using org.eclipse.osgi.framework.adaptor;

namespace org.eclipse.osgi.baseadaptor
{
    public class BaseData : java.lang.Object, BundleData
    {
        private readonly long _id;
        private readonly BaseAdaptor _adaptor;
        private readonly string _location;
        private string _symbolicName;
        private BundleFile _bundleFile;
        private java.util.Hashtable _manifest;
        private int _status;
        private int _startLevel = 4;

        public BaseData(long id, BaseAdaptor adaptor, string location, string symbolicName)
        {
            _id = id;
            _adaptor = adaptor;
            _location = location;
            _symbolicName = symbolicName;
        }

        public long getBundleID() => _id;
        public string getSymbolicName() => _symbolicName;
        public void setSymbolicName(string symbolicName) { _symbolicName = symbolicName; }
        public BaseAdaptor getAdaptor() => _adaptor;
        public void setBundleFile(BundleFile bundleFile) { _bundleFile = bundleFile; }
        public int getStatus() => _status;
        public void setStatus(int status) { _status = status; }
        public int getStartLevel() => _startLevel;

        public java.net.URL getEntry(string path)
        {
            string name = path.TrimStart('/');
            BundleEntry entry = _bundleFile?.getEntry(name);
            if (entry != null) return entry.getLocalURL();
            return _symbolicName == null ? null : findResource(_symbolicName, name);
        }

        /// <summary>A file in this bundle's storage area, e.g. for entries extracted from an archive.</summary>
        public java.io.File getExtractFile(string path) =>
            new java.io.File(_adaptor.getBundleStoreRoot(), _id + java.io.File.separator + "1" + java.io.File.separator + path);

        /// <summary>The manifest headers: META-INF/MANIFEST.MF when present, else the symbolic name and the version of
        /// the assembly that carries the bundle.</summary>
        public java.util.Dictionary getManifest()
        {
            lock (this)
            {
                if (_manifest != null) return _manifest;
                _manifest = new java.util.Hashtable();
                java.net.URL url = getEntry("META-INF/MANIFEST.MF");
                if (url != null) parseManifest(url, _manifest);
                if (_manifest.get("Bundle-SymbolicName") == null && _symbolicName != null) _manifest.put("Bundle-SymbolicName", _symbolicName);
                if (_manifest.get("Bundle-Version") == null)
                {
                    Assembly carrier = _symbolicName == null ? null : carrierAssembly(_symbolicName);
                    _manifest.put("Bundle-Version", carrier == null ? "0.0.0" : carrier.GetName().Version.ToString());
                }
                return _manifest;
            }
        }

        private static void parseManifest(java.net.URL url, java.util.Hashtable headers)
        {
            string text;
            var input = url.openStream();
            try
            {
                var bytes = new java.io.ByteArrayOutputStream();
                var buffer = new byte[4096];
                int n;
                while ((n = input.read(buffer)) > 0) bytes.write(buffer, 0, n);
                text = System.Text.Encoding.UTF8.GetString(bytes.toByteArray());
            }
            finally { input.close(); }
            string key = null, value = null;
            foreach (string raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                if (raw.StartsWith(" ") && key != null) { value += raw.Substring(1); continue; }
                if (key != null) headers.put(key, value.Trim());
                int colon = raw.IndexOf(':');
                key = colon > 0 ? raw.Substring(0, colon).Trim() : null;
                value = colon > 0 ? raw.Substring(colon + 1) : null;
            }
            if (key != null) headers.put(key, value.Trim());
            string sym = (string)headers.get("Bundle-SymbolicName");
            if (sym != null && sym.IndexOf(';') >= 0) headers.put("Bundle-SymbolicName", sym.Substring(0, sym.IndexOf(';')).Trim());
        }

        private static string _loadedInstallArea;

        /// <summary>The assemblies bundles may live in: those loaded, those the entry assembly references, and those
        /// in the install area named by osgi.install.area (where a launcher such as eclipse-clr.exe is told its
        /// bundles are, e.g. the folder of Harmony.dll).</summary>
        public static Assembly[] assemblies()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                foreach (AssemblyName reference in entry.GetReferencedAssemblies())
                {
                    try { Assembly.Load(reference); } catch (Exception) { }
                }
            }
            string installArea = java.lang.System.getProperty("osgi.install.area");
            if (installArea != null && installArea != _loadedInstallArea)
            {
                _loadedInstallArea = installArea;
                string folder = org.eclipse.core.@internal.runtime.InternalPlatform.resolveArea(installArea);
                if (System.IO.Directory.Exists(folder))
                {
                    foreach (string file in System.IO.Directory.GetFiles(folder, "*.dll"))
                    {
                        try { Assembly.LoadFrom(file); } catch (Exception) { }
                    }
                }
            }
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();
        }

        private static Assembly carrierAssembly(string symbolicName)
        {
            Assembly[] all = assemblies();
            return all.FirstOrDefault(a => a.GetName().Name == symbolicName)
                ?? all.FirstOrDefault(a => a.GetManifestResourceNames().Any(r => r.StartsWith(symbolicName + "/", StringComparison.Ordinal)));
        }

        private static java.net.URL findResource(string symbolicName, string path)
        {
            foreach (Assembly asm in assemblies())
            {
                string[] names = asm.GetManifestResourceNames();
                string found = asm.GetName().Name == symbolicName && names.Contains(path) ? path
                    : names.Contains(symbolicName + "/" + path) ? symbolicName + "/" + path : null;
                if (found != null) return new java.net.URL("ikvmres://" + Uri.EscapeDataString(asm.FullName) + "/" + found);
            }
            return null;
        }

        public override string toString() => _location;
    }
}
