namespace com.daltedor.common.win32
{
    /// <summary>Writes little-endian (Windows layout) numbers and UTF-16 chars to a stream.</summary>
    public class LEDataOutputStream : java.io.OutputStream
    {
        private readonly java.io.OutputStream _out;

        public LEDataOutputStream(java.io.OutputStream output)
        {
            _out = output;
        }

        public override void write(int b) => _out.write(b);

        public override void write(byte[] b, int off, int len) => _out.write(b, off, len);

        public override void flush() => _out.flush();

        public override void close() => _out.close();

        private void writeLE(long value, int bytes)
        {
            for (int i = 0; i < bytes; i++)
                _out.write((int)(value >> (8 * i)) & 0xFF);
        }

        public virtual void writeByte(int v) => writeLE(v, 1);

        public virtual void writeShort(int v) => writeLE(v, 2);

        public virtual void writeChar(int v) => writeLE(v, 2);

        public virtual void writeInt(int v) => writeLE(v, 4);

        public virtual void writeLong(long v) => writeLE(v, 8);
    }
}
