// Stand-in for org.eclipse.jface.resource.FileImageDescriptor (JFace): an image read from a class's resources or from a file
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    internal sealed class FileImageDescriptor : ImageDescriptor
    {
        private readonly java.lang.Class location;
        private readonly string name;

        internal FileImageDescriptor(java.lang.Class location, string name)
        {
            this.location = location;
            this.name = name;
        }

        public override ImageData getImageData()
        {
            try
            {
                if (location == null) return new ImageData(name);
                java.io.InputStream stream = location.getResourceAsStream(name);
                if (stream == null) return null;
                try { return new ImageData(stream); }
                finally { stream.close(); }
            }
            catch (global::System.Exception) { return null; }
        }

        public override bool equals(object o) => o is FileImageDescriptor f && Equals(f.location, location) && f.name == name;
        public override int hashCode() => (location?.GetHashCode() ?? 0) ^ (name?.GetHashCode() ?? 0);
    }
}
