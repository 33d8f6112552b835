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

        public virtual TrayItem getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) i.dispose();
        }
    }
}
