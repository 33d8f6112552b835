// Stand-in for org.eclipse.jface.resource.JFaceResources (JFace): JFace's shared registries of images, fonts and colours
using System.Collections.Generic;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.resource
{
    public class JFaceResources : java.lang.Object
    {
        public const string DIALOG_FONT = "org.eclipse.jface.dialogfont";

        private static ImageRegistry imageRegistry;
        private static FontRegistry fontRegistry;
        private static ColorRegistry colorRegistry;
        private static readonly Dictionary<Display, ResourceManager> managers = new Dictionary<Display, ResourceManager>();

        public static ResourceManager getResources(Display toQuery)
        {
            lock (managers)
            {
                if (!managers.TryGetValue(toQuery, out ResourceManager m))
                    managers[toQuery] = m = new DeviceResourceManager(toQuery);
                return m;
            }
        }

        public static ImageRegistry getImageRegistry() => imageRegistry ?? (imageRegistry = new ImageRegistry());

        public static org.eclipse.swt.graphics.Image getImage(string key) => getImageRegistry().get(key);

        public static FontRegistry getFontRegistry() => fontRegistry ?? (fontRegistry = new FontRegistry());

        public static ColorRegistry getColorRegistry() => colorRegistry ?? (colorRegistry = new ColorRegistry());

        public static org.eclipse.swt.graphics.Font getDialogFont() => getFontRegistry().get(DIALOG_FONT);
    }
}
