// Stand-in for java.io.OutputStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    public abstract class OutputStream : java.lang.Object
    {
        public abstract void write(int b);

        public virtual void write(byte[] b) => write(b, 0, b.Length);

        public virtual void write(byte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++) write(b[off + i]);
        }

        public virtual void flush() { }

        public virtual void close() { }

        // A write-only .NET view of this stream, for the stand-ins that hand on to System.IO.
        internal System.IO.Stream AsStream() => new Adapter(this);

        private sealed class Adapter : System.IO.Stream
        {
            private readonly OutputStream _out;
            internal Adapter(OutputStream output) { _out = output; }
            public override void Write(byte[] buffer, int offset, int count) => _out.write(buffer, offset, count);
            public override void Flush() => _out.flush();
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new System.NotSupportedException();
            public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
            public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
            protected override void Dispose(bool disposing) { if (disposing) _out.close(); base.Dispose(disposing); }
        }
    }
}
