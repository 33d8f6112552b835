// Stand-in for org.eclipse.jface.viewers.ILabelProvider (JFace): the text and image shown for an element
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public interface ILabelProvider : IBaseLabelProvider
    {
        Image getImage(object element);
        string getText(object element);
    }
}
