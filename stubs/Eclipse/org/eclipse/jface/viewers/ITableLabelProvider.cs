// Stand-in for org.eclipse.jface.viewers.ITableLabelProvider (JFace): the text and image of each column for an element
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public interface ITableLabelProvider : IBaseLabelProvider
    {
        Image getColumnImage(object element, int columnIndex);
        string getColumnText(object element, int columnIndex);
    }
}
