// Stand-in for org.eclipse.core.runtime.IPath (Eclipse runtime): a file-system path of segments.
namespace org.eclipse.core.runtime
{
    public interface IPath
    {
        IPath append(string path);
        bool hasTrailingSeparator();
        int segmentCount();
        string[] segments();
        java.io.File toFile();
        string toOSString();
    }
}
