// Stand-in for java.io.FileOutputStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class FileOutputStream : OutputStream
    {
        private readonly System.IO.FileStream _stream;

        public FileOutputStream(string name) : this(name, false) { }

        public FileOutputStream(string name, bool append)
        {
            try
            {
                _stream = new System.IO.FileStream(name, append ? System.IO.FileMode.Append : System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                throw new FileNotFoundException(name + " (" + e.Message + ")");
            }
        }

        public FileOutputStream(File file) : this(file.getPath(), false) { }

        public FileOutputStream(File file, bool append) : this(file.getPath(), append) { }

        public override void write(int b) => _stream.WriteByte((byte)b);

        public override void write(byte[] b, int off, int len) => _stream.Write(b, off, len);

        public override void flush() => _stream.Flush();

        public override void close() => _stream.Dispose();
    }
}
