// Stand-in for org.osgi.framework.BundleException (OSGi framework API): a bundle life-cycle failure.
namespace org.osgi.framework
{
    public class BundleException : java.lang.Exception
    {
        public BundleException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
