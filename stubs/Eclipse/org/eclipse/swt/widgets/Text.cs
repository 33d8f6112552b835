// Stand-in for org.eclipse.swt.widgets.Text (editable text: keeps text and selection, sends Verify and Modify).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Text : Scrollable
    {
        public const int LIMIT = 0x7FFFFFFF;
        public const string DELIMITER = "\r\n";
        private string text = "", message = "";
        private int limit = LIMIT, selStart, selEnd, topIndex, tabs = 8;
        private bool editable = true;
        private char echoChar;

        public Text(Composite parent, int style) : base(parent, checkStyle(style))
        {
            if ((style & SWT.READ_ONLY) != 0) editable = false;
            if ((style & SWT.PASSWORD) != 0) echoChar = '*';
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

        /// <summary>Replaces start..end with the new text after Verify listeners agree, then sends Modify.</summary>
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
            if (result == text) return;
            text = result;
            selStart = selEnd = System.Math.Min(start + newText.Length, text.Length);
            sendEvent(SWT.Modify);
        }

        public virtual string getText() { checkWidget(); return text; }

        public virtual string getText(int start, int end)
        {
            checkWidget();
            if (start > end || start >= text.Length) return "";
            start = System.Math.Max(0, start);
            end = System.Math.Min(text.Length - 1, end);
            return text.Substring(start, end - start + 1);
        }

        public virtual char[] getTextChars() => getText().ToCharArray();

        public virtual void setText(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            replace(0, text.Length, @string);
            selStart = selEnd = 0;
        }

        public virtual void setTextChars(char[] text) => setText(new string(text));

        public virtual void append(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            replace(text.Length, text.Length, @string);
        }

        public virtual void insert(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            replace(System.Math.Min(selStart, selEnd), System.Math.Max(selStart, selEnd), @string);
        }

        public virtual int getCharCount() { checkWidget(); return text.Length; }
        public virtual int getCaretPosition() { checkWidget(); return selEnd; }
        public virtual Point getCaretLocation() { checkWidget(); return new Point(GC.extent(getFont(), text.Substring(0, selEnd), 0).x, 0); }

        public virtual Point getSelection() { checkWidget(); return new Point(System.Math.Min(selStart, selEnd), System.Math.Max(selStart, selEnd)); }
        public virtual int getSelectionCount() { checkWidget(); return System.Math.Abs(selEnd - selStart); }
        public virtual string getSelectionText() { var s = getSelection(); return text.Substring(s.x, s.y - s.x); }

        public virtual void setSelection(int start) => setSelection(start, start);

        public virtual void setSelection(int start, int end)
        {
            checkWidget();
            selStart = System.Math.Max(0, System.Math.Min(start, text.Length));
            selEnd = System.Math.Max(0, System.Math.Min(end, text.Length));
        }

        public virtual void setSelection(Point selection)
        {
            if (selection == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setSelection(selection.x, selection.y);
        }

        public virtual void selectAll() => setSelection(0, text.Length);
        public virtual void clearSelection() { checkWidget(); selStart = selEnd; }
        public virtual void showSelection() { checkWidget(); }

        public virtual void copy() { checkWidget(); }
        public virtual void cut() { checkWidget(); if (editable) insert(""); }
        public virtual void paste() { checkWidget(); }

        public virtual int getTextLimit() { checkWidget(); return limit; }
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

        public virtual char getEchoChar() { checkWidget(); return echoChar; }
        public virtual void setEchoChar(char echo) { checkWidget(); if ((style & SWT.MULTI) == 0) echoChar = echo; }
        public virtual string getMessage() { checkWidget(); return message; }
        public virtual void setMessage(string message)
        {
            checkWidget();
            if (message == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.message = message;
        }

        public virtual string getLineDelimiter() { checkWidget(); return DELIMITER; }
        public virtual int getLineCount() { checkWidget(); return (style & SWT.SINGLE) != 0 ? 1 : text.Split('\n').Length; }
        public virtual int getCaretLineNumber() { checkWidget(); return text.Substring(0, selEnd).Split('\n').Length - 1; }
        public virtual int getLineHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight(); }
        public virtual int getTopIndex() { checkWidget(); return topIndex; }
        public virtual void setTopIndex(int index) { checkWidget(); topIndex = System.Math.Max(0, System.Math.Min(index, getLineCount() - 1)); }
        public virtual int getTopPixel() { checkWidget(); return topIndex * getLineHeight(); }
        public virtual int getTabs() { checkWidget(); return tabs; }
        public virtual void setTabs(int tabs) { checkWidget(); if (tabs >= 0) this.tabs = tabs; }

        internal override Point preferredSize(int wHint, int hHint)
        {
            var t = textSize(text.Length == 0 ? message : text, wHint);
            return new Point(System.Math.Max(t.x, 64), t.y);
        }

        public virtual void addModifyListener(ModifyListener l) => addTypedListener(l, SWT.Modify);
        public virtual void removeModifyListener(ModifyListener l) => removeTypedListener(l, SWT.Modify);
        public virtual void addVerifyListener(VerifyListener l) => addTypedListener(l, SWT.Verify);
        public virtual void removeVerifyListener(VerifyListener l) => removeTypedListener(l, SWT.Verify);
        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
