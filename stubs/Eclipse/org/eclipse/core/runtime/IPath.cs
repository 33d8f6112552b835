// Stand-in for org.eclipse.core.runtime.IPath (Eclipse runtime): a file-system path of segments.
namespace org.eclipse.core.runtime
{
    public interface IPath
    {
        IPath addTrailingSeparator();
        IPath append(string path);
        IPath append(IPath path);
        string getDevice();
        string getFileExtension();
        bool hasTrailingSeparator();
        bool isAbsolute();
        bool isEmpty();
        string lastSegment();
        IPath removeFirstSegments(int count);
        IPath removeLastSegments(int count);
        IPath removeTrailingSeparator();
        string segment(int index);
        int segmentCount();
        string[] segments();
        java.io.File toFile();
        string toOSString();
        string toPortableString();
    }
}
