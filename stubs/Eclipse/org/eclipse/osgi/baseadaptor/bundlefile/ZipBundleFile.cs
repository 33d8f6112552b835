// Stand-in for org.eclipse.osgi.baseadaptor.bundlefile.ZipBundleFile (Equinox base adaptor): a bundle packed in a
// jar; entries are read with System.IO.Compression and extracted into the bundle's storage area on demand. A
// missing archive has no entries.
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace org.eclipse.osgi.baseadaptor.bundlefile
{
    public class ZipBundleFile : BundleFile
    {
        private readonly BaseData _data;
        private ZipArchive _zip;

        public ZipBundleFile(java.io.File basefile, BaseData data) : base(basefile)
        {
            _data = data;
        }

        private ZipArchive zip()
        {
            lock (this)
            {
                if (_zip == null && basefile.isFile()) _zip = ZipFile.OpenRead(basefile.getPath());
                return _zip;
            }
        }

        public override void open() => zip();

        public override void close()
        {
            lock (this)
            {
                _zip?.Dispose();
                _zip = null;
            }
        }

        public override bool containsDir(string dir)
        {
            string prefix = dir.TrimStart('/');
            if (prefix.Length > 0 && !prefix.EndsWith("/")) prefix += "/";
            return zip()?.Entries.Any(e => e.FullName.StartsWith(prefix)) ?? false;
        }

        public override BundleEntry getEntry(string path)
        {
            ZipArchiveEntry entry = zip()?.GetEntry(path.TrimStart('/'));
            return entry == null ? null : new ZipBundleEntry(this, entry);
        }

        public override java.util.Enumeration getEntryPaths(string path)
        {
            ZipArchive archive = zip();
            if (archive == null) return null;
            string prefix = path.TrimStart('/');
            if (prefix.Length > 0 && !prefix.EndsWith("/")) prefix += "/";
            var names = new java.util.Vector();
            foreach (string name in archive.Entries.Select(e => e.FullName).Where(n => n.StartsWith(prefix) && n.Length > prefix.Length)
                         .Select(n => { int slash = n.IndexOf('/', prefix.Length); return slash < 0 ? n : n.Substring(0, slash + 1); }).Distinct())
                names.add(name);
            return names.size() == 0 ? null : names.elements();
        }

        public override java.io.File getFile(string path, bool nativeCode)
        {
            ZipArchiveEntry entry = zip()?.GetEntry(path.TrimStart('/'));
            java.io.File target = entry == null ? null : _data?.getExtractFile(".cp/" + path.TrimStart('/'));
            if (target == null) return null;
            if (!target.exists())
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target.getAbsolutePath()));
                entry.ExtractToFile(target.getAbsolutePath());
            }
            return target;
        }

        internal System.IO.Stream openEntry(ZipArchiveEntry entry)
        {
            lock (this)
            {
                var copy = new MemoryStream();
                using (Stream s = entry.Open()) s.CopyTo(copy);
                copy.Position = 0;
                return copy;
            }
        }
    }
}
