// Stand-in for org.eclipse.jface.resource.ImageDescriptor (JFace): describes an image and makes Image instances of it
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.resource
{
    public abstract class ImageDescriptor : DeviceResourceDescriptor
    {
        protected internal static readonly ImageData DEFAULT_IMAGE_DATA = new ImageData(6, 6, 1, new PaletteData(new RGB(255, 0, 0)));

        protected ImageDescriptor() { }

        public static ImageDescriptor createFromFile(java.lang.Class location, string filename) => new FileImageDescriptor(location, filename);

        public static ImageDescriptor createFromURL(java.net.URL url) =>
            url == null ? getMissingImageDescriptor() : new URLImageDescriptor(url);

        public static ImageDescriptor createFromImage(Image img) => new ImageDataImageDescriptor(img.getImageData());

        public static ImageDescriptor getMissingImageDescriptor() => MissingImageDescriptor.instance;

        /// <summary>The pixels of the image, or null when they cannot be read.</summary>
        public abstract ImageData getImageData();

        public virtual Image createImage() => createImage(true);

        public virtual Image createImage(bool returnMissingImageOnError) => createImage(returnMissingImageOnError, Display.getCurrent());

        public virtual Image createImage(bool returnMissingImageOnError, Device device)
        {
            ImageData data = getImageData();
            if (data == null)
            {
                if (!returnMissingImageOnError) return null;
                data = DEFAULT_IMAGE_DATA;
            }
            return new Image(device, data);
        }

        public override object createResource(Device device) => createImage(false, device) ?? throw new DeviceResourceException(this);

        public override void destroyResource(object previouslyCreatedObject) => ((Image)previouslyCreatedObject).dispose();
    }
}
