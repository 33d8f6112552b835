// Stand-in for org.eclipse.jface.resource.ColorRegistry (JFace): colours by symbolic name, made from their RGB
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.resource
{
    public class ColorRegistry : java.lang.Object
    {
        private readonly Display display;
        private readonly Dictionary<string, RGB> data = new Dictionary<string, RGB>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public ColorRegistry() : this(Display.getCurrent()) { }

        public ColorRegistry(Display display) { this.display = display; }

        public virtual void put(string symbolicName, RGB colorData)
        {
            lock (data)
            {
                data[symbolicName] = colorData;
                if (colors.TryGetValue(symbolicName, out Color old)) { colors.Remove(symbolicName); old.dispose(); }
            }
        }

        public virtual Color get(string symbolicName)
        {
            lock (data)
            {
                if (colors.TryGetValue(symbolicName, out Color c)) return c;
                if (!data.TryGetValue(symbolicName, out RGB rgb)) return null;
                return colors[symbolicName] = new Color(display, rgb);
            }
        }
    }
}
