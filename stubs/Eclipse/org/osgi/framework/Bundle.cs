// Stand-in for org.osgi.framework.Bundle (OSGi framework API, served by Equinox in the product).
namespace org.osgi.framework
{
    public interface Bundle
    {
        public const int RESOLVED = 4;
        public const int STARTING = 8;
        public const int STOPPING = 16;
        public const int ACTIVE = 32;
        public const int START_TRANSIENT = 1;
        public const int STOP_TRANSIENT = 1;

        BundleContext getBundleContext();
        long getBundleId();
        java.net.URL getEntry(string path);
        java.util.Dictionary getHeaders();
        int getState();
        string getSymbolicName();
        Version getVersion();
        java.lang.Class loadClass(string name);
        void start(int options);
        void stop();
    }
}
