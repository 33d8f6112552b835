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

        public virtual bool getChecked(object element) => findItem(element) is TableItem item && item.getChecked();

        public virtual bool setChecked(object element, bool state)
        {
            if (!(findItem(element) is TableItem item)) return false;
            item.setChecked(state);
            return true;
        }
    }
}
