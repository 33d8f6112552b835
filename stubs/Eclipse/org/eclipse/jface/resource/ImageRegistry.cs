// Stand-in for org.eclipse.jface.resource.ImageRegistry (JFace): images by key, made from their descriptors when first asked for
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.resource
{
    public class ImageRegistry : java.lang.Object
    {
        private sealed class Entry { internal Image image; internal ImageDescriptor descriptor; }

        private readonly Device device;
        private readonly Dictionary<string, Entry> table = new Dictionary<string, Entry>();

        public ImageRegistry() : this(Display.getCurrent()) { }

        public ImageRegistry(Display display)
        {
            device = display;
            display?.disposeExec(new DisposeRunnable(this));
        }

        private sealed class DisposeRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly ImageRegistry owner;
            internal DisposeRunnable(ImageRegistry owner) { this.owner = owner; }
            public void run() => owner.dispose();
        }

        public virtual Image get(string key)
        {
            if (key == null) return null;
            lock (table)
            {
                if (!table.TryGetValue(key, out Entry e)) return null;
                if (e.image == null && e.descriptor != null)
                    e.image = e.descriptor.createImage(true, device ?? Display.getCurrent());
                return e.image;
            }
        }

        public virtual ImageDescriptor getDescriptor(string key)
        {
            lock (table)
            {
                if (key == null || !table.TryGetValue(key, out Entry e)) return null;
                return e.descriptor ?? (e.image != null ? ImageDescriptor.createFromImage(e.image) : null);
            }
        }

        public virtual void put(string key, ImageDescriptor descriptor)
        {
            lock (table)
            {
                if (table.TryGetValue(key, out Entry e))
                {
                    if (e.image != null) throw new java.lang.IllegalArgumentException("ImageRegistry key already in use: " + key);
                    e.descriptor = descriptor;
                }
                else table[key] = new Entry { descriptor = descriptor };
            }
        }

        /// <summary>Disposes the images the registry made itself.</summary>
        public virtual void dispose()
        {
            lock (table)
            {
                foreach (Entry e in table.Values)
                    if (e.descriptor != null) e.image?.dispose();
                table.Clear();
            }
        }
    }
}
