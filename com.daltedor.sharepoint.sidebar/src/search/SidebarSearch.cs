/*
 * Shows the active search query, or a no-results message, as read-only wrapped text in a panel
 * that is built on first use. Spans wrapped in numbered <cN>…</cN> markers are drawn bold on the
 * highlight colour. createSnippetPart must run first to create the holder;
 * navigationContextChanged then opens and fills the panel for query contexts and hides it
 * otherwise. setSnippetText splits the text on the markers, treating even-indexed parts as plain
 * and odd-indexed parts as highlighted, and measures style offsets over the joined text without
 * markers. The nested SearchStyles turns parser callbacks into consecutive style ranges.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.search
{
    /// <summary>
    /// Helper component for the sidebar that shows the current search query in a snippet panel.
    /// </summary>
    public class SidebarSearch : DisposableBase
    {
        /// <summary>
        /// Owning view, used here only to clear its status message when the panel opens.
        /// </summary>
        private SideBarViewPart _sidebar;
        /// <summary>
        /// Parent of the lazily built inner panel; it is null until createSnippetPart runs, and
        /// disposing it also disposes the controls created inside it.
        /// </summary>
        private Composite _snippetPanelHolder;
        /// <summary>
        /// Built together with _snippetText on the first openSnippetPanel call; setSnippetText
        /// needs _snippetText to exist.
        /// </summary>
        private Composite _snippetInnerPanel;
        private StyledText _snippetText;
        private bool _searchPerformed;

        #region Constructor
        public virtual void showSnippet(string snippet, INavigationData newCtx)
        {
            openSnippetPanel();
            var node = newCtx.getQuery();
            // With no result items, the query's own text is replaced by the formatted no-results
            // message, which embeds the query context.
            if (newCtx.getViewItems().size() == 0)
            {
                snippet = JTextUtil.format(SideBarMessages.NoSearchResults, new object[] { node.getQueryContext() });
            }
            // Line breaks become spaces so the snippet reads as one wrapped paragraph.
            snippet = Regex.Replace(snippet, JTextUtil.LINE_BREAK_PATTERN, " ");
            setSnippetText(snippet);
        }

        public SidebarSearch(SideBarViewPart sidebar) : base()
        {
            _sidebar = sidebar;
        }
        #endregion Constructor

        /// <summary>
        /// Creates the panel holder for the search snippet.
        /// </summary>
        /// <param name="panel">Panel container in which all controls have been created</param>
        /// <param name="cursor">Cursor instance that we need to update with all panel controls</param>
        public virtual void createSnippetPart(Composite panel, CursorSuspender cursor)
        {
            _snippetPanelHolder = SideBarViewPart.createPanelHolder(panel);
            cursor.add(_snippetPanelHolder);
        }

        public virtual void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
        {
            // A missing query gives an empty snippet rather than null.
            string snippet = newCtx.getQuery() == null ? "" : newCtx.getQuery().getQueryContext();
            if (newCtx.isQuery())
            {
                openSnippetPanel();
                showSnippet(snippet, newCtx);
            }
            else if (JUIUtil.notDisposed(_snippetPanelHolder))
                SidebarPanelsUtils.hidePanel(_snippetPanelHolder);
        }

        private void openSnippetPanel()
        {
            // An already visible panel returns early, so a repeated open neither rebuilds the
            // controls nor clears the status message again.
            if (_snippetInnerPanel != null && _snippetInnerPanel.isVisible())
                return;
            // Controls are built once, on the first open; later opens only show the holder again.
            if (_snippetInnerPanel == null)
            {
                _snippetInnerPanel = new TightContainer(_snippetPanelHolder, SWT.NONE, 1, false,
                    JUIUtil.scale(1),
                    JUIUtil.scale(1)
                );
                _snippetInnerPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
                _snippetText = new StyledText(_snippetInnerPanel, SWT.READ_ONLY | SWT.WRAP | SWT.V_SCROLL);
                GridData textData = new GridData(SWT.FILL, SWT.FILL, true, true);
                // The text area asks for about 55 scaled pixels of height, and the vertical scroll
                // bar covers longer snippets.
                textData.heightHint = JUIUtil.scale(55);
                _snippetText.setLayoutData(textData);
                JUIUtil.showFrameOnFocus(_snippetInnerPanel, JUIUtil.getSystemColor(SWT.COLOR_LIST_FOREGROUND), JUIUtil.getSystemColor(SWT.COLOR_WIDGET_NORMAL_SHADOW));
            }
            SidebarPanelsUtils.showPanel(_snippetPanelHolder);
            _sidebar.setStatusMessage("");
        }

        public virtual void setSnippetText(string snippet)
        {
            // Ranges are computed from the parts before the markers are dropped, and their offsets
            // refer to the joined text: "a<c0>bc</c0>" shows "abc" with bold "bc" at offset 1,
            // length 2.
            string[] parts = splitSnippet(snippet);
            StyleRange[] ranges = getStyleRanges(parts);
            _snippetText.setText(joinSnippet(parts));
            _snippetText.setStyleRanges(ranges);
        }

        private string[] splitSnippet(string snippet)
        {
            // The digits in opening and closing tags are not compared, so only the alternation of
            // parts matters. Trailing empty parts are trimmed, so "<c1>x</c1>" gives ["", "x"].
            string[] parts = Regex.Split(snippet, "<c\\d+>|</c\\d+>");
            int count = parts.Length;
            while (count > 0 && parts[count - 1].Length == 0)
                count--;
            if (count != parts.Length)
                Array.Resize(ref parts, count);
            return parts;
        }

        private StyleRange[] getStyleRanges(string[] splitedSnippet)
        {
            List<StyleRange> ranges = new List<StyleRange>();
            int offset = 0;
            // Walks the parts in pairs, adding the plain part's length to the offset and then a
            // range over the following highlighted part. For ["ab","cd","e","f"] the ranges are
            // (2,2) and (5,1); a final unpaired plain part gets no range.
            for (int text = 0, highlight = 1; highlight < splitedSnippet.Length; text += 2, highlight += 2)
            {
                if (splitedSnippet[text] != null)
                    offset += splitedSnippet[text].Length;
                int length = splitedSnippet[highlight] == null ? 0 : splitedSnippet[highlight].Length;
                StyleRange range = new StyleRange();
                range.start = offset;
                range.length = length;
                range.background = JUIUtil.getHighlightColor();
                range.fontStyle = SWT.BOLD;
                ranges.Add(range);
                offset += length;
            }
            return ranges.ToArray();
        }

        private string joinSnippet(string[] splitedSnippet)
        {
            // A null or empty split gives empty text.
            if (splitedSnippet == null || splitedSnippet.Length == 0)
                return "";
            StringBuilder builder = new StringBuilder();
            foreach (string part in splitedSnippet)
                builder.Append(part);
            return builder.ToString();
        }

        protected internal override void disposeInternal()
        {
            // Disposing the holder also disposes the inner panel and the text control created
            // inside it.
            JUIUtil.safeDispose(_snippetPanelHolder);
        }

        #region Styles
        /// <summary>
        /// Collects one style range per parse event in the order the parser reports them.
        /// currentPos is a running character offset, so events must arrive in text order and cover
        /// every character.
        /// </summary>
        internal class SearchStyles : SearchTextParser.ParseEvents
        {
            internal java.util.ArrayList styles;
            internal int currentPos;

            private void addStyle(bool isError, bool isExpression, string[] tokens)
            {
                int skip;
                int i;

                // Error tokens are underlined; otherwise expression tokens become italic when the
                // font supports it. Free text and spaces get a range with no style.
                skip = isError ? 1 : 0;
                i = isExpression ? 1 : 0;

                int len;
                int t;
                // The range covers all tokens together: tokens of length 3 and 2 at currentPos 4
                // give start 4 and length 5, and currentPos becomes 9.
                for(len = 0, t = 0; t < tokens.Length; ++t)
                {
                    len += tokens[t].Length;
                }
                StyleRange range = new StyleRange(this.currentPos, len, (Color)null, (Color)null);
                if (skip != 0)
                    range.underline = true;
                else if (i != 0 && JUIUtil.isItalicFontSupported())
                    range.fontStyle = SWT.ITALIC;

                this.styles.add(range);
                this.currentPos += len;
            }

            private SearchStyles()
                : base()
            {
                styles = new java.util.ArrayList();
                currentPos = 0;
            }

            public virtual StyleRange[] getStyles()
            {
                // Copies the collected ranges into a typed array.
                return (StyleRange[])styles.toArray(new StyleRange[0]);
            }

            public virtual void onBiggerThan(SearchMetadata field, object value, string[] tokens)
            {
                addStyle(false, true, tokens);
            }

            public virtual void onContains(SearchMetadata field, object value, string[] tokens)
            {
                addStyle(false, true, tokens);
            }

            public virtual void onEqual(SearchMetadata field, object value, string[] tokens)
            {
                addStyle(false, true, tokens);
            }

            public virtual void onEqualOrBiggerThan(SearchMetadata field, object value, string[] tokens)
            {
                addStyle(false, true, tokens);
            }

            public virtual void onEqualOrLessThan(SearchMetadata field, object value, string[] tokens)
            {
                addStyle(false, true, tokens);
            }

            public virtual void onFreeText(string text)
            {
                addStyle(false, false, new string[] { text });
            }

            public virtual void onLessThan(SearchMetadata field, object value, string[] tokens)
            {
                addStyle(false, true, tokens);
            }

            public virtual void onParseError(Exception e, string errorText, string[] tokens)
            {
                addStyle(true, false, tokens);
            }

            public virtual void onSpace(string spaces)
            {
                addStyle(false, false, new string[] { spaces });
            }

            /// <summary>
            /// Nothing to finish here, since each range is stored as its event arrives.
            /// </summary>
            public virtual void onEnd()
            {
            }
        }
        #endregion Styles
    }
}
