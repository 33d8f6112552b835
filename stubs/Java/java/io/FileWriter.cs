// Stand-in for java.io.FileWriter (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class FileWriter : OutputStreamWriter
    {
        public FileWriter(string fileName) : base(new FileOutputStream(fileName)) { }

        public FileWriter(string fileName, bool append) : base(new FileOutputStream(fileName, append)) { }

        public FileWriter(File file) : base(new FileOutputStream(file)) { }

        public FileWriter(File file, bool append) : base(new FileOutputStream(file, append)) { }
    }
}
