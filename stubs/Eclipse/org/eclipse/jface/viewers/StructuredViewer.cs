// Stand-in for org.eclipse.jface.viewers.StructuredViewer (JFace): a content viewer of structured elements: filters, sorting, the element-to-item map and the structured selection
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public abstract class StructuredViewer : ContentViewer
    {
        private readonly Dictionary<object, List<Widget>> elementMap = new Dictionary<object, List<Widget>>(new ElementEquality());
        private List<ViewerFilter> filters;
        private ViewerComparator sorter;
        private bool useHashlookup;

        private sealed class ElementEquality : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => a == b || (a != null && a.Equals(b));
            public int GetHashCode(object o) => o?.GetHashCode() ?? 0;
        }

        protected StructuredViewer() { }

        // --- equality and the element map ---

        protected internal virtual bool equals(object elementA, object elementB)
        {
            return elementA == elementB || (elementA != null && elementA.Equals(elementB));
        }

        public virtual void setUseHashlookup(bool enable) { useHashlookup = enable; }

        protected internal virtual void associate(object element, Item item)
        {
            object old = item.getData();
            if (old != null && old != element && equals(old, element)) { mapElement(element, item); item.setData(element); return; }
            if (old != null) disassociate(item);
            item.setData(element);
            mapElement(element, item);
        }

        protected internal virtual void disassociate(Item item)
        {
            object element = item.getData();
            if (element != null) unmapElement(element, item);
            item.setData(null);
        }

        protected internal virtual void mapElement(object element, Widget item)
        {
            if (!elementMap.TryGetValue(element, out List<Widget> list)) elementMap[element] = list = new List<Widget>(1);
            if (!list.Contains(item)) list.Add(item);
        }

        protected internal virtual void unmapElement(object element, Widget item)
        {
            if (!elementMap.TryGetValue(element, out List<Widget> list)) return;
            list.Remove(item);
            if (list.Count == 0) elementMap.Remove(element);
        }

        protected internal virtual void unmapAllElements() => elementMap.Clear();

        /// <summary>The widgets showing the element (the control itself for the input).</summary>
        protected internal virtual Widget[] findItems(object element)
        {
            if (element == null) return new Widget[0];
            Widget input = doFindInputItem(element);
            if (input != null) return new[] { input };
            if (elementMap.TryGetValue(element, out List<Widget> list))
            {
                list.RemoveAll(w => w.isDisposed());
                return list.ToArray();
            }
            return new Widget[0];
        }

        protected internal Widget findItem(object element)
        {
            Widget[] items = findItems(element);
            return items.Length == 0 ? null : items[0];
        }

        protected internal abstract Widget doFindInputItem(object element);

        // --- children ---

        protected internal virtual object[] getRawChildren(object parent)
        {
            if (parent != null && getContentProvider() is IStructuredContentProvider cp)
            {
                object[] result = cp.getElements(parent);
                if (result != null) return result;
            }
            return new object[0];
        }

        protected internal virtual object[] getFilteredChildren(object parent)
        {
            object[] result = getRawChildren(parent);
            if (filters != null)
                foreach (ViewerFilter f in filters) result = f.filter(this, parent, result);
            return result;
        }

        protected internal virtual object[] getSortedChildren(object parent)
        {
            object[] result = getFilteredChildren(parent);
            if (sorter != null)
            {
                result = (object[])result.Clone();
                sorter.sort(this, result);
            }
            return result;
        }

        // --- filters and sorting ---

        public virtual ViewerFilter[] getFilters() => filters == null ? new ViewerFilter[0] : filters.ToArray();

        public virtual void setFilters(ViewerFilter[] filters)
        {
            this.filters = filters.Length == 0 ? null : new List<ViewerFilter>(filters);
            refresh();
        }

        public virtual ViewerSorter getSorter() => sorter as ViewerSorter;

        public virtual void setSorter(ViewerSorter sorter) => setComparator(sorter);

        public virtual ViewerComparator getComparator() => sorter;

        public virtual void setComparator(ViewerComparator comparator)
        {
            if (sorter == comparator) return;
            sorter = comparator;
            refresh();
        }

        // --- refresh and labels ---

        public override void refresh() => refresh(getRoot());

        public virtual void refresh(object element) => refresh(element, true);

        public virtual void refresh(object element, bool updateLabels)
        {
            if (getControl() == null || getControl().isDisposed()) return;
            preservingSelection(() => internalRefresh(element, updateLabels));
        }

        protected internal virtual void internalRefresh(object element, bool updateLabels) => internalRefresh(element);

        protected internal abstract void internalRefresh(object element);

        protected internal virtual object getRoot() => getInput();

        public virtual void update(object element, string[] properties)
        {
            foreach (Widget w in findItems(element)) if (w is Item item) doUpdateItem(item, element, true);
        }

        protected internal abstract void doUpdateItem(Widget item, object element, bool fullMap);

        protected internal override void handleLabelProviderChanged(LabelProviderChangedEvent @event)
        {
            object[] elements = @event.getElements();
            if (elements == null) { labelProviderChanged(); return; }
            foreach (object e in elements) update(e, null);
        }

        /// <summary>Copies the label provider's text, image, colours and font for each column onto the item.</summary>
        internal void applyLabels(Item item, object element, int columnCount)
        {
            IBaseLabelProvider provider = getLabelProvider();
            for (int col = 0; col < global::System.Math.Max(1, columnCount); col++)
            {
                string text = null;
                Image image = null;
                if (provider is ITableLabelProvider table)
                {
                    text = table.getColumnText(element, col);
                    image = table.getColumnImage(element, col);
                }
                else if (col == 0 && provider is ILabelProvider label)
                {
                    text = label.getText(element);
                    image = label.getImage(element);
                }
                setItemText(item, col, text ?? "");
                setItemImage(item, col, image);
            }
            Color fg = (provider as IColorProvider)?.getForeground(element);
            Color bg = (provider as IColorProvider)?.getBackground(element);
            Font font = (provider as IFontProvider)?.getFont(element);
            if (item is TreeItem ti) { ti.setForeground(fg); ti.setBackground(bg); ti.setFont(font); }
            else if (item is TableItem tb) { tb.setForeground(fg); tb.setBackground(bg); tb.setFont(font); }
        }

        private static void setItemText(Item item, int col, string text)
        {
            if (item is TreeItem ti) ti.setText(col, text);
            else if (item is TableItem tb) tb.setText(col, text);
            else if (col == 0) item.setText(text);
        }

        private static void setItemImage(Item item, int col, Image image)
        {
            if (item is TreeItem ti) ti.setImage(col, image);
            else if (item is TableItem tb) tb.setImage(col, image);
            else if (col == 0) item.setImage(image);
        }

        // --- selection ---

        public override ISelection getSelection()
        {
            Control control = getControl();
            if (control == null || control.isDisposed()) return StructuredSelection.EMPTY;
            return new StructuredSelection(getSelectionFromWidget());
        }

        protected internal abstract java.util.List getSelectionFromWidget();

        public override void setSelection(ISelection selection, bool reveal)
        {
            Control control = getControl();
            if (control == null || control.isDisposed()) return;
            setSelectionToWidget(selection, reveal);
            updateSelection(getSelection());
        }

        protected internal virtual void setSelectionToWidget(ISelection selection, bool reveal)
        {
            if (selection is IStructuredSelection s) setSelectionToWidget(s.toList(), reveal);
            else setSelectionToWidget((java.util.List)null, reveal);
        }

        protected internal abstract void setSelectionToWidget(java.util.List l, bool reveal);

        protected internal virtual void updateSelection(ISelection selection) => fireSelectionChanged(new SelectionChangedEvent(this, selection));

        protected internal virtual void handleSelect(org.eclipse.swt.events.SelectionEvent @event) => updateSelection(getSelection());

        /// <summary>Runs the update and puts back the selection of the elements still shown.</summary>
        protected internal virtual void preservingSelection(global::System.Action updateCode)
        {
            ISelection old = getSelection();
            updateCode();
            setSelectionToWidget(old, false);
            ISelection now = getSelection();
            if (!now.Equals(old)) updateSelection(now);
        }

        protected internal override void hookControl(Control control)
        {
            base.hookControl(control);
            control.addListener(SWT.Selection, new SelectListener(this));
        }

        private sealed class SelectListener : java.lang.Object, Listener
        {
            private readonly StructuredViewer owner;
            internal SelectListener(StructuredViewer owner) { this.owner = owner; }
            public void handleEvent(Event e) => owner.handleSelect(new org.eclipse.swt.events.SelectionEvent(e));
        }

        protected internal override void handleDispose(org.eclipse.swt.events.DisposeEvent @event)
        {
            base.handleDispose(@event);
            sorter = null;
            filters = null;
            elementMap.Clear();
        }
    }
}
