// Stand-in for org.eclipse.jface.viewers.CellLabelProvider (JFace): the label provider of a viewer column, with tooltip details
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public abstract class CellLabelProvider : BaseLabelProvider
    {
        public virtual string getToolTipText(object element) => null;

        public virtual Color getToolTipBackgroundColor(object @object) => null;

        public virtual Color getToolTipForegroundColor(object @object) => null;
    }
}
