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
        private int selectionIndex = -1, visibleItemCount = 5, textLimit = -1;
        private bool editable = true, listVisible;
        private Point textSelection = new Point(0, 0);

        public CCombo(Composite parent, int style) : base(parent, style & (SWT.BORDER | SWT.READ_ONLY | SWT.FLAT | SWT.LEFT_TO_RIGHT | SWT.RIGHT_TO_LEFT))
        {
            if ((style & SWT.READ_ONLY) != 0) editable = false;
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

        public virtual void remove(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            items.RemoveAt(index);
            if (selectionIndex == index) selectionIndex = -1;
            else if (selectionIndex > index) selectionIndex--;
        }

        public virtual void removeAll() { checkWidget(); items.Clear(); selectionIndex = -1; setTextInternal(""); }

        public virtual string getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual string[] getItems() { checkWidget(); return items.ToArray(); }

        public virtual void setItems(string[] items)
        {
            checkWidget();
            if (items == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.items.Clear();
            this.items.AddRange(items);
            selectionIndex = -1;
            setTextInternal("");
        }

        public virtual int indexOf(string @string) { checkWidget(); return items.IndexOf(@string); }

        /// <summary>Selects the item and shows its text; Modify is sent when the text changes, Selection is not.</summary>
        public virtual void select(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) return;
            selectionIndex = index;
            setTextInternal(items[index]);
        }

        public virtual void deselect(int index) { checkWidget(); if (index == selectionIndex) deselectAll(); }
        public virtual void deselectAll() { checkWidget(); selectionIndex = -1; setTextInternal(""); }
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

        public virtual bool getEditable() { checkWidget(); return editable; }
        public virtual void setEditable(bool editable) { checkWidget(); this.editable = editable; }
        public virtual int getTextLimit() { checkWidget(); return textLimit; }
        public virtual void setTextLimit(int limit) { checkWidget(); if (limit == 0) SWT.error(SWT.ERROR_CANNOT_BE_ZERO); textLimit = limit; }
        public virtual int getVisibleItemCount() { checkWidget(); return visibleItemCount; }
        public virtual void setVisibleItemCount(int count) { checkWidget(); if (count >= 0) visibleItemCount = count; }
        public virtual bool getListVisible() { checkWidget(); return listVisible; }
        public virtual void setListVisible(bool visible) { checkWidget(); listVisible = visible; }
        public virtual Point getSelection() { checkWidget(); return new Point(textSelection.x, textSelection.y); }
        public virtual void setSelection(Point selection) { checkWidget(); if (selection == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); textSelection = selection; }
        public virtual void clearSelection() { checkWidget(); textSelection = new Point(textSelection.y, textSelection.y); }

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

        public virtual void addModifyListener(ModifyListener l) => addTypedListener(l, SWT.Modify);
        public virtual void removeModifyListener(ModifyListener l) => removeTypedListener(l, SWT.Modify);
        public virtual void addVerifyListener(VerifyListener l) => addTypedListener(l, SWT.Verify);
        public virtual void removeVerifyListener(VerifyListener l) => removeTypedListener(l, SWT.Verify);
        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
