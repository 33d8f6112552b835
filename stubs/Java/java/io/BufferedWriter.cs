// Stand-in for java.io.BufferedWriter (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class BufferedWriter : Writer
    {
        private readonly Writer _out;
        private readonly System.Text.StringBuilder _buf = new System.Text.StringBuilder();

        public BufferedWriter(Writer output) { _out = output; }

        public override void write(char[] cbuf, int off, int len)
        {
            _buf.Append(cbuf, off, len);
            if (_buf.Length >= 8192) flushBuffer();
        }

        public override void write(string str)
        {
            _buf.Append(str);
            if (_buf.Length >= 8192) flushBuffer();
        }

        private void flushBuffer()
        {
            if (_buf.Length == 0) return;
            _out.write(_buf.ToString());
            _buf.Clear();
        }

        public override void flush() { flushBuffer(); _out.flush(); }

        public override void close()
        {
            try { flush(); } finally { _out.close(); }
        }
    }
}
