// Stand-in for org.xml.sax.InputSource (the Java class library, served by IKVM in the product).
namespace org.xml.sax
{
    public class InputSource : java.lang.Object
    {
        private readonly java.io.InputStream _byteStream;
        private string _encoding;

        public InputSource(java.io.InputStream byteStream) { _byteStream = byteStream; }

        public virtual java.io.InputStream getByteStream() => _byteStream;

        public virtual void setEncoding(string encoding) => _encoding = encoding;

        public virtual string getEncoding() => _encoding;
    }
}
