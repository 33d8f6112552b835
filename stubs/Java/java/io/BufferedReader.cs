// Stand-in for java.io.BufferedReader (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class BufferedReader : Reader
    {
        private readonly Reader _in;
        private readonly char[] _buf = new char[8192];
        private int _pos, _count;

        public BufferedReader(Reader input) { _in = input; }

        public BufferedReader(Reader input, int size) { _in = input; _buf = new char[size]; }

        private bool fill()
        {
            _pos = 0;
            int n = _in.read(_buf, 0, _buf.Length);
            _count = n < 0 ? 0 : n;
            return _count > 0;
        }

        public override int read() => (_pos < _count || fill()) ? _buf[_pos++] : -1;

        public override int read(char[] cbuf, int off, int len)
        {
            if (len == 0) return 0;
            if (_pos >= _count && !fill()) return -1;
            int n = System.Math.Min(len, _count - _pos);
            System.Array.Copy(_buf, _pos, cbuf, off, n);
            _pos += n;
            return n;
        }

        // A line ends at \n, \r or \r\n; null at the end of the stream.
        public virtual string readLine()
        {
            var sb = new System.Text.StringBuilder();
            while (true)
            {
                if (_pos >= _count && !fill()) return sb.Length > 0 ? sb.ToString() : null;
                char c = _buf[_pos++];
                if (c == '\n') return sb.ToString();
                if (c == '\r')
                {
                    if ((_pos < _count || fill()) && _buf[_pos] == '\n') _pos++;
                    return sb.ToString();
                }
                sb.Append(c);
            }
        }

        public override void close() => _in.close();
    }
}
