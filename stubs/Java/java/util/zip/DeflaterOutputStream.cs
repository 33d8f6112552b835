// Stand-in for java.util.zip.DeflaterOutputStream (the Java class library, served by IKVM in the product): zlib
// format, over SharpZipLib.
namespace java.util.zip
{
    public class DeflaterOutputStream : java.io.OutputStream
    {
        private readonly ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream _deflater;
        private bool _closed;

        public DeflaterOutputStream(java.io.OutputStream output)
        {
            _deflater = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(output.AsStream());
        }

        public override void write(int b) => _deflater.WriteByte((byte)b);

        public override void write(byte[] b, int off, int len) => _deflater.Write(b, off, len);

        public override void close()
        {
            if (_closed) return;
            _closed = true;
            _deflater.Dispose();
        }
    }
}
