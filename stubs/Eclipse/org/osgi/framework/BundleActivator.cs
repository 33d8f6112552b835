// Stand-in for org.osgi.framework.BundleActivator (OSGi framework API): started and stopped with its bundle.
namespace org.osgi.framework
{
    public interface BundleActivator
    {
        void start(BundleContext context);
        void stop(BundleContext context);
    }
}
