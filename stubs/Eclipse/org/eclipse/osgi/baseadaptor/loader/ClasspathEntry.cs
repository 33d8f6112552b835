// Stand-in for org.eclipse.osgi.baseadaptor.loader.ClasspathEntry (Equinox base adaptor): one class path entry;
// only passed through to hooks.
namespace org.eclipse.osgi.baseadaptor.loader
{
    public class ClasspathEntry : java.lang.Object
    {
    }
}
