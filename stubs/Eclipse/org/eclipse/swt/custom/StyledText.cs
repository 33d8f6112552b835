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
        private int caretOffset, selStart, selEnd, topIndex, leftMargin, rightMargin, topMargin, bottomMargin, lineSpacing,
            indent, wrapIndent, alignment = SWT.LEFT, tabs = 8, textLimit = -1, horizontalIndex;
        private bool editable = true, wordWrap, doubleClickEnabled = true, justify;
        private Color selectionForeground, selectionBackground, marginColor;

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

            public string getLineDelimiter() => "\r\n";

            public string getTextRange(int start, int length)
            {
                if (start < 0 || length < 0 || start + length > text.Length) SWT.error(SWT.ERROR_INVALID_RANGE);
                return text.Substring(start, length);
            }

            public void replaceTextRange(int start, int replaceLength, string newText)
            {
                if (start < 0 || replaceLength < 0 || start + replaceLength > text.Length) SWT.error(SWT.ERROR_INVALID_RANGE);
                text = text.Substring(0, start) + newText + text.Substring(start + replaceLength);
            }

            public void setText(string newText) { text = newText; }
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

        public virtual string getTextRange(int start, int length) { checkWidget(); return content.getTextRange(start, length); }

        public virtual void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            styles.Clear();
            modify(0, content.text.Length, text);
            caretOffset = selStart = selEnd = 0;
        }

        public virtual void append(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            modify(content.text.Length, 0, @string);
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

        public virtual int getCharCount() { checkWidget(); return content.text.Length; }
        public virtual int getLineCount() { checkWidget(); return content.getLineCount(); }
        public virtual string getLine(int lineIndex) { checkWidget(); return content.getLine(lineIndex); }
        public virtual int getLineAtOffset(int offset) { checkWidget(); return content.getLineAtOffset(offset); }
        public virtual int getOffsetAtLine(int lineIndex) { checkWidget(); return content.getOffsetAtLine(lineIndex); }
        public virtual string getLineDelimiter() { checkWidget(); return content.getLineDelimiter(); }
        public virtual int getLineHeight() { checkWidget(); return new FontMetrics(getFont()).getHeight() + lineSpacing; }
        public virtual int getLineHeight(int offset) => getLineHeight();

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
        public virtual void setSelection(Point point)
        {
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setSelection(point.x, point.y);
        }

        public virtual void setSelection(int start, int end)
        {
            checkWidget();
            int len = content.text.Length;
            if (start < 0 || end < 0 || start > len || end > len) SWT.error(SWT.ERROR_INVALID_RANGE);
            selStart = start; selEnd = end; caretOffset = end;
        }

        public virtual void setSelectionRange(int start, int length) => setSelection(start, start + length);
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

        public virtual void replaceStyleRanges(int start, int length, StyleRange[] ranges)
        {
            checkWidget();
            setStyleRange(new StyleRange(start, length, null, null));
            foreach (var r in ranges) setStyleRange(r);
        }

        public virtual StyleRange[] getStyleRanges() { checkWidget(); return styles.ConvertAll(s => (StyleRange)s.clone()).ToArray(); }

        public virtual StyleRange[] getStyleRanges(int start, int length)
        {
            checkWidget();
            return styles.FindAll(s => s.start < start + length && s.start + s.length > start).ConvertAll(s => (StyleRange)s.clone()).ToArray();
        }

        public virtual StyleRange getStyleRangeAtOffset(int offset)
        {
            checkWidget();
            if (offset < 0 || offset >= content.text.Length) SWT.error(SWT.ERROR_INVALID_RANGE);
            var s = styles.Find(r => offset >= r.start && offset < r.start + r.length);
            return s == null ? null : (StyleRange)s.clone();
        }

        // ---- geometry (estimated from the average character width and line height) ----
        public virtual Point getLocationAtOffset(int offset)
        {
            checkWidget();
            if (offset < 0 || offset > content.text.Length) SWT.error(SWT.ERROR_INVALID_RANGE);
            int line = content.getLineAtOffset(offset), col = offset - content.getOffsetAtLine(line);
            int cw = new FontMetrics(getFont()).getAverageCharWidth();
            return new Point(leftMargin + (col - horizontalIndex) * cw, topMargin + (line - topIndex) * getLineHeight());
        }

        public virtual int getOffsetAtLocation(Point point)
        {
            checkWidget();
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            int line = (point.y - topMargin) / System.Math.Max(1, getLineHeight()) + topIndex;
            if (point.y < topMargin || line >= content.getLineCount()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            int cw = System.Math.Max(1, new FontMetrics(getFont()).getAverageCharWidth()), col = (point.x - leftMargin) / cw + horizontalIndex;
            if (point.x < leftMargin || col >= content.getLine(line).Length) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            return content.getOffsetAtLine(line) + col;
        }

        public virtual int getOffsetAtPoint(Point point)
        {
            try { return getOffsetAtLocation(point); }
            catch (java.lang.IllegalArgumentException) { return -1; }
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
            return new Point(e.x + leftMargin + rightMargin + 2, e.y + topMargin + bottomMargin);
        }

        // ---- settings ----
        public virtual bool getEditable() { checkWidget(); return editable; }
        public virtual void setEditable(bool editable) { checkWidget(); this.editable = editable; }
        public virtual bool getWordWrap() { checkWidget(); return wordWrap; }
        public virtual void setWordWrap(bool wrap) { checkWidget(); wordWrap = wrap; }
        public virtual int getTopIndex() { checkWidget(); return topIndex; }
        public virtual void setTopIndex(int index) { checkWidget(); topIndex = System.Math.Max(0, System.Math.Min(index, content.getLineCount() - 1)); }
        public virtual int getTopPixel() { checkWidget(); return topIndex * getLineHeight(); }
        public virtual void setTopPixel(int pixel) { checkWidget(); setTopIndex(pixel / System.Math.Max(1, getLineHeight())); }
        /// <summary>Scrolls so the line text starts this many (average) characters to the left; none while words wrap.</summary>
        public virtual void setHorizontalIndex(int offset) { checkWidget(); horizontalIndex = wordWrap ? 0 : System.Math.Max(0, offset); }
        public virtual int getLeftMargin() { checkWidget(); return leftMargin; }
        public virtual void setLeftMargin(int m) { checkWidget(); leftMargin = System.Math.Max(0, m); }
        public virtual int getRightMargin() { checkWidget(); return rightMargin; }
        public virtual void setRightMargin(int m) { checkWidget(); rightMargin = System.Math.Max(0, m); }
        public virtual int getTopMargin() { checkWidget(); return topMargin; }
        public virtual void setTopMargin(int m) { checkWidget(); topMargin = System.Math.Max(0, m); }
        public virtual int getBottomMargin() { checkWidget(); return bottomMargin; }
        public virtual void setBottomMargin(int m) { checkWidget(); bottomMargin = System.Math.Max(0, m); }
        public virtual void setMargins(int left, int top, int right, int bottom)
        {
            setLeftMargin(left); setTopMargin(top); setRightMargin(right); setBottomMargin(bottom);
        }
        public virtual int getLineSpacing() { checkWidget(); return lineSpacing; }
        public virtual void setLineSpacing(int s) { checkWidget(); if (s >= 0) lineSpacing = s; }
        public virtual int getIndent() { checkWidget(); return indent; }
        public virtual void setIndent(int i) { checkWidget(); indent = i; }
        public virtual int getWrapIndent() { checkWidget(); return wrapIndent; }
        public virtual void setWrapIndent(int i) { checkWidget(); wrapIndent = i; }
        public virtual int getAlignment() { checkWidget(); return alignment; }
        public virtual void setAlignment(int a) { checkWidget(); alignment = a; }
        public virtual bool getJustify() { checkWidget(); return justify; }
        public virtual void setJustify(bool j) { checkWidget(); justify = j; }
        public virtual int getTabs() { checkWidget(); return tabs; }
        public virtual void setTabs(int t) { checkWidget(); tabs = t; }
        public virtual int getTextLimit() { checkWidget(); return textLimit; }
        public virtual void setTextLimit(int limit) { checkWidget(); if (limit == 0) SWT.error(SWT.ERROR_CANNOT_BE_ZERO); textLimit = limit; }
        public virtual bool getDoubleClickEnabled() { checkWidget(); return doubleClickEnabled; }
        public virtual void setDoubleClickEnabled(bool e) { checkWidget(); doubleClickEnabled = e; }
        public virtual Color getSelectionForeground() { checkWidget(); return selectionForeground ?? display.getSystemColor(SWT.COLOR_LIST_SELECTION_TEXT); }
        public virtual void setSelectionForeground(Color c) { checkWidget(); selectionForeground = c; }
        public virtual Color getSelectionBackground() { checkWidget(); return selectionBackground ?? display.getSystemColor(SWT.COLOR_LIST_SELECTION); }
        public virtual void setSelectionBackground(Color c) { checkWidget(); selectionBackground = c; }
        public virtual Color getMarginColor() { checkWidget(); return marginColor ?? getBackground(); }
        public virtual void setMarginColor(Color c) { checkWidget(); marginColor = c; }
        public virtual void redrawRange(int start, int length, bool clearBackground) { checkWidget(); }
        public virtual void invokeAction(int action) { checkWidget(); }
        public virtual void setKeyBinding(int key, int action) { checkWidget(); }

        public virtual void addModifyListener(ModifyListener l) => addTypedListener(l, SWT.Modify);
        public virtual void removeModifyListener(ModifyListener l) => removeTypedListener(l, SWT.Modify);
        public virtual void addVerifyListener(VerifyListener l) => addTypedListener(l, SWT.Verify);
        public virtual void removeVerifyListener(VerifyListener l) => removeTypedListener(l, SWT.Verify);
        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection);

        private const int LineGetStyle = 3002, PaintObject = 3008;
        public virtual void addLineStyleListener(LineStyleListener l) => addListener(LineGetStyle, new StyledTextListener(l));
        public virtual void removeLineStyleListener(LineStyleListener l) => removeListener(LineGetStyle, l);
        public virtual void addPaintObjectListener(PaintObjectListener l) => addListener(PaintObject, new StyledTextListener(l));
        public virtual void removePaintObjectListener(PaintObjectListener l) => removeListener(PaintObject, l);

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
