/*
 * Event data for a mouse action on a sidebar navigation button: the button, the kind of action and
 * the point where it happened, all fixed at construction.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Daltedor.Harmony.OutlookSidebar
{    
    public class SidebarButtonClick : EventArgs
    {
        public NavigationButton Button { get; private set; }

        public NavigationMouseAction Action { get; private set; }

        public Point Location { get; private set; }

        public SidebarButtonClick(NavigationButton button, NavigationMouseAction action, Point location)
        {
            Button = button;
            Action = action;
            Location = location;
        }
    }
}
