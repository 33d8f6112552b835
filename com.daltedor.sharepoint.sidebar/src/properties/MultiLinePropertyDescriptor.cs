/*
 * Supplies both the editor and the read-only display for a multi-line field property. Editing
 * always goes through a MultiLineCellEditor that receives the rich-text, enhanced-rich-text and
 * append flags. For display, a value that is null or not rich text becomes a plain text control;
 * otherwise an SWT Browser shows HTML that createBrowserText builds. Three nested listeners attach
 * to that Browser and its parent: one rebuilds the HTML on resize, one shows or hides an "open in
 * browser" tooltip, and one drops that tooltip on dispose. All of them share the descriptor's
 * _tooltip field, which each rich-text control it creates can overwrite.
 */
using com.daltedor.common;
using com.daltedor.common.jface;
using com.daltedor.sharepoint.sidebar.properties.form;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.browser;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
    public class MultiLinePropertyDescriptor : FieldPropertyDescriptor
    {
        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<MultiLinePropertyDescriptor>.Value.getName());
        /// <summary>
        /// Of these three flags, only _isRichText changes the display path; all three are passed on
        /// to the cell editor.
        /// </summary>
        private bool _isRichText = false;
        private bool _isEnhancedRichText = false;
        private bool _isAppendMode = false;
        /// <summary>
        /// Stays null unless the item has a non-empty open-in-browser URL, and is reset to null
        /// when the Browser is disposed.
        /// </summary>
        private CustomizedToolTip _tooltip = null;

        public MultiLinePropertyDescriptor(BasePropertyUIItem owner, bool isRichText, bool isEnhancedRichText, bool isAppendMode) : base(owner)
        {
            this._isRichText = isRichText;
            this._isEnhancedRichText = isEnhancedRichText;
            this._isAppendMode = isAppendMode;
        }

        protected internal override CellEditor createPropertyEditorImpl(Composite parent)
        {
            return new MultiLineCellEditor(this.getOwner(), parent, 8, this.getDisplayName(), this._isRichText, this._isEnhancedRichText, this._isAppendMode);
        }

        protected internal override Control createValueControlImpl(Composite parent, object propVal, PropertiesFormModel.View view)
        {
            // A null value takes the plain path even when the field is rich text.
            if (propVal == null || !this._isRichText)
            {
                return this.createTextControl(parent, propVal, true);
            }
            Browser b = new Browser(parent, 64);
            GridData gd = new GridData(SWT.FILL, SWT.FILL, true, false);
            b.setLayoutData(gd);
            string str = propVal.ToString();
            Image icon = FabricImages.__ndeb585e8fef89b243af704e9.getImage();
            string url = this.getOwner().getItem().getString("document.OpenDocumentInBrowserUrl");
            if (JTextUtil.notEmpty(url))
            {
                this._tooltip = new CustomizedToolTip(parent, 2, true, "", SideBarMessages.OpenItemInBrowser, icon, url);
                this._tooltip.setPopupDelay(1000);
                this._tooltip.setHideDelay(5000);
                this._tooltip.setHideOnMouseDown(true);
            }
            // A one-element array, so the flag held by the listener can change from one event to
            // the next while the reference stays final.
            bool[] shown = new bool[1];
            TooltipMouseListener handler = new TooltipMouseListener(this, b, parent, shown);
            // The mouse listeners are added only when a tooltip was built and there is text to
            // show.
            if (this._tooltip != null && JTextUtil.notEmpty(str))
            {
                b.addListener(SWT.MouseMove, handler);
                parent.addListener(SWT.MouseMove, handler);
                parent.addListener(SWT.MouseExit, handler);
            }
            // Only this listener calls setText on the Browser, so the HTML first appears when the
            // parent fires a Resize event.
            ResizeListener resize = new ResizeListener(this, parent, b, str);
            parent.addListener(SWT.Resize, resize);
            b.addDisposeListener(new TooltipDisposeListener(this));
            return b;
        }

        private string createBrowserText(string comment, Browser b, Font ft)
        {
            // The HTML column is 40 px narrower than the Browser, so a Browser 286 px wide gives a
            // 246 px column.
            int w = b.getSize().x - 40;
            string c = comment;
            string tagImg = "<img";
            if (c.Contains(tagImg))
            {
                // Image tags are removed before the comment is embedded, and only when the text
                // contains "<img".
                c = JWebUtil.removeImageTags(comment);
            }
            string fontText = "";
            FontData[] fds = (ft == null) ? null : ft.getFontData();
            if (fds != null && fds.Length > 0)
            {
                // Takes only the first FontData entry; a font named Arial at height 9 yields
                // font-family:"Arial";font-size:9pt.
                fontText = JTextUtil.format("font-family:\"{0}\";font-size:{1}pt", new object[] { fds[0].getName(), java.lang.Integer.valueOf(fds[0].getHeight()) });
            }
            // The width fills both the td width and the div style, and the font style is appended
            // after the div width. Zero margins and hidden horizontal overflow make long text wrap
            // inside the column instead of scrolling sideways.
            return JTextUtil.format("<body style='margin-top: 0px;margin-bottom:0px;margin-left:0px;margin-right:0px;overflow-x:hidden;overflow-y:auto'><table><tr style='overflow: hidden;'><td style='overflow: hidden; word-wrap: break-word;' width='{0}px'><div style='width:{0}px;{1}'>{2}</div></td></tr></table></body>", new object[] { java.lang.Integer.toString(w), fontText, c });
        }

        internal class TooltipMouseListener : java.lang.Object, Listener
        {
            private readonly MultiLinePropertyDescriptor _descriptor;
            private readonly Browser _browser;
            private readonly Composite _parent;
            private readonly bool[] _shown;

            internal TooltipMouseListener(MultiLinePropertyDescriptor descriptor, Browser browser, Composite parent, bool[] shown)
            {
                this._descriptor = descriptor;
                this._browser = browser;
                this._parent = parent;
                this._shown = shown;
            }

            public virtual void handleEvent(Event @event)
            {
                // The area belongs to whichever widget fired the event, either the Browser or its
                // parent.
                Rectangle area = ((Composite)@event.widget).getClientArea();
                // Prefers the Browser's vertical bar and falls back to the parent's. Its width is
                // taken off the area so the pointer over a scrollbar does not count; when there is
                // no bar, 12 px is used, so a 200 px area becomes 188 px.
                ScrollBar bar = (ScrollBar)JTextUtil.valOrDefault(this._browser.getVerticalBar(), this._parent.getVerticalBar());
                if (bar != null)
                {
                    area.width -= bar.getSize().x;
                }
                else
                {
                    area.width -= 12;
                }
                // The tooltip shows once per entry, and the flag stays true until a MouseExit
                // event hides it.
                if (!this._shown[0] && area.contains(new Point(@event.x, @event.y)))
                {
                    // Anchored near the bottom-left of the parent, 20 px above its bottom edge.
                    this._descriptor._tooltip.show(new Point(-5, this._parent.getBounds().height - 20));
                    this._shown[0] = true;
                }
                else if (@event.type == SWT.MouseExit)
                {
                    this._descriptor._tooltip.hide();
                    this._shown[0] = false;
                }
            }
        }

        internal class ResizeListener : java.lang.Object, Listener
        {
            private readonly MultiLinePropertyDescriptor _descriptor;
            private readonly Composite _parent;
            private readonly Browser _browser;
            private readonly string _text;

            internal ResizeListener(MultiLinePropertyDescriptor descriptor, Composite parent, Browser browser, string text)
            {
                this._descriptor = descriptor;
                this._parent = parent;
                this._browser = browser;
                this._text = text;
            }

            public virtual void handleEvent(Event @event)
            {
                Font font = this._parent.getFont();
                Point size = this._parent.getSize();
                // Leaves a 14 px by 10 px margin, so a 300x100 parent gives a 286x90 Browser and a
                // 246 px text column.
                this._browser.setSize(size.x - 14, size.y - 10);
                // A null value becomes an empty string before the HTML is built.
                this._browser.setText(this._descriptor.createBrowserText(JTextUtil.nullToEmpty(this._text), this._browser, font));
            }
        }

        internal class TooltipDisposeListener : java.lang.Object, DisposeListener
        {
            private readonly MultiLinePropertyDescriptor _descriptor;

            internal TooltipDisposeListener(MultiLinePropertyDescriptor descriptor)
            {
                this._descriptor = descriptor;
            }

            public virtual void widgetDisposed(DisposeEvent e)
            {
                // Hides the tooltip before releasing it, so its popup does not outlive the
                // Browser.
                if (this._descriptor._tooltip != null)
                {
                    this._descriptor._tooltip.hide();
                }
                this._descriptor._tooltip = null;
            }
        }
    }
}
