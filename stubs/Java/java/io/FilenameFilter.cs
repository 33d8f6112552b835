// Stand-in for java.io.FilenameFilter (the Java class library, served by IKVM in the product).
namespace java.io
{
    public interface FilenameFilter
    {
        bool accept(File dir, string name);
    }
}
