// Stand-in for org.eclipse.jface.resource.DeviceResourceDescriptor (JFace): describes a resource (image, font, colour) a ResourceManager makes for a device
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    public abstract class DeviceResourceDescriptor : java.lang.Object
    {
        public abstract object createResource(Device device);
        public abstract void destroyResource(object previouslyCreatedObject);
    }
}
