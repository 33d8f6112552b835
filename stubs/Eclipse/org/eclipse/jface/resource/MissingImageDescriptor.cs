// Stand-in for org.eclipse.jface.resource.MissingImageDescriptor (JFace): the stand-in picture for an image that could not be found
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    internal sealed class MissingImageDescriptor : ImageDescriptor
    {
        internal static readonly MissingImageDescriptor instance = new MissingImageDescriptor();

        private MissingImageDescriptor() { }

        public override ImageData getImageData() => DEFAULT_IMAGE_DATA;
    }
}
