// Stand-in for org.eclipse.jface.resource.DeviceResourceException (JFace): thrown when a descriptor cannot make its resource

namespace org.eclipse.jface.resource
{
    public class DeviceResourceException : java.lang.RuntimeException
    {
        public DeviceResourceException(DeviceResourceDescriptor missingResource)
            : base("Unable to create resource " + java.lang.String.valueOf(missingResource)) { }
    }
}
