// Stand-in for org.eclipse.ui.internal.themes.WorkbenchThemeManager (the Eclipse workbench): the workbench's single (default) theme over JFace's font and colour registries
using org.eclipse.jface.resource;
using org.eclipse.ui.themes;

namespace org.eclipse.ui.@internal.themes
{
    public sealed class WorkbenchThemeManager : java.lang.Object, IThemeManager
    {
        private static readonly WorkbenchThemeManager instance = new WorkbenchThemeManager();
        private readonly ITheme current = new Theme();

        private WorkbenchThemeManager() { }

        public static WorkbenchThemeManager getInstance() => instance;

        public ITheme getCurrentTheme() => current;

        private sealed class Theme : java.lang.Object, ITheme
        {
            public FontRegistry getFontRegistry() => JFaceResources.getFontRegistry();
        }
    }
}
