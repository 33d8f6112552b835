/*
 * Lists the sidebar dock positions and reads the current one from
 * SidebarConfiguration.SidebarDockPositionKey.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
    [Serializable]
    public class SidebarDockPosition : BaseHarmonyEnum<SidebarDockPosition>
    {
        public static readonly SidebarDockPosition Default = new SidebarDockPosition("Default");
        public static readonly SidebarDockPosition Right = new SidebarDockPosition("Right");
        public static readonly SidebarDockPosition Left = new SidebarDockPosition("Left");

        /// <summary>
        /// Strings that FromString cannot match resolve to Default.
        /// SidebarConfiguration.TaskPaneResize calls this while that class's static fields are
        /// still being initialized, so the key field must stay declared above TaskPaneResize.
        /// </summary>
        public static SidebarDockPosition FromSettings()
        {
            return FromString(SidebarConfiguration.SidebarDockPositionKey.getValue()) ?? Default;
        }

        private SidebarDockPosition(string name) : base(name)
        {
        }
    }
}
