// Stand-in for java.net.URL (the Java class library, served by IKVM in the product): protocol://authority/path?query,
// opened for file:, ikvmres: (assembly resources, as the IKVM class loader names them) and http(s):.
namespace java.net
{
    public sealed class URL : java.lang.Object
    {
        private readonly string _spec, _protocol, _authority = "", _host = "", _path;

        public URL(string spec)
        {
            if (spec == null) throw new MalformedURLException("null");
            int colon = spec.IndexOf(':');
            if (colon < 1 || !System.Text.RegularExpressions.Regex.IsMatch(spec.Substring(0, colon), "^[A-Za-z][A-Za-z0-9+.-]*$"))
                throw new MalformedURLException("no protocol: " + spec);
            _spec = spec;
            _protocol = spec.Substring(0, colon).ToLowerInvariant();
            string rest = spec.Substring(colon + 1);
            int hash = rest.IndexOf('#');
            if (hash >= 0) rest = rest.Substring(0, hash);
            if (rest.StartsWith("//"))
            {
                int end = rest.IndexOfAny(new[] { '/', '?' }, 2);
                _authority = end < 0 ? rest.Substring(2) : rest.Substring(2, end - 2);
                rest = end < 0 ? "" : rest.Substring(end);
                string hostPort = _authority.Substring(_authority.LastIndexOf('@') + 1);
                int portColon = hostPort.LastIndexOf(':');
                if (portColon >= 0 && hostPort.IndexOf(']', portColon) < 0)
                {
                    if (portColon + 1 < hostPort.Length && !int.TryParse(hostPort.Substring(portColon + 1), out _))
                        throw new MalformedURLException("For input string: \"" + hostPort.Substring(portColon + 1) + "\"");
                    hostPort = hostPort.Substring(0, portColon);
                }
                _host = hostPort;
            }
            int q = rest.IndexOf('?');
            _path = q < 0 ? rest : rest.Substring(0, q);
        }

        public string getHost() => _host;

        public string getAuthority() => _authority;

        public string getPath() => _path;

        public string toExternalForm() => _spec;

        public java.io.InputStream openStream()
        {
            switch (_protocol)
            {
                case "file":
                    return new java.io.FileInputStream(new System.Uri(_spec).LocalPath);
                case "ikvmres":
                    string assemblyName = System.Uri.UnescapeDataString(_authority);
                    foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (asm.FullName != assemblyName) continue;
                        var loader = (ikvm.runtime.AssemblyClassLoader)ikvm.runtime.AssemblyClassLoader.getAssemblyClassLoader(asm);
                        string resource = loader.resourceName(_path.TrimStart('/'));
                        if (resource != null) return new ikvm.io.InputStreamWrapper(asm.GetManifestResourceStream(resource));
                    }
                    throw new java.io.FileNotFoundException(_spec);
                case "http":
                case "https":
                    try
                    {
                        using (var client = new System.Net.WebClient())
                            return new java.io.ByteArrayInputStream(client.DownloadData(_spec));
                    }
                    catch (System.Net.WebException e)
                    {
                        throw new java.io.IOException(e.Message, e);
                    }
                default:
                    throw new MalformedURLException("unknown protocol: " + _protocol);
            }
        }

        public override bool equals(object obj) => obj is URL u && u._spec == _spec;

        public override int hashCode() => _spec.GetHashCode();

        public override string toString() => _spec;
    }
}
