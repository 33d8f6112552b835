/*
 * Event data raised before the sidebar mode changes. Because it is a CancelEventArgs, a handler
 * can set Cancel to stop the change.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Daltedor.Harmony.OutlookSidebar
{
    public class SidebarModeChanging : CancelEventArgs
    {
        public SidebarModeChanging(SidebarMode oldMode, SidebarMode newMode)
        {
            OldMode = oldMode;
            NewMode = newMode; 
        }

        public SidebarMode NewMode { get; private set; }

        public SidebarMode OldMode { get; private set; }
    }
}
