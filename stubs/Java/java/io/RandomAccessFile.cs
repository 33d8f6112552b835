// Stand-in for java.io.RandomAccessFile (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class RandomAccessFile : java.lang.Object
    {
        private readonly System.IO.FileStream _stream;

        public RandomAccessFile(string name, string mode)
        {
            bool write = mode.Contains("w");
            try
            {
                _stream = new System.IO.FileStream(name, write ? System.IO.FileMode.OpenOrCreate : System.IO.FileMode.Open,
                    write ? System.IO.FileAccess.ReadWrite : System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                throw new FileNotFoundException(name + " (" + e.Message + ")");
            }
        }

        public RandomAccessFile(File file, string mode) : this(file.getPath(), mode) { }

        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int n = _stream.Read(b, off, len);
            return n == 0 ? -1 : n;
        }

        public virtual long length() => _stream.Length;

        public virtual long getFilePointer() => _stream.Position;

        public virtual void seek(long pos)
        {
            if (pos < 0) throw new IOException("Negative seek offset");
            _stream.Position = pos;
        }

        public virtual void close() => _stream.Dispose();
    }
}
