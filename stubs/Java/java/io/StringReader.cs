// Stand-in for java.io.StringReader (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class StringReader : Reader
    {
        private readonly string _s;
        private int _pos;

        public StringReader(string s) { _s = s; }

        public override int read() => _pos < _s.Length ? _s[_pos++] : -1;

        public override int read(char[] cbuf, int off, int len)
        {
            if (len == 0) return 0;
            if (_pos >= _s.Length) return -1;
            int n = System.Math.Min(len, _s.Length - _pos);
            _s.CopyTo(_pos, cbuf, off, n);
            _pos += n;
            return n;
        }

        public override void close() { }
    }
}
