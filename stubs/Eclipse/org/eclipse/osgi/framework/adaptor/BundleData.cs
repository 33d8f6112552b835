// Stand-in for org.eclipse.osgi.framework.adaptor.BundleData (Equinox adaptor API): what the framework knows of an
// installed bundle.
namespace org.eclipse.osgi.framework.adaptor
{
    public interface BundleData
    {
        public const int BUNDLE_STARTED = 1;
        java.net.URL getEntry(string path);
        int getStartLevel();
        int getStatus();
    }
}
