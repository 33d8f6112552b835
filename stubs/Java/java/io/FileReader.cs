// Stand-in for java.io.FileReader (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class FileReader : InputStreamReader
    {
        public FileReader(string fileName) : base(new FileInputStream(fileName)) { }

        public FileReader(File file) : base(new FileInputStream(file)) { }
    }
}
