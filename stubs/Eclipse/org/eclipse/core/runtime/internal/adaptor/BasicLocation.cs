// Stand-in for org.eclipse.core.runtime.internal.adaptor.BasicLocation (Equinox): a data area at a fixed URL.
namespace org.eclipse.core.runtime.@internal.adaptor
{
    public sealed class BasicLocation : java.lang.Object, org.eclipse.osgi.service.datalocation.Location
    {
        private readonly string _property;
        private readonly java.net.URL _url;

        public BasicLocation(string property, java.net.URL url)
        {
            _property = property;
            _url = url;
        }

        public java.net.URL getURL() => _url;
        public override string toString() => _property + "=" + _url;
    }
}
