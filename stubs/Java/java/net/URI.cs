// Stand-in for java.net.URI (the Java class library, served by IKVM in the product), over System.Uri.
namespace java.net
{
    public sealed class URI : java.lang.Object
    {
        private readonly string _spec;
        private readonly System.Uri _uri;

        public URI(string str)
        {
            if (str == null) throw new java.lang.NullPointerException();
            if (str.IndexOf(' ') >= 0) throw new URISyntaxException(str, "Illegal character in path at index " + str.IndexOf(' '));
            if (!System.Uri.TryCreate(str, System.UriKind.RelativeOrAbsolute, out _uri)) throw new URISyntaxException(str, "Malformed URI");
            _spec = str;
        }

        public string getScheme() => _uri.IsAbsoluteUri ? _uri.Scheme : null;

        public string getHost() => _uri.IsAbsoluteUri && !_uri.IsFile ? _uri.Host : null;

        public string getPath() => System.Uri.UnescapeDataString(_uri.IsAbsoluteUri ? _uri.AbsolutePath : _spec.Split('?', '#')[0]);

        public override bool equals(object obj) => obj is URI u && u._spec == _spec;

        public override int hashCode() => _spec.GetHashCode();

        public override string toString() => _spec;
    }
}
