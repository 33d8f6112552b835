/*
 * Holds the last explorer and inspector sidebar modes, read from configuration at construction
 * with defaults "Normal" and "Collapsed". Equals and GetHashCode both use the two modes, so
 * snapshots with the same modes are equal.
 */
using com.daltedor.configurations;
using com.daltedor.utils;
using Daltedor.Harmony.UI;

namespace Daltedor.Harmony.AddIn
{
    internal class SidebarStateInfo
    {
        private string _explorerState;
        private string _inspectorState;

        public SidebarStateInfo()
        {
            ExplorerLastState = getMode(IHarmonyConfiguration.SidebarExplorer, "Normal");
            InspectorLastState = getMode(IHarmonyConfiguration.SidebarInspector, "Collapsed");
        }

        public override bool Equals(object obj)
        {
            SidebarStateInfo info = obj as SidebarStateInfo;
            return info != null &&
                   info.ExplorerLastState == ExplorerLastState &&
                   info.InspectorLastState == InspectorLastState;
        }

        public override int GetHashCode()
        {
            // Null modes hash as empty strings, and equal modes give equal sums, which keeps the
            // hash consistent with Equals.
            return ((ExplorerLastState ?? string.Empty).GetHashCode()) +
                ((InspectorLastState ?? string.Empty).GetHashCode());
        }

        public string ExplorerLastState { get => _explorerState; private set => _explorerState = value; }
        public string InspectorLastState { get => _inspectorState; private set => _inspectorState = value; }

        private static string getMode(IHarmonyConfiguration key, string dflt)
        {
            // Both sidebars read the same property name, each under its own configuration key.
            string val = key.getProperty("SidebarModeNew_v1");
            // An empty or missing value falls back to the given default.
            return CultureUtils.NotEmpty(val) ? val : dflt;
        }
    }
}
