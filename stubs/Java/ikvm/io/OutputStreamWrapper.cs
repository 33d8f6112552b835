// Stand-in for ikvm.io.OutputStreamWrapper (IKVM's runtime): a Java OutputStream writing a .NET stream.
namespace ikvm.io
{
    public class OutputStreamWrapper : java.io.OutputStream
    {
        private readonly System.IO.Stream _stream;

        public OutputStreamWrapper(System.IO.Stream stream) { _stream = stream; }

        public override void write(int b) => _stream.WriteByte((byte)b);
        public override void write(byte[] b, int off, int len) => _stream.Write(b, off, len);
        public override void flush() => _stream.Flush();
        public override void close() => _stream.Dispose();
    }
}
