// Stand-in for org.eclipse.swt.widgets.Tray (the system tray: holds TrayItems).
using System.Collections.Generic;

namespace org.eclipse.swt.widgets
{
    public class Tray : Widget
    {
        internal readonly List<TrayItem> items = new List<TrayItem>();

        internal Tray(Display display, int style)
        {
            this.display = display;
            this.style = style;
        }

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) i.dispose();
        }
    }
}
