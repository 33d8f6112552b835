// Stand-in for org.eclipse.jface.viewers.IFontProvider (JFace): the font shown for an element
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public interface IFontProvider
    {
        Font getFont(object element);
    }
}
