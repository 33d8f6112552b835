/*
 * Lists the initial sidebar states and picks one from the SidebarInitialState setting by position,
 * not by name.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
    [Serializable]
    public class SidebarStateBehavior : BaseHarmonyEnum<SidebarStateBehavior>
    {
        public static readonly SidebarStateBehavior Default = new SidebarStateBehavior("Default");
        public static readonly SidebarStateBehavior Minimized = new SidebarStateBehavior("Minimized");
        public static readonly SidebarStateBehavior AfterLoad = new SidebarStateBehavior("AfterLoad");

        /// <summary>
        /// The stored number is matched by FromOrdinal rather than by name, so it depends on how
        /// the base assigns ordinals to these three instances. Whenever FromOrdinal yields null,
        /// Default is used.
        /// </summary>
        public static SidebarStateBehavior FromSettings()
        {
            return BaseHarmonyEnum<SidebarStateBehavior>.FromOrdinal(SidebarConfiguration.SidebarInitialState.getInt()) ?? Default;
        }

        private SidebarStateBehavior(string name) : base(name)
        {
        }
    }
}
