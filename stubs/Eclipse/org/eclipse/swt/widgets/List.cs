// Stand-in for org.eclipse.swt.widgets.List (a list of strings with single or multiple selection).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class List : Scrollable
    {
        private readonly List<string> items = new List<string>();
        private readonly SortedSet<int> selection = new SortedSet<int>();
        private int topIndex;

        public List(Composite parent, int style) : base(parent, checkBits(style, SWT.SINGLE, SWT.MULTI, 0, 0, 0, 0)) { }

        public virtual void add(string @string) { checkWidget(); items.Add(@string ?? throw Null()); }

        public virtual void add(string @string, int index)
        {
            checkWidget();
            if (index < 0 || index > items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            items.Insert(index, @string ?? throw Null());
            shift(index, 1);
        }

        private void shift(int from, int delta)
        {
            var moved = new List<int>();
            foreach (var i in selection) if (i >= from) moved.Add(i);
            foreach (var i in moved) selection.Remove(i);
            foreach (var i in moved) if (i + delta >= from) selection.Add(i + delta);
        }

        private static System.Exception Null() => new java.lang.IllegalArgumentException("Argument cannot be null");

        public virtual void remove(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            items.RemoveAt(index);
            selection.Remove(index);
            shift(index + 1, -1);
        }

        public virtual void remove(string @string)
        {
            int i = indexOf(@string);
            if (i == -1) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            remove(i);
        }

        public virtual void removeAll() { checkWidget(); items.Clear(); selection.Clear(); }

        public virtual string getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual void setItem(int index, string @string) { getItem(index); items[index] = @string ?? throw Null(); }
        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual string[] getItems() { checkWidget(); return items.ToArray(); }

        public virtual void setItems(string[] items)
        {
            checkWidget();
            if (items == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.items.Clear();
            this.items.AddRange(items);
            selection.Clear();
        }

        public virtual int getItemHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight(); }
        public virtual int indexOf(string @string) { checkWidget(); return items.IndexOf(@string ?? throw Null()); }

        public virtual string[] getSelection()
        {
            checkWidget();
            var r = new List<string>();
            foreach (var i in selection) r.Add(items[i]);
            return r.ToArray();
        }

        public virtual int getSelectionCount() { checkWidget(); return selection.Count; }
        public virtual int getSelectionIndex() { checkWidget(); return selection.Count == 0 ? -1 : selection.Min; }
        public virtual int[] getSelectionIndices() { checkWidget(); return new List<int>(selection).ToArray(); }
        public virtual bool isSelected(int index) { checkWidget(); return selection.Contains(index); }

        public virtual void select(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) return;
            if ((style & SWT.SINGLE) != 0) selection.Clear();
            selection.Add(index);
        }

        public virtual void select(int[] indices) { foreach (var i in indices) select(i); }
        public virtual void selectAll() { checkWidget(); if ((style & SWT.MULTI) != 0) for (int i = 0; i < items.Count; i++) selection.Add(i); }
        public virtual void deselect(int index) { checkWidget(); selection.Remove(index); }
        public virtual void deselectAll() { checkWidget(); selection.Clear(); }
        public virtual void setSelection(int index) { deselectAll(); select(index); }
        public virtual void setSelection(int[] indices) { deselectAll(); select(indices); }

        public virtual void setSelection(string[] items)
        {
            deselectAll();
            foreach (var s in items) { int i = this.items.IndexOf(s); if (i >= 0) select(i); }
        }

        public virtual int getTopIndex() { checkWidget(); return topIndex; }
        public virtual void setTopIndex(int index) { checkWidget(); topIndex = System.Math.Max(0, System.Math.Min(index, items.Count - 1)); }
        public virtual void showSelection() { checkWidget(); }

        internal override Point preferredSize(int wHint, int hHint)
        {
            int w = 0;
            foreach (var s in items) w = System.Math.Max(w, textSize(s, SWT.DEFAULT).x);
            return new Point(System.Math.Max(w, 64), System.Math.Max(items.Count, 1) * getItemHeight());
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
