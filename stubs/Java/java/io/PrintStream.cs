// Stand-in for java.io.PrintStream (the Java class library, served by IKVM in the product).
namespace java.io
{
    /// <summary>Prints text to an OutputStream in the platform charset; println flushes.</summary>
    public class PrintStream : OutputStream
    {
        private readonly OutputStream _out;

        public PrintStream(OutputStream @out) { _out = @out; }

        public override void write(int b) => _out.write(b);
        public override void write(byte[] b, int off, int len) => _out.write(b, off, len);
        public override void flush() => _out.flush();
        public override void close() => _out.close();

        public virtual void print(char c) => printText(c.ToString());

        public virtual void println(char c) => println((object)c.ToString());

        public virtual void println(object x)
        {
            printText(java.lang.String.valueOf(x) + java.lang.System.lineSeparator());
            flush();
        }

        private void printText(string s)
        {
            var bytes = global::System.Text.Encoding.Default.GetBytes(s);
            write(bytes, 0, bytes.Length);
        }
    }
}
