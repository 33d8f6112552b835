// Stand-in for java.io.BufferedOutputStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class BufferedOutputStream : OutputStream
    {
        private readonly OutputStream _out;
        private readonly byte[] _buf;
        private int _count;

        public BufferedOutputStream(OutputStream output) : this(output, 8192) { }

        public BufferedOutputStream(OutputStream output, int size)
        {
            _out = output;
            _buf = new byte[size];
        }

        private void flushBuffer()
        {
            if (_count > 0) _out.write(_buf, 0, _count);
            _count = 0;
        }

        public override void write(int b)
        {
            if (_count == _buf.Length) flushBuffer();
            _buf[_count++] = (byte)b;
        }

        public override void write(byte[] b, int off, int len)
        {
            if (len >= _buf.Length) { flushBuffer(); _out.write(b, off, len); return; }
            if (len > _buf.Length - _count) flushBuffer();
            System.Array.Copy(b, off, _buf, _count, len);
            _count += len;
        }

        public override void flush() { flushBuffer(); _out.flush(); }

        public override void close()
        {
            try { flush(); } finally { _out.close(); }
        }
    }
}
