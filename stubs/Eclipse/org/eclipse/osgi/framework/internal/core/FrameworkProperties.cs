// Stand-in for org.eclipse.osgi.framework.internal.core.FrameworkProperties (Equinox): the framework's properties,
// which are the Java system properties (osgi.framework.useSystemProperties is on by default).
namespace org.eclipse.osgi.framework.@internal.core
{
    public class FrameworkProperties : java.lang.Object
    {
        public static string getProperty(string key) => java.lang.System.getProperty(key);
        public static string setProperty(string key, string value) => java.lang.System.setProperty(key, value);
    }
}
