// Stand-in for java.io.FileFilter (the Java class library, served by IKVM in the product).
namespace java.io
{
    public interface FileFilter
    {
        bool accept(File pathname);
    }
}
