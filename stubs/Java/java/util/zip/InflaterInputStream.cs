// Stand-in for java.util.zip.InflaterInputStream (the Java class library, served by IKVM in the product): zlib
// format, over SharpZipLib; corrupt data gives an IOException.
namespace java.util.zip
{
    public class InflaterInputStream : java.io.InputStream
    {
        private readonly ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream _inflater;

        public InflaterInputStream(java.io.InputStream input)
        {
            _inflater = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(input.AsStream());
        }

        public override int read()
        {
            byte[] b = new byte[1];
            return read(b, 0, 1) == -1 ? -1 : b[0];
        }

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            try
            {
                int n = _inflater.Read(b, off, len);
                return n == 0 ? -1 : n;
            }
            catch (ICSharpCode.SharpZipLib.SharpZipBaseException e)
            {
                throw new java.io.IOException(e.Message);
            }
        }

        public override void close() => _inflater.Dispose();
    }
}
