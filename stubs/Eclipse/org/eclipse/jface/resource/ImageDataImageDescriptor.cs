// Stand-in for org.eclipse.jface.resource.ImageDataImageDescriptor (JFace): an image made from given pixels
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    internal sealed class ImageDataImageDescriptor : ImageDescriptor
    {
        private readonly ImageData data;

        internal ImageDataImageDescriptor(ImageData data) { this.data = data; }

        public override ImageData getImageData() => data;
    }
}
