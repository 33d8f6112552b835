// Stand-in for java.io.BufferedInputStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class BufferedInputStream : InputStream
    {
        private readonly InputStream _in;
        private readonly byte[] _buf;
        private int _pos, _count;

        public BufferedInputStream(InputStream input) : this(input, 8192) { }

        public BufferedInputStream(InputStream input, int size)
        {
            _in = input;
            _buf = new byte[size];
        }

        private bool fill()
        {
            _pos = 0;
            int n = _in.read(_buf, 0, _buf.Length);
            _count = n < 0 ? 0 : n;
            return _count > 0;
        }

        public override int read() => (_pos < _count || fill()) ? _buf[_pos++] : -1;

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            if (_pos >= _count)
            {
                if (len >= _buf.Length) return _in.read(b, off, len);
                if (!fill()) return -1;
            }
            int n = System.Math.Min(len, _count - _pos);
            System.Array.Copy(_buf, _pos, b, off, n);
            _pos += n;
            return n;
        }

        public override void close() => _in.close();
    }
}
