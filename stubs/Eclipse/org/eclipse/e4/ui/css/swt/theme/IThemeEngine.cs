// Stand-in for org.eclipse.e4.ui.css.swt.theme.IThemeEngine (Eclipse e4 CSS theming): applies a CSS theme to a display's widgets.

namespace org.eclipse.e4.ui.css.swt.theme
{
    public interface IThemeEngine
    {
        void setTheme(string themeId, bool restore);
    }
}
