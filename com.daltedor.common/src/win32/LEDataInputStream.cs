namespace com.daltedor.common.win32
{
    /// <summary>Reads little-endian (Windows layout) numbers and UTF-16 chars from a stream.</summary>
    public class LEDataInputStream : java.io.InputStream
    {
        private readonly java.io.InputStream _in;

        public LEDataInputStream(java.io.InputStream input)
        {
            _in = input;
        }

        public LEDataInputStream(com.daltedor.contentlibrary.ContentInputStream input) : this(new ContentStreamToInputStreamAdapter(input))
        {
        }

        public override int read() => _in.read();

        public override int read(byte[] b, int off, int len) => _in.read(b, off, len);

        public override void close() => _in.close();

        private long readLE(int bytes)
        {
            long value = 0;
            for (int i = 0; i < bytes; i++)
            {
                int b = _in.read();
                if (b < 0) throw new java.io.IOException("Unexpected end of stream");
                value |= (long)b << (8 * i);
            }
            return value;
        }

        public virtual byte readByte() => (byte)readLE(1);

        public virtual short readShort() => (short)readLE(2);

        public virtual char readChar() => (char)readLE(2);

        public virtual int readInt() => (int)readLE(4);

        public virtual long readLong() => readLE(8);
    }
}
