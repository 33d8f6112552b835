// Stand-in for org.eclipse.swt.custom.StyledText (multi-line text with style ranges: keeps text, selection, caret and
// styles; sends Verify/Modify on edits; offsets and locations are estimated from the font).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class StyledText : Canvas
    {
        private readonly Content content = new Content();
        private readonly List<StyleRange> styles = new List<StyleRange>();
        private int caretOffset, selStart, selEnd, topIndex, textLimit = -1, horizontalIndex;
        private bool editable = true, wordWrap;

        public StyledText(Composite parent, int style) : base(parent, style)
        {
            if ((style & SWT.READ_ONLY) != 0) editable = false;
            if ((style & SWT.WRAP) != 0) wordWrap = true;
        }

        /// <summary>Plain string model with '\n', '\r' or "\r\n" line delimiters.</summary>
        private sealed class Content : java.lang.Object, StyledTextContent
        {
            internal string text = "";

            public int getCharCount() => text.Length;

            private List<int> lineStarts()
            {
                var r = new List<int> { 0 };
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    if (text[i] == '\n' || text[i] == '\r') r.Add(i + 1);
                }
                return r;
            }

            public int getLineCount() => lineStarts().Count;

            public int getLineAtOffset(int offset)
            {
                if (offset < 0 || offset > text.Length) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
                var starts = lineStarts();
                int line = 0;
                while (line + 1 < starts.Count && starts[line + 1] <= offset) line++;
                return line;
            }

            public int getOffsetAtLine(int lineIndex)
            {
                var starts = lineStarts();
                if (lineIndex < 0 || lineIndex >= starts.Count) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
                return starts[lineIndex];
            }

            public string getLine(int lineIndex)
            {
                int start = getOffsetAtLine(lineIndex), end = start;
                while (end < text.Length && text[end] != '\r' && text[end] != '\n') end++;
                return text.Substring(start, end - start);
            }

            public void replaceTextRange(int start, int replaceLength, string newText)
            {
                if (start < 0 || replaceLength < 0 || start + replaceLength > text.Length) SWT.error(SWT.ERROR_INVALID_RANGE);
                text = text.Substring(0, start) + newText + text.Substring(start + replaceLength);
            }
        }

        public virtual StyledTextContent getContent() { checkWidget(); return content; }

        /// <summary>Edits start..start+length after Verify listeners agree; styles move with the text and Modify is sent.</summary>
        private void modify(int start, int length, string newText)
        {
            if (isListening(SWT.Verify))
            {
                var e = new Event { start = start, end = start + length, text = newText };
                sendEvent(SWT.Verify, e);
                if (!e.doit || isDisposed()) return;
                newText = e.text ?? "";
            }
            content.replaceTextRange(start, length, newText);
            int delta = newText.Length - length;
            styles.RemoveAll(s => s.start >= start && s.start + s.length <= start + length && length > 0);
            foreach (var s in styles)
            {
                if (s.start >= start + length) s.start += delta;
                else if (s.start + s.length > start) s.length = System.Math.Max(0, s.length + delta);
            }
            caretOffset = selStart = selEnd = System.Math.Min(start + newText.Length, content.text.Length);
            sendEvent(SWT.Modify);
        }

        public virtual string getText() { checkWidget(); return content.text; }

        public virtual string getText(int start, int end)
        {
            checkWidget();
            if (start < 0 || end >= content.text.Length || start > end + 1) SWT.error(SWT.ERROR_INVALID_RANGE);
            return content.text.Substring(start, end - start + 1);
        }

        public virtual void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            styles.Clear();
            modify(0, content.text.Length, text);
            caretOffset = selStart = selEnd = 0;
        }

        public virtual void insert(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            var sel = getSelectionRange();
            modify(sel.x, sel.y, @string);
        }

        public virtual void replaceTextRange(int start, int length, string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            modify(start, length, text);
        }

        /// <summary>Adds the text at the end; the styles already set stay.</summary>
        public virtual void append(string text) { replaceTextRange(getCharCount(), 0, text); }

        public virtual int getCharCount() { checkWidget(); return content.text.Length; }
        public virtual int getLineHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight(); }

        // ---- caret and selection ----
        public virtual int getCaretOffset() { checkWidget(); return caretOffset; }
        public virtual void setCaretOffset(int offset)
        {
            checkWidget();
            caretOffset = selStart = selEnd = System.Math.Max(0, System.Math.Min(offset, content.text.Length));
        }

        public virtual Point getSelection() { checkWidget(); return new Point(System.Math.Min(selStart, selEnd), System.Math.Max(selStart, selEnd)); }
        public virtual Point getSelectionRange() { var s = getSelection(); return new Point(s.x, s.y - s.x); }
        public virtual int getSelectionCount() { checkWidget(); return System.Math.Abs(selEnd - selStart); }
        public virtual string getSelectionText() { var s = getSelection(); return content.text.Substring(s.x, s.y - s.x); }

        public virtual void setSelection(int start) => setSelection(start, start);

        public virtual void setSelection(int start, int end)
        {
            checkWidget();
            int len = content.text.Length;
            if (start < 0 || end < 0 || start > len || end > len) SWT.error(SWT.ERROR_INVALID_RANGE);
            selStart = start; selEnd = end; caretOffset = end;
        }

        public virtual void selectAll() => setSelection(0, content.text.Length);
        public virtual void showSelection() { checkWidget(); }
        /// <summary>Puts the selected text on the clipboard as plain text.</summary>
        public virtual void copy()
        {
            checkWidget();
            if (getSelectionCount() == 0) return;
            var clipboard = new org.eclipse.swt.dnd.Clipboard(display);
            clipboard.setContents(new object[] { getSelectionText() }, new org.eclipse.swt.dnd.Transfer[] { org.eclipse.swt.dnd.TextTransfer.getInstance() });
            clipboard.dispose();
        }

        public virtual void cut() { checkWidget(); if (editable && getSelectionCount() > 0) { copy(); insert(""); } }

        /// <summary>Replaces the selection with the clipboard's plain text.</summary>
        public virtual void paste()
        {
            checkWidget();
            if (!editable) return;
            var clipboard = new org.eclipse.swt.dnd.Clipboard(display);
            var text = (string)clipboard.getContents(org.eclipse.swt.dnd.TextTransfer.getInstance());
            clipboard.dispose();
            if (!string.IsNullOrEmpty(text)) insert(text);
        }

        // ---- styles ----
        public virtual void setStyleRange(StyleRange range)
        {
            checkWidget();
            if (range == null) { styles.Clear(); return; }
            if (range.start < 0 || range.length < 0 || range.start + range.length > content.text.Length) SWT.error(SWT.ERROR_INVALID_RANGE);
            int end = range.start + range.length;
            var kept = new List<StyleRange>();
            foreach (var s in styles)
            {
                int sEnd = s.start + s.length;
                if (sEnd <= range.start || s.start >= end) { kept.Add(s); continue; }
                if (s.start < range.start) { var a = (StyleRange)s.clone(); a.length = range.start - s.start; kept.Add(a); }
                if (sEnd > end) { var b = (StyleRange)s.clone(); b.start = end; b.length = sEnd - end; kept.Add(b); }
            }
            if (!range.isUnstyled() && range.length > 0) kept.Add((StyleRange)range.clone());
            kept.Sort((x, y) => x.start.CompareTo(y.start));
            styles.Clear();
            styles.AddRange(kept);
        }

        public virtual void setStyleRanges(StyleRange[] ranges)
        {
            checkWidget();
            if (ranges == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            styles.Clear();
            foreach (var r in ranges) setStyleRange(r);
        }

        public virtual StyleRange[] getStyleRanges() { checkWidget(); return styles.ConvertAll(s => (StyleRange)s.clone()).ToArray(); }

        // ---- geometry (estimated from the average character width and line height) ----
        public virtual Point getLocationAtOffset(int offset)
        {
            checkWidget();
            if (offset < 0 || offset > content.text.Length) SWT.error(SWT.ERROR_INVALID_RANGE);
            int line = content.getLineAtOffset(offset), col = offset - content.getOffsetAtLine(line);
            int cw = new FontMetrics(getFont()).getAverageCharWidth();
            return new Point((col - horizontalIndex) * cw, (line - topIndex) * getLineHeight());
        }

        public virtual int getOffsetAtLocation(Point point)
        {
            checkWidget();
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            int line = point.y / System.Math.Max(1, getLineHeight()) + topIndex;
            if (point.y < 0 || line >= content.getLineCount()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            int cw = System.Math.Max(1, new FontMetrics(getFont()).getAverageCharWidth()), col = point.x / cw + horizontalIndex;
            if (point.x < 0 || col >= content.getLine(line).Length) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            return content.getOffsetAtLine(line) + col;
        }

        public virtual Rectangle getTextBounds(int start, int end)
        {
            checkWidget();
            var a = getLocationAtOffset(start);
            var b = getLocationAtOffset(System.Math.Min(end + 1, content.text.Length));
            return new Rectangle(a.x, a.y, System.Math.Max(0, b.x - a.x), b.y - a.y + getLineHeight());
        }

        internal override Point preferredSize(int wHint, int hHint)
        {
            var e = textSize(content.text, wordWrap ? wHint : SWT.DEFAULT);
            return new Point(e.x + 2, e.y);
        }

        // ---- settings ----
        public virtual bool getEditable() { checkWidget(); return editable; }
        public virtual void setEditable(bool editable) { checkWidget(); this.editable = editable; }
        public virtual void setWordWrap(bool wrap) { checkWidget(); wordWrap = wrap; }
        public virtual void setTopIndex(int index) { checkWidget(); topIndex = System.Math.Max(0, System.Math.Min(index, content.getLineCount() - 1)); }
        /// <summary>Scrolls so the line text starts this many (average) characters to the left; none while words wrap.</summary>
        public virtual void setHorizontalIndex(int offset) { checkWidget(); horizontalIndex = wordWrap ? 0 : System.Math.Max(0, offset); }
        public virtual void setTextLimit(int limit) { checkWidget(); if (limit == 0) SWT.error(SWT.ERROR_CANNOT_BE_ZERO); textLimit = limit; }

        public virtual void addModifyListener(ModifyListener l) => addTypedListener(l, SWT.Modify);

        private const int LineGetStyle = 3002, PaintObject = ST.PaintObject;
        public virtual void addLineStyleListener(LineStyleListener l) => addListener(LineGetStyle, new StyledTextListener(l));
        public virtual void addPaintObjectListener(PaintObjectListener l) => addListener(PaintObject, new StyledTextListener(l));
        public virtual void removePaintObjectListener(PaintObjectListener l) => removeListener(PaintObject, (org.eclipse.swt.@internal.SWTEventListener)l);

        /// <summary>SWT's StyledTextListener: routes StyledText's own event types to their typed listeners.</summary>
        private sealed class StyledTextListener : TypedListener
        {
            internal StyledTextListener(org.eclipse.swt.@internal.SWTEventListener l) : base(l) { }

            public override void handleEvent(Event e)
            {
                if (e.type == LineGetStyle && eventListener is LineStyleListener ls)
                {
                    var t = new LineStyleEvent(e);
                    ls.lineGetStyle(t);
                    e.data = t.styles;
                }
                else if (e.type == PaintObject && eventListener is PaintObjectListener po)
                    po.paintObject(new PaintObjectEvent(e));
            }
        }
    }
}
