// Stand-in for org.eclipse.jface.resource.ResourceManager (JFace): makes and shares images for a device
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    public abstract class ResourceManager : java.lang.Object
    {
        public abstract object create(DeviceResourceDescriptor descriptor);

        public abstract void destroy(DeviceResourceDescriptor descriptor);

        public virtual Image createImage(ImageDescriptor descriptor)
        {
            if (descriptor == null) throw new java.lang.NullPointerException("Cannot create image from null descriptor");
            return (Image)create(descriptor);
        }

        public virtual void dispose() { }
    }
}
