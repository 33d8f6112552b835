/*
 * Event data holding the new and old sidebar modes, both fixed in the constructor. The nested
 * Before and After types carry the same data but are separate types, so handlers registered by
 * type receive either the step before a mode change or the step after it.
 */
using System;
namespace Daltedor.Harmony.OutlookSidebar
{
    public class SidebarModeChanged : EventArgs
    {
        private SidebarMode _newMode;
        private SidebarMode _oldMode;

        public SidebarModeChanged(SidebarMode newMode, SidebarMode oldMode)
        {
            NewMode = newMode;
            OldMode = oldMode;
        }

        public SidebarMode NewMode
        {
            get { return _newMode; }
            private set { _newMode = value; }
        }

        public SidebarMode OldMode
        {
            get { return _oldMode; }
            private set { _oldMode = value; }
        }

        public class Before : SidebarModeChanged
        {
            public Before(SidebarMode newMode, SidebarMode oldMode) : base(newMode, oldMode)
            {
            }
        }

        public class After : SidebarModeChanged
        {
            public After(SidebarMode newMode, SidebarMode oldMode) : base(newMode, oldMode)
            {
            }
        }
    }
}
