// Stand-in for org.eclipse.osgi.baseadaptor.hooks.BundleFileFactoryHook (Equinox base adaptor): may make the
// BundleFile for a bundle's content (a java.io.File); null leaves it to the next hook or the adaptor.
namespace org.eclipse.osgi.baseadaptor.hooks
{
    public interface BundleFileFactoryHook
    {
        org.eclipse.osgi.baseadaptor.bundlefile.BundleFile createBundleFile(object content, BaseData data, bool @base);
    }
}
