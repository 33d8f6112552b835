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

        public List(Composite parent, int style) : base(parent, checkBits(style, SWT.SINGLE, SWT.MULTI, 0, 0, 0, 0)) { }

        public virtual void add(string @string) { checkWidget(); items.Add(@string ?? throw Null()); }

        private static System.Exception Null() => new java.lang.IllegalArgumentException("Argument cannot be null");

        public virtual void setItems(string[] items)
        {
            checkWidget();
            if (items == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.items.Clear();
            this.items.AddRange(items);
            selection.Clear();
        }

        public virtual int getItemHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight(); }
        public virtual int getSelectionIndex() { checkWidget(); return selection.Count == 0 ? -1 : selection.Min; }

        public virtual void select(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) return;
            if ((style & SWT.SINGLE) != 0) selection.Clear();
            selection.Add(index);
        }

        public virtual void showSelection() { checkWidget(); }

        internal override Point preferredSize(int wHint, int hHint)
        {
            int w = 0;
            foreach (var s in items) w = System.Math.Max(w, textSize(s, SWT.DEFAULT).x);
            return new Point(System.Math.Max(w, 64), System.Math.Max(items.Count, 1) * getItemHeight());
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
