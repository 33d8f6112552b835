// Stand-in for org.eclipse.ui.themes.ITheme (the Eclipse workbench): a workbench theme: its fonts and colours
using org.eclipse.jface.resource;

namespace org.eclipse.ui.themes
{
    public interface ITheme
    {
        FontRegistry getFontRegistry();
    }
}
