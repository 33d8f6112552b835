// Stand-in for org.osgi.framework.FrameworkUtil (OSGi framework API): finds the bundle a class comes from.
namespace org.osgi.framework
{
    public class FrameworkUtil : java.lang.Object
    {
        public static Bundle getBundle(java.lang.Class classFromBundle) =>
            org.eclipse.osgi.framework.@internal.core.Framework.getBundleForType(classFromBundle.type());
    }
}
