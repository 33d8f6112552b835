// Stand-in for org.eclipse.swt.graphics.Device (a display or printer; here only the display).
namespace org.eclipse.swt.graphics
{
    public abstract class Device : java.lang.Object, Drawable
    {
        public static bool DEBUG;
        private volatile bool disposed;
        protected bool tracking;
        private readonly System.Collections.Generic.List<Resource> tracked = new System.Collections.Generic.List<Resource>();
        private Font systemFont;
        private readonly System.Collections.Generic.Dictionary<int, Color> systemColors = new System.Collections.Generic.Dictionary<int, Color>();

        protected Device(DeviceData data)
        {
            if (data != null) tracking = data.tracking;
        }

        /// <summary>The device a resource made with a null device belongs to: this thread's display, else the default one.</summary>
        internal static Device getDeviceOrDefault() => org.eclipse.swt.widgets.Display.getCurrent() ?? org.eclipse.swt.widgets.Display.existingDefault();

        protected internal virtual void checkDevice()
        {
            if (disposed) SWT.error(SWT.ERROR_DEVICE_DISPOSED);
        }

        public virtual Rectangle getBounds()
        {
            checkDevice();
            return new Rectangle(0, 0, 1920, 1080);
        }

        public virtual Rectangle getClientArea() => getBounds();

        public virtual Point getDPI() => new Point(96, 96);

        public virtual DeviceData getDeviceData()
        {
            var data = new DeviceData { tracking = tracking };
            if (tracking)
                lock (tracked)
                {
                    tracked.RemoveAll(r => r.isDisposed());
                    data.objects = tracked.ToArray();
                }
            return data;
        }

        /// <summary>Notes a new resource while the device was made with tracking on (read back by getDeviceData).</summary>
        internal void track(Resource resource)
        {
            if (tracking) lock (tracked) tracked.Add(resource);
        }

        public virtual Color getSystemColor(int id)
        {
            checkDevice();
            lock (systemColors)
            {
                if (!systemColors.TryGetValue(id, out var c))
                {
                    int rgb = SystemColors.rgb(id);
                    systemColors[id] = c = new Color(this, rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF);
                }
                return c;
            }
        }

        public virtual Font getSystemFont()
        {
            checkDevice();
            return systemFont ?? (systemFont = new Font(this, "Segoe UI", 9, SWT.NORMAL));
        }

        public virtual bool isDisposed() => disposed;

        public virtual void dispose()
        {
            if (disposed) return;
            checkDevice();
            release();
            disposed = true;
        }

        protected virtual void release() { }

        /// <summary>RGB (0x00BBGGRR) of SWT's system colour constants, as a default Windows theme shows them.</summary>
        private static class SystemColors
        {
            public static int rgb(int id)
            {
                switch (id)
                {
                    case SWT.COLOR_BLACK: return 0x000000;
                    case SWT.COLOR_RED: return 0x0000FF;
                    case SWT.COLOR_DARK_RED: return 0x000080;
                    case SWT.COLOR_GREEN: return 0x00FF00;
                    case SWT.COLOR_DARK_GREEN: return 0x008000;
                    case SWT.COLOR_YELLOW: return 0x00FFFF;
                    case SWT.COLOR_DARK_YELLOW: return 0x008080;
                    case SWT.COLOR_BLUE: return 0xFF0000;
                    case SWT.COLOR_DARK_BLUE: return 0x800000;
                    case SWT.COLOR_MAGENTA: return 0xFF00FF;
                    case SWT.COLOR_DARK_MAGENTA: return 0x800080;
                    case SWT.COLOR_CYAN: return 0xFFFF00;
                    case SWT.COLOR_DARK_CYAN: return 0x808000;
                    case SWT.COLOR_GRAY: return 0xC0C0C0;
                    case SWT.COLOR_DARK_GRAY: return 0x808080;
                    case SWT.COLOR_WIDGET_DARK_SHADOW: return 0x696969;
                    case SWT.COLOR_WIDGET_NORMAL_SHADOW: return 0xA0A0A0;
                    case SWT.COLOR_WIDGET_LIGHT_SHADOW: return 0xE3E3E3;
                    case SWT.COLOR_WIDGET_HIGHLIGHT_SHADOW: return 0xFFFFFF;
                    case SWT.COLOR_WIDGET_BACKGROUND: return 0xF0F0F0;
                    case SWT.COLOR_WIDGET_BORDER: return 0xB4B4B4;
                    case SWT.COLOR_LIST_SELECTION: case SWT.COLOR_TITLE_BACKGROUND: return 0xD77800;
                    case SWT.COLOR_INFO_BACKGROUND: return 0xE1FFFF;
                    case SWT.COLOR_TITLE_BACKGROUND_GRADIENT: return 0xF0CA99;
                    case SWT.COLOR_TITLE_INACTIVE_BACKGROUND: case SWT.COLOR_TITLE_INACTIVE_BACKGROUND_GRADIENT: return 0xDBCDBF;
                    case SWT.COLOR_TITLE_INACTIVE_FOREGROUND: return 0x544E43;
                    case SWT.COLOR_LINK_FOREGROUND: return 0xCC6600;
                    case SWT.COLOR_WIDGET_FOREGROUND: case SWT.COLOR_LIST_FOREGROUND: case SWT.COLOR_INFO_FOREGROUND: return 0x000000;
                    default: return 0xFFFFFF;
                }
            }
        }
    }
}
