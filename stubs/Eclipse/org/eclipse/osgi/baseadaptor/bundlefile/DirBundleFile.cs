// Stand-in for org.eclipse.osgi.baseadaptor.bundlefile.DirBundleFile (Equinox base adaptor): a bundle unpacked in
// a directory.
using System.IO;
using System.Linq;

namespace org.eclipse.osgi.baseadaptor.bundlefile
{
    public class DirBundleFile : BundleFile
    {
        public DirBundleFile(java.io.File basefile) : base(basefile)
        {
            if (!basefile.isDirectory()) throw new java.io.IOException("Not a directory: " + basefile);
        }

        private java.io.File resolve(string path) => new java.io.File(basefile, path.TrimStart('/'));

        public override void close() { }
        public override void open() { }
        public override bool containsDir(string dir) => resolve(dir).isDirectory();

        public override BundleEntry getEntry(string path)
        {
            java.io.File file = resolve(path);
            return file.exists() ? new FileBundleEntry(file, path) : null;
        }

        public override java.util.Enumeration getEntryPaths(string path)
        {
            java.io.File dir = resolve(path);
            if (!dir.isDirectory()) return null;
            string prefix = path.Length == 0 || path.EndsWith("/") ? path : path + "/";
            var names = new java.util.Vector();
            foreach (string entry in Directory.GetFileSystemEntries(dir.getPath()).OrderBy(e => e))
                names.add(prefix + System.IO.Path.GetFileName(entry) + (Directory.Exists(entry) ? "/" : ""));
            return names.elements();
        }

        public override java.io.File getFile(string path, bool nativeCode)
        {
            java.io.File file = resolve(path);
            return file.exists() ? file : null;
        }
    }
}
