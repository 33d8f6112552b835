// Stand-in for java.io.FileNotFoundException (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }
}
