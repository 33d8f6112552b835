// Stand-in for org.eclipse.osgi.baseadaptor.bundlefile.BundleEntry (Equinox base adaptor): one entry of a BundleFile.
namespace org.eclipse.osgi.baseadaptor.bundlefile
{
    public abstract class BundleEntry : java.lang.Object
    {
        public abstract java.net.URL getFileURL();
        public abstract java.io.InputStream getInputStream();
        public abstract java.net.URL getLocalURL();
        public abstract string getName();
        public abstract long getSize();
        public abstract long getTime();
        public override string toString() => getName();
    }
}
