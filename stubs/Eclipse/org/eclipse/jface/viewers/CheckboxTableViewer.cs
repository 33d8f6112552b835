// Stand-in for org.eclipse.jface.viewers.CheckboxTableViewer (JFace): a table viewer whose rows have check boxes
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public class CheckboxTableViewer : TableViewer
    {
        public CheckboxTableViewer(Table table) : base(table) { }

        public virtual void setAllChecked(bool state)
        {
            foreach (TableItem item in getTable().getItems()) item.setChecked(state);
        }
    }
}
