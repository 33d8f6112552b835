// Stand-in for org.eclipse.jface.resource.URLImageDescriptor (JFace): an image read from a URL
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    internal sealed class URLImageDescriptor : ImageDescriptor
    {
        private readonly java.net.URL url;

        internal URLImageDescriptor(java.net.URL url) { this.url = url; }

        public override ImageData getImageData()
        {
            try
            {
                java.io.InputStream stream = url.openStream();
                try { return new ImageData(stream); }
                finally { stream.close(); }
            }
            catch (global::System.Exception) { return null; }
        }

        public override bool equals(object o) => o is URLImageDescriptor u && u.url.equals(url);
        public override int hashCode() => url.hashCode();
        public override string toString() => "URLImageDescriptor(" + url + ")";
    }
}
