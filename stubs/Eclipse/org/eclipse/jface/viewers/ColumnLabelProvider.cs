// Stand-in for org.eclipse.jface.viewers.ColumnLabelProvider (JFace): a cell label provider made of text, image, colours and font
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public class ColumnLabelProvider : CellLabelProvider, ILabelProvider, IColorProvider, IFontProvider
    {
        public virtual Image getImage(object element) => null;

        public virtual string getText(object element) => element == null ? "" : element.ToString();

        public virtual Color getForeground(object element) => null;

        public virtual Color getBackground(object element) => null;

        public virtual Font getFont(object element) => null;
    }
}
