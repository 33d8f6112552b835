// Stand-in for org.eclipse.ui.themes.IThemeManager (the Eclipse workbench): the workbench's themes

namespace org.eclipse.ui.themes
{
    public interface IThemeManager
    {
        ITheme getCurrentTheme();
    }
}
