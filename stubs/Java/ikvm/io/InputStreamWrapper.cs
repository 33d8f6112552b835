// Stand-in for ikvm.io.InputStreamWrapper (IKVM's runtime): a Java InputStream reading a .NET stream.
namespace ikvm.io
{
    public class InputStreamWrapper : java.io.InputStream
    {
        private readonly System.IO.Stream _stream;

        public InputStreamWrapper(System.IO.Stream stream) { _stream = stream; }

        public override int read() => _stream.ReadByte();

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int n = _stream.Read(b, off, len);
            return n == 0 ? -1 : n;
        }

        public override long skip(long n)
        {
            if (_stream.CanSeek)
            {
                long skip = System.Math.Max(0, System.Math.Min(n, _stream.Length - _stream.Position));
                _stream.Position += skip;
                return skip;
            }
            return base.skip(n);
        }

        public override int available() => _stream.CanSeek ? (int)System.Math.Min(int.MaxValue, _stream.Length - _stream.Position) : 0;

        public override void close() => _stream.Dispose();
    }
}
