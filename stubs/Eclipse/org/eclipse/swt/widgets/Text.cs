// Stand-in for org.eclipse.swt.widgets.Text (editable text: keeps text and selection, sends Verify and Modify).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Text : Scrollable
    {
        public const int LIMIT = 0x7FFFFFFF;
        private string text = "", message = "";
        private int limit = LIMIT, selStart, selEnd;
        private bool editable = true;

        public Text(Composite parent, int style) : base(parent, checkStyle(style))
        {
            if ((style & SWT.READ_ONLY) != 0) editable = false;
        }

        private static int checkStyle(int style)
        {
            if ((style & SWT.SEARCH) != 0) style |= SWT.SINGLE | SWT.BORDER;
            if ((style & SWT.SINGLE) != 0 && (style & SWT.MULTI) != 0) style &= ~SWT.MULTI;
            style = checkBits(style, SWT.LEFT, SWT.CENTER, SWT.RIGHT, 0, 0, 0);
            if ((style & SWT.SINGLE) != 0) style &= ~(SWT.H_SCROLL | SWT.V_SCROLL | SWT.WRAP);
            if ((style & SWT.WRAP) != 0) style |= SWT.MULTI;
            if ((style & SWT.MULTI) != 0) style &= ~SWT.PASSWORD;
            if ((style & (SWT.SINGLE | SWT.MULTI)) != 0) return style;
            return (style & (SWT.H_SCROLL | SWT.V_SCROLL)) != 0 ? style | SWT.MULTI : style | SWT.SINGLE;
        }

        /// <summary>Replaces start..end with the new text after Verify listeners agree, then sends Modify, the same text too
        /// (Windows' edit control tells of every WM_SETTEXT).</summary>
        private void replace(int start, int end, string newText)
        {
            if (isListening(SWT.Verify))
            {
                var e = new Event { start = start, end = end, text = newText };
                sendEvent(SWT.Verify, e);
                if (!e.doit || isDisposed()) return;
                newText = e.text ?? "";
            }
            if ((style & SWT.SINGLE) != 0)
            {
                int nl = newText.IndexOfAny(new[] { '\r', '\n' });
                if (nl >= 0) newText = newText.Substring(0, nl);
            }
            var result = text.Substring(0, start) + newText + text.Substring(end);
            if (result.Length > limit) result = result.Substring(0, limit);
            text = result;
            selStart = selEnd = System.Math.Min(start + newText.Length, text.Length);
            sendEvent(SWT.Modify);
        }

        public virtual string getText() { checkWidget(); return text; }

        public virtual void setText(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            replace(0, text.Length, @string);
            selStart = selEnd = 0;
        }

        public virtual void setSelection(int start) => setSelection(start, start);

        public virtual void setSelection(int start, int end)
        {
            checkWidget();
            selStart = System.Math.Max(0, System.Math.Min(start, text.Length));
            selEnd = System.Math.Max(0, System.Math.Min(end, text.Length));
        }

        public virtual void selectAll() => setSelection(0, text.Length);
        public virtual void clearSelection() { checkWidget(); selStart = selEnd; }
        public virtual void setTextLimit(int limit)
        {
            checkWidget();
            if (limit == 0) SWT.error(SWT.ERROR_CANNOT_BE_ZERO);
            this.limit = limit < 0 ? LIMIT : limit;
        }

        public virtual bool getEditable() { checkWidget(); return editable; }
        public virtual void setEditable(bool editable)
        {
            checkWidget();
            this.editable = editable;
            style = editable ? style & ~SWT.READ_ONLY : style | SWT.READ_ONLY;
        }

        public virtual int getLineHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight(); }

        internal override Point preferredSize(int wHint, int hHint)
        {
            var t = textSize(text.Length == 0 ? message : text, wHint);
            return new Point(System.Math.Max(t.x, 64), t.y);
        }

        public virtual void addModifyListener(ModifyListener l) => addTypedListener(l, SWT.Modify);
        public virtual void addVerifyListener(VerifyListener l) => addTypedListener(l, SWT.Verify);
    }
}
