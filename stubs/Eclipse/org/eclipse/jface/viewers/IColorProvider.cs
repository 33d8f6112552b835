// Stand-in for org.eclipse.jface.viewers.IColorProvider (JFace): the colours shown for an element
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public interface IColorProvider
    {
        Color getForeground(object element);
        Color getBackground(object element);
    }
}
