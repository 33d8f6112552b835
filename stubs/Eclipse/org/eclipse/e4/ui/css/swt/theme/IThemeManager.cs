// Stand-in for org.eclipse.e4.ui.css.swt.theme.IThemeManager (the Eclipse workbench): the OSGi service giving each display its theme engine
using org.eclipse.swt.widgets;

namespace org.eclipse.e4.ui.css.swt.theme
{
    public interface IThemeManager
    {
        IThemeEngine getEngineForDisplay(Display display);
    }
}
