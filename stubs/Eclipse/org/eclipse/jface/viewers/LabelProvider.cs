// Stand-in for org.eclipse.jface.viewers.LabelProvider (JFace): a label provider showing an element's toString and no image
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public class LabelProvider : BaseLabelProvider, ILabelProvider
    {
        public virtual Image getImage(object element) => null;

        public virtual string getText(object element) => element == null ? "" : element.ToString();
    }
}
