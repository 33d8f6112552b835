// Stand-in for org.eclipse.osgi.baseadaptor.bundlefile.ZipBundleEntry (Equinox base adaptor): an entry of a jar bundle.
using System.IO.Compression;

namespace org.eclipse.osgi.baseadaptor.bundlefile
{
    public class ZipBundleEntry : BundleEntry
    {
        private readonly ZipBundleFile _bundleFile;
        private readonly ZipArchiveEntry _entry;

        internal ZipBundleEntry(ZipBundleFile bundleFile, ZipArchiveEntry entry)
        {
            _bundleFile = bundleFile;
            _entry = entry;
        }

        public override java.net.URL getFileURL()
        {
            java.io.File file = _bundleFile.getFile(_entry.FullName, false);
            return file == null ? null : org.eclipse.core.@internal.runtime.InternalPlatform.toURL(file);
        }

        public override java.io.InputStream getInputStream() => new ikvm.io.InputStreamWrapper(_bundleFile.openEntry(_entry));
        public override java.net.URL getLocalURL() => getFileURL();
        public override string getName() => _entry.FullName;
        public override long getSize() => _entry.Length;
        public override long getTime() => _entry.LastWriteTime.ToUnixTimeMilliseconds();
    }
}
