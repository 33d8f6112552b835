// Stand-in for java.io.FileInputStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class FileInputStream : InputStream
    {
        private readonly System.IO.FileStream _stream;

        public FileInputStream(string name)
        {
            try
            {
                _stream = new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                throw new FileNotFoundException(name + " (" + e.Message + ")");
            }
        }

        public FileInputStream(File file) : this(file.getPath()) { }

        public override int read() => _stream.ReadByte();

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int n = _stream.Read(b, off, len);
            return n == 0 ? -1 : n;
        }

        public override void close() => _stream.Dispose();
    }
}
