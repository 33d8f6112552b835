// Stand-in for org.eclipse.jface.resource.FontRegistry (JFace): fonts by symbolic name, made from their FontData
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.resource
{
    public class FontRegistry : java.lang.Object
    {
        private readonly Display display;
        private readonly Dictionary<string, FontData[]> data = new Dictionary<string, FontData[]>();
        private readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        public FontRegistry() : this(Display.getCurrent()) { }

        public FontRegistry(Display display) { this.display = display; }

        public virtual void put(string symbolicName, FontData[] fontData)
        {
            lock (data)
            {
                data[symbolicName] = fontData;
                if (fonts.TryGetValue(symbolicName, out Font old)) { fonts.Remove(symbolicName); old.dispose(); }
            }
        }

        /// <summary>The font put under the name; the default font for names never put.</summary>
        public virtual Font get(string symbolicName)
        {
            lock (data)
            {
                if (fonts.TryGetValue(symbolicName, out Font f)) return f;
                if (!data.TryGetValue(symbolicName, out FontData[] fd)) return defaultFont();
                return fonts[symbolicName] = new Font(display, fd);
            }
        }

        public virtual Font getBold(string symbolicName) => derived(symbolicName, ".bold", SWT.BOLD);

        public virtual Font getItalic(string symbolicName) => derived(symbolicName, ".italic", SWT.ITALIC);

        private Font derived(string symbolicName, string suffix, int style)
        {
            string key = symbolicName + suffix;
            lock (data)
            {
                if (fonts.TryGetValue(key, out Font f)) return f;
                FontData[] fd = get(symbolicName).getFontData();
                var bold = new FontData[fd.Length];
                for (int i = 0; i < fd.Length; i++) bold[i] = new FontData(fd[i].getName(), fd[i].getHeight(), fd[i].getStyle() | style);
                return fonts[key] = new Font(display, bold);
            }
        }

        public virtual Font defaultFont() => (display ?? Display.getCurrent()).getSystemFont();
    }
}
