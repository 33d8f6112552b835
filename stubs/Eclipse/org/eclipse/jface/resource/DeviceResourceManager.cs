// Stand-in for org.eclipse.jface.resource.DeviceResourceManager (JFace): a ResourceManager that counts references to each resource
using System.Collections.Generic;
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    public sealed class DeviceResourceManager : ResourceManager
    {
        private readonly Device device;
        private readonly Dictionary<DeviceResourceDescriptor, KeyValuePair<object, int>> refs =
            new Dictionary<DeviceResourceDescriptor, KeyValuePair<object, int>>();

        public DeviceResourceManager(Device device) { this.device = device; }

        public override object create(DeviceResourceDescriptor descriptor)
        {
            lock (refs)
            {
                if (refs.TryGetValue(descriptor, out var r))
                {
                    refs[descriptor] = new KeyValuePair<object, int>(r.Key, r.Value + 1);
                    return r.Key;
                }
                object made = descriptor.createResource(device);
                refs[descriptor] = new KeyValuePair<object, int>(made, 1);
                return made;
            }
        }

        public override void destroy(DeviceResourceDescriptor descriptor)
        {
            lock (refs)
            {
                if (!refs.TryGetValue(descriptor, out var r)) return;
                if (r.Value > 1) refs[descriptor] = new KeyValuePair<object, int>(r.Key, r.Value - 1);
                else
                {
                    refs.Remove(descriptor);
                    descriptor.destroyResource(r.Key);
                }
            }
        }
    }
}
