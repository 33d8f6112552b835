// Stand-in for org.eclipse.swt.widgets.Combo (drop-down list with optional edit field: items, text, selection).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Combo : Composite
    {
        public const int LIMIT = 0x7FFFFFFF;
        private readonly List<string> items = new List<string>();
        private string text = "";
        private int selectionIndex = -1, limit = LIMIT;
        private Point textSelection = new Point(0, 0);

        public Combo(Composite parent, int style) : base(parent, checkStyle(style)) { }

        private static int checkStyle(int style)
        {
            style &= ~SWT.BORDER;
            style &= ~(SWT.H_SCROLL | SWT.V_SCROLL);
            style = checkBits(style, SWT.DROP_DOWN, SWT.SIMPLE, 0, 0, 0, 0);
            if ((style & SWT.SIMPLE) != 0) return style & ~SWT.READ_ONLY;
            return style;
        }

        private void setTextInternal(string value)
        {
            if (value == text) return;
            text = value;
            sendEvent(SWT.Modify);
        }

        public virtual void add(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            items.Add(@string);
        }

        public virtual void add(string @string, int index)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (index < 0 || index > items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            items.Insert(index, @string);
            if (selectionIndex >= index) selectionIndex++;
        }

        public virtual void removeAll()
        {
            checkWidget();
            items.Clear();
            selectionIndex = -1;
            if ((style & SWT.READ_ONLY) != 0) setTextInternal("");
        }

        public virtual string getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }

        public virtual void setItems(string[] items)
        {
            checkWidget();
            if (items == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            foreach (var s in items) if (s == null) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.items.Clear();
            this.items.AddRange(items);
            selectionIndex = -1;
            if ((style & SWT.READ_ONLY) != 0) setTextInternal("");
        }

        public virtual int indexOf(string @string) => indexOf(@string, 0);

        public virtual int indexOf(string @string, int start)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return start < 0 || start >= items.Count ? -1 : items.IndexOf(@string, start);
        }

        public virtual int getItemHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight() + 2; }
        public virtual int getTextHeight() { checkWidget(); return getItemHeight() + 6; }

        /// <summary>Selects the item and shows its text (Modify is sent when the text changes; Selection is not).</summary>
        public virtual void select(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) return;
            selectionIndex = index;
            setTextInternal(items[index]);
        }

        public virtual void deselectAll()
        {
            checkWidget();
            selectionIndex = -1;
            setTextInternal("");
        }

        public virtual int getSelectionIndex() { checkWidget(); return selectionIndex; }

        public virtual string getText() { checkWidget(); return text; }

        public virtual void setText(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if ((style & SWT.READ_ONLY) != 0)
            {
                int i = items.IndexOf(@string);
                if (i != -1) select(i);
                return;
            }
            if (@string.Length > limit) @string = @string.Substring(0, limit);
            selectionIndex = items.IndexOf(@string);
            setTextInternal(@string);
        }

        public virtual Point getSelection() { checkWidget(); return new Point(textSelection.x, textSelection.y); }

        public virtual void setSelection(Point selection)
        {
            checkWidget();
            if (selection == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            textSelection = new Point(System.Math.Max(0, System.Math.Min(selection.x, text.Length)), System.Math.Max(0, System.Math.Min(selection.y, text.Length)));
        }

        internal override Point preferredSize(int wHint, int hHint)
        {
            int w = textSize(text, SWT.DEFAULT).x;
            foreach (var s in items) w = System.Math.Max(w, textSize(s, SWT.DEFAULT).x);
            return new Point(System.Math.Max(w, 64) + 24, getTextHeight());
        }

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            checkWidget();
            var p = preferredSize(wHint, hHint);
            return new Point(wHint != SWT.DEFAULT ? wHint : p.x, hHint != SWT.DEFAULT ? hHint : p.y);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override string getNameText() => text;
    }
}
