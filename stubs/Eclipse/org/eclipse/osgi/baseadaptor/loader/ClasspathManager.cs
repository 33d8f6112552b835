// Stand-in for org.eclipse.osgi.baseadaptor.loader.ClasspathManager (Equinox base adaptor): the class path of a
// bundle class loader; only passed through to hooks.
namespace org.eclipse.osgi.baseadaptor.loader
{
    public class ClasspathManager : java.lang.Object
    {
    }
}
