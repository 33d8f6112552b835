// Stand-in for javax.xml.transform.sax.SAXSource (the Java class library, served by IKVM in the product).
namespace javax.xml.transform.sax
{
    public class SAXSource : java.lang.Object, Source
    {
        private readonly org.xml.sax.XMLReader _reader;
        private readonly org.xml.sax.InputSource _inputSource;

        public SAXSource(org.xml.sax.XMLReader reader, org.xml.sax.InputSource inputSource)
        {
            _reader = reader;
            _inputSource = inputSource;
        }

        public virtual org.xml.sax.XMLReader getXMLReader() => _reader;

        public virtual org.xml.sax.InputSource getInputSource() => _inputSource;
    }
}
