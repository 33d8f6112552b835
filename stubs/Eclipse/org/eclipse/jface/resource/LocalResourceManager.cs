// Stand-in for org.eclipse.jface.resource.LocalResourceManager (JFace): resources taken from a parent manager and given back together on dispose
using System.Collections.Generic;

namespace org.eclipse.jface.resource
{
    public class LocalResourceManager : ResourceManager
    {
        private readonly ResourceManager parent;
        private readonly List<DeviceResourceDescriptor> allocated = new List<DeviceResourceDescriptor>();

        public LocalResourceManager(ResourceManager parentRegistry) { parent = parentRegistry; }

        public override object create(DeviceResourceDescriptor descriptor)
        {
            object made = parent.create(descriptor);
            lock (allocated) allocated.Add(descriptor);
            return made;
        }

        public override void destroy(DeviceResourceDescriptor descriptor)
        {
            lock (allocated)
                if (!allocated.Remove(descriptor)) return;
            parent.destroy(descriptor);
        }

        public override void dispose()
        {
            DeviceResourceDescriptor[] all;
            lock (allocated) { all = allocated.ToArray(); allocated.Clear(); }
            foreach (var d in all) parent.destroy(d);
        }
    }
}
