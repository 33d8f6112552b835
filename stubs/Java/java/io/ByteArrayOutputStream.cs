// Stand-in for java.io.ByteArrayOutputStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class ByteArrayOutputStream : OutputStream
    {
        private readonly System.IO.MemoryStream _buf;

        public ByteArrayOutputStream() : this(32) { }

        public ByteArrayOutputStream(int size) { _buf = new System.IO.MemoryStream(size); }

        public override void write(int b) => _buf.WriteByte((byte)b);

        public override void write(byte[] b, int off, int len) => _buf.Write(b, off, len);

        public virtual byte[] toByteArray() => _buf.ToArray();

        public override string toString() => System.Text.Encoding.UTF8.GetString(_buf.ToArray());

        public virtual string toString(string charsetName) => InputStreamReader.encodingFor(charsetName).GetString(_buf.ToArray());
    }
}
