// Stand-in for org.eclipse.jface.viewers.ILabelDecorator (JFace): decorates another provider's text and image
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public interface ILabelDecorator : IBaseLabelProvider
    {
        Image decorateImage(Image image, object element);
        string decorateText(string text, object element);
    }
}
