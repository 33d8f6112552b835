// Stand-in for java.util.Scanner (the Java class library, served by IKVM in the product): reads the whole input
// as UTF-8 text and splits it at a delimiter pattern.
using System.Text;

namespace java.util
{
    public sealed class Scanner : java.lang.Object
    {
        private readonly string _text;
        private int _pos;
        private regex.Pattern _delimiter = regex.Pattern.compile(@"\p{javaWhitespace}+");

        public Scanner(java.io.InputStream source) : this(source, "UTF-8") { }

        public Scanner(java.io.InputStream source, string charsetName)
        {
            var bytes = new System.IO.MemoryStream();
            var buf = new byte[8192];
            int n;
            while ((n = source.read(buf, 0, buf.Length)) > 0) bytes.Write(buf, 0, n);
            _text = java.lang.Charsets.forName(charsetName).GetString(bytes.ToArray());
        }

        public Scanner(string source) { _text = source; }

        public Scanner useDelimiter(string pattern)
        {
            _delimiter = regex.Pattern.compile(pattern);
            return this;
        }

        private int tokenStart()
        {
            var m = _delimiter._regex.Match(_text, _pos);
            return m.Success && m.Index == _pos ? _pos + m.Length : _pos;
        }

        public bool hasNext() => tokenStart() < _text.Length;

        public string next()
        {
            int start = tokenStart();
            if (start >= _text.Length) throw new NoSuchElementException();
            var m = _delimiter._regex.Match(_text, start);
            while (m.Success && m.Length == 0 && m.Index == start) m = m.NextMatch();
            int end = m.Success ? m.Index : _text.Length;
            _pos = end;
            return _text.Substring(start, end - start);
        }

        public void close() { }
    }
}
