// Stand-in for java.io.OutputStreamWriter (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class OutputStreamWriter : Writer
    {
        private readonly System.IO.StreamWriter _writer;

        public OutputStreamWriter(OutputStream output) : this(output, new System.Text.UTF8Encoding(false)) { }

        public OutputStreamWriter(OutputStream output, string charsetName) : this(output, InputStreamReader.encodingFor(charsetName)) { }

        private OutputStreamWriter(OutputStream output, System.Text.Encoding encoding)
        {
            _writer = new System.IO.StreamWriter(output.AsStream(), encoding);
        }

        public override void write(char[] cbuf, int off, int len) => _writer.Write(cbuf, off, len);

        public override void write(string str) => _writer.Write(str);

        public override void flush() => _writer.Flush();

        public override void close() => _writer.Dispose();
    }
}
