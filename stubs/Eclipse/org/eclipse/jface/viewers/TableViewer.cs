// Stand-in for org.eclipse.jface.viewers.TableViewer (JFace): a structured viewer over an SWT Table: one item per element of the input
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public class TableViewer : ColumnViewer
    {
        private readonly Table table;

        public TableViewer(Composite parent, int style) : this(new Table(parent, style)) { }

        public TableViewer(Table table)
        {
            this.table = table;
            hookControl(table);
        }

        public virtual Table getTable() => table;

        public override Control getControl() => table;

        protected internal override Widget doFindInputItem(object element) => equals(element, getRoot()) ? table : null;

        protected internal override void doUpdateItem(Widget widget, object element, bool fullMap)
        {
            if (!(widget is TableItem item)) return;
            if (fullMap) associate(element, item);
            else { item.setData(element); mapElement(element, item); }
            applyLabels(item, element, table.getColumnCount());
        }

        protected internal override void inputChanged(object input, object oldInput)
        {
            table.removeAll();
            unmapAllElements();
            internalRefresh(getRoot(), true);
        }

        protected internal override void internalRefresh(object element) => internalRefresh(element, true);

        /// <summary>Rebuilds the rows from the sorted, filtered elements, reusing the existing items in order.</summary>
        protected internal override void internalRefresh(object element, bool updateLabels)
        {
            if (element != null && !equals(element, getRoot()))
            {
                foreach (Widget w in findItems(element)) doUpdateItem(w, element, true);
                return;
            }
            object[] children = getSortedChildren(getRoot());
            TableItem[] items = table.getItems();
            int min = global::System.Math.Min(items.Length, children.Length);
            for (int i = 0; i < min; i++)
                if (updateLabels || !equals(items[i].getData(), children[i])) doUpdateItem(items[i], children[i], true);
            for (int i = min; i < items.Length; i++)
            {
                if (items[i].getData() != null) disassociate(items[i]);
                items[i].dispose();
            }
            for (int i = min; i < children.Length; i++) doUpdateItem(new TableItem(table, SWT.NONE), children[i], true);
        }

        protected internal override java.util.List getSelectionFromWidget()
        {
            var list = new java.util.ArrayList();
            foreach (TableItem item in table.getSelection()) if (item.getData() != null) list.add(item.getData());
            return list;
        }

        protected internal override void setSelectionToWidget(java.util.List l, bool reveal)
        {
            if (l == null) { table.deselectAll(); return; }
            var items = new List<TableItem>();
            for (int i = 0; i < l.size(); i++)
                foreach (Widget w in findItems(l.get(i))) if (w is TableItem item) items.Add(item);
            table.setSelection(items.ToArray());
            if (reveal && items.Count > 0) table.showItem(items[0]);
        }
    }
}
