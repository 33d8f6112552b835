// Stand-in for java.io.InputStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    public abstract class InputStream : java.lang.Object
    {
        public abstract int read();

        public virtual int read(byte[] b) => read(b, 0, b.Length);

        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            b[off] = (byte)c;
            int i = 1;
            for (; i < len; i++)
            {
                c = read();
                if (c == -1) break;
                b[off + i] = (byte)c;
            }
            return i;
        }

        public virtual long skip(long n)
        {
            long done = 0;
            while (done < n && read() != -1) done++;
            return done;
        }

        public virtual int available() => 0;

        public virtual bool markSupported() => false;

        public virtual void close() { }

        // A read-only .NET view of this stream, for the stand-ins that hand on to System.IO.
        internal System.IO.Stream AsStream() => new Adapter(this);

        private sealed class Adapter : System.IO.Stream
        {
            private readonly InputStream _in;
            internal Adapter(InputStream input) { _in = input; }
            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = _in.read(buffer, offset, count);
                return n < 0 ? 0 : n;
            }
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new System.NotSupportedException();
            public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
            protected override void Dispose(bool disposing) { if (disposing) _in.close(); base.Dispose(disposing); }
        }
    }
}
