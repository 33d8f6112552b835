// Stand-in for java.io.Reader (the Java class library, served by IKVM in the product).
namespace java.io
{
    public abstract class Reader : java.lang.Object
    {
        public virtual int read()
        {
            char[] c = new char[1];
            return read(c, 0, 1) == -1 ? -1 : c[0];
        }

        public virtual int read(char[] cbuf) => read(cbuf, 0, cbuf.Length);

        public abstract int read(char[] cbuf, int off, int len);

        public abstract void close();
    }
}
