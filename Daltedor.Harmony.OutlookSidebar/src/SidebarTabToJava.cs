/*
 * Event data for a tab move. The parameterless constructor marks a default move, with Default true
 * and Forward false, while the other gives an explicit direction.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.OutlookSidebar
{
    public class SidebarTabToJava : EventArgs
    {
        public bool Forward { get; private set; }
        public bool Default { get; private set; }
        public SidebarTabToJava(bool fwd)
        {
            Default = false;
            Forward = fwd;
        }
        public SidebarTabToJava()
        {
            Default = true;
            Forward = false;
        }
    }
}
