// Stand-in for org.eclipse.swt.custom.CCombo (owner-drawn combo: items, selection and text; Modify is sent when the
// text changes).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class CCombo : Composite
    {
        private readonly List<string> items = new List<string>();
        private string text = "";
        private int selectionIndex = -1, textLimit = -1;

        public CCombo(Composite parent, int style) : base(parent, style & (SWT.BORDER | SWT.READ_ONLY | SWT.FLAT | SWT.LEFT_TO_RIGHT | SWT.RIGHT_TO_LEFT)) { }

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

        public virtual void setItems(string[] items)
        {
            checkWidget();
            if (items == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.items.Clear();
            this.items.AddRange(items);
            selectionIndex = -1;
            setTextInternal("");
        }

        /// <summary>Selects the item and shows its text; Modify is sent when the text changes, Selection is not.</summary>
        public virtual void select(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) return;
            selectionIndex = index;
            setTextInternal(items[index]);
        }

        public virtual int getSelectionIndex() { checkWidget(); return selectionIndex; }

        public virtual string getText() { checkWidget(); return text; }

        public virtual void setText(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            selectionIndex = items.IndexOf(@string);
            if (textLimit > 0 && @string.Length > textLimit) @string = @string.Substring(0, textLimit);
            setTextInternal(@string);
        }

        internal override Point preferredSize(int wHint, int hHint)
        {
            int w = textSize(text, SWT.DEFAULT).x;
            foreach (var s in items) w = System.Math.Max(w, textSize(s, SWT.DEFAULT).x);
            return new Point(w + 20, new FontMetrics(getFont()).getHeight() + 4);
        }

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            checkWidget();
            var p = preferredSize(wHint, hHint);
            int b = getBorderWidth() * 2;
            return new Point((wHint != SWT.DEFAULT ? wHint : p.x) + b, (hHint != SWT.DEFAULT ? hHint : p.y) + b);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
