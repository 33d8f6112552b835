// Stand-in for org.eclipse.osgi.baseadaptor.bundlefile.FileBundleEntry (Equinox base adaptor): an entry of a
// directory bundle, i.e. a file on disk.
namespace org.eclipse.osgi.baseadaptor.bundlefile
{
    public class FileBundleEntry : BundleEntry
    {
        private readonly java.io.File _file;
        private readonly string _name;

        public FileBundleEntry(java.io.File file, string name)
        {
            _file = file;
            _name = name;
        }

        public override java.net.URL getFileURL() => org.eclipse.core.@internal.runtime.InternalPlatform.toURL(_file);
        public override java.io.InputStream getInputStream() => new java.io.FileInputStream(_file);
        public override java.net.URL getLocalURL() => getFileURL();
        public override string getName() => _name;
        public override long getSize() => _file.length();
        public override long getTime() => _file.lastModified();
    }
}
