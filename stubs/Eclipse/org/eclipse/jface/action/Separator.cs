// Stand-in for org.eclipse.jface.action.Separator (JFace): a separator line, which with a name also marks a group
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public class Separator : AbstractGroupMarker
    {
        public Separator() { }

        public Separator(string groupName) : base(groupName) { }

        public override void fill(Menu menu, int index)
        {
            if (index >= 0) new MenuItem(menu, SWT.SEPARATOR, index);
            else new MenuItem(menu, SWT.SEPARATOR);
        }

        public override void fill(ToolBar toolbar, int index)
        {
            if (index >= 0) new ToolItem(toolbar, SWT.SEPARATOR, index);
            else new ToolItem(toolbar, SWT.SEPARATOR);
        }

        public override bool isSeparator() => true;
    }
}
