// Stand-in for java.util.zip.ZipOutputStream (the Java class library, served by IKVM in the product), over SharpZipLib.
namespace java.util.zip
{
    public class ZipOutputStream : java.io.OutputStream
    {
        private readonly ICSharpCode.SharpZipLib.Zip.ZipOutputStream _zip;
        private readonly System.Collections.Generic.HashSet<string> _names = new System.Collections.Generic.HashSet<string>();

        public ZipOutputStream(java.io.OutputStream output)
        {
            _zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(output.AsStream());
        }

        public virtual void setLevel(int level) => _zip.SetLevel(level);

        public virtual void putNextEntry(ZipEntry e)
        {
            if (!_names.Add(e.getName())) throw new java.io.IOException("duplicate entry: " + e.getName());
            _zip.PutNextEntry(e.entry);
        }

        public override void write(int b) => _zip.WriteByte((byte)b);

        public override void write(byte[] b, int off, int len) => _zip.Write(b, off, len);

        public virtual void finish() => _zip.Finish();

        public override void close() => _zip.Dispose();
    }
}
