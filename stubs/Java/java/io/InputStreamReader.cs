// Stand-in for java.io.InputStreamReader (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class InputStreamReader : Reader
    {
        private readonly System.IO.StreamReader _reader;

        public InputStreamReader(InputStream input) : this(input, System.Text.Encoding.UTF8) { }

        public InputStreamReader(InputStream input, string charsetName) : this(input, encodingFor(charsetName)) { }

        private InputStreamReader(InputStream input, System.Text.Encoding encoding)
        {
            _reader = new System.IO.StreamReader(input.AsStream(), encoding, true);
        }

        public override int read() => _reader.Read();

        public override int read(char[] cbuf, int off, int len)
        {
            if (len == 0) return 0;
            int n = _reader.Read(cbuf, off, len);
            return n == 0 ? -1 : n;
        }

        public override void close() => _reader.Dispose();

        // Java charset name -> .NET encoding, as Java writes them (UTF-8 without BOM, UTF-16 big-endian with BOM).
        internal static System.Text.Encoding encodingFor(string charsetName)
        {
            switch ((charsetName ?? "").ToUpperInvariant())
            {
                case "UTF-8": case "UTF8": return new System.Text.UTF8Encoding(false);
                case "UTF-16": return new System.Text.UnicodeEncoding(true, true);
                case "UTF-16BE": return new System.Text.UnicodeEncoding(true, false);
                case "UTF-16LE": return new System.Text.UnicodeEncoding(false, false);
                case "ISO-8859-1": case "ISO8859_1": return System.Text.Encoding.GetEncoding(28591);
                case "US-ASCII": case "ASCII": return System.Text.Encoding.ASCII;
            }
            try
            {
                string n = charsetName.StartsWith("Cp", System.StringComparison.OrdinalIgnoreCase) ? "windows-" + charsetName.Substring(2) : charsetName;
                return System.Text.Encoding.GetEncoding(n);
            }
            catch (System.ArgumentException)
            {
                throw new UnsupportedEncodingException(charsetName);
            }
        }
    }
}
