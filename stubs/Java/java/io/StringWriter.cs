// Stand-in for java.io.StringWriter (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class StringWriter : Writer
    {
        private readonly java.lang.StringBuffer _buf = new java.lang.StringBuffer();

        public override void write(char[] cbuf, int off, int len) => _buf.append(cbuf, off, len);

        public override void write(string str) => _buf.append(str);

        // The live buffer the writer appends to.
        public virtual java.lang.StringBuffer getBuffer() => _buf;

        public override void flush() { }

        public override void close() { }

        public override string toString() => _buf.toString();
    }
}
