// Stand-in for org.eclipse.swt.widgets.Control (a widget with bounds, colours, font, focus and input
// listeners; keeps the state the code sets and sends the events those changes cause).
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public abstract class Control : Widget, Drawable
    {
        private static long nextHandle = 0x10000;
        public long handle;
        internal Composite parent;
        internal int x, y, width, height;
        internal bool visible = true, enabled = true, redrawOn = true, dragDetectOn = true;
        private Color foreground, background;
        private Font font;
        private Cursor cursor;
        private Menu menu;
        private string toolTipText;
        private object layoutData;
        private Image backgroundImage;
        private Accessible accessible;
        private int orientation;

        protected internal Control() { }

        public Control(Composite parent, int style) : base(parent, style)
        {
            this.parent = parent;
            orientation = style & (SWT.LEFT_TO_RIGHT | SWT.RIGHT_TO_LEFT);
            createHandle();
            parent.addChild(this);
        }

        internal void createHandle()
        {
            handle = System.Threading.Interlocked.Increment(ref nextHandle);
            display?.addWidget(handle, this);
        }

        public virtual Composite getParent() { checkWidget(); return parent; }

        public virtual Shell getShell() { checkWidget(); return parent.getShell(); }

        public virtual bool setParent(Composite newParent)
        {
            checkWidget();
            if (newParent == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (newParent.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            if (parent == newParent) return true;
            parent?.removeChild(this);
            parent = newParent;
            newParent.addChild(this);
            return true;
        }

        // ---- bounds ----
        public virtual Rectangle getBounds() { checkWidget(); return new Rectangle(x, y, width, height); }

        public virtual void setBounds(int x, int y, int width, int height)
        {
            checkWidget();
            width = System.Math.Max(0, width);
            height = System.Math.Max(0, height);
            bool moved = x != this.x || y != this.y, resized = width != this.width || height != this.height;
            this.x = x; this.y = y; this.width = width; this.height = height;
            if (moved) sendEvent(SWT.Move);
            if (resized && !isDisposed()) resizedTo();
        }

        /// <summary>Called after the size changed: sends Resize (Composite also lays out its children).</summary>
        internal virtual void resizedTo() => sendEvent(SWT.Resize);

        public virtual void setBounds(Rectangle rect)
        {
            if (rect == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setBounds(rect.x, rect.y, rect.width, rect.height);
        }

        public virtual Point getLocation() { checkWidget(); return new Point(x, y); }
        public virtual void setLocation(int x, int y) { checkWidget(); setBounds(x, y, width, height); }
        public virtual void setLocation(Point location)
        {
            if (location == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setLocation(location.x, location.y);
        }

        public virtual Point getSize() { checkWidget(); return new Point(width, height); }
        public virtual void setSize(int width, int height) { checkWidget(); setBounds(x, y, width, height); }
        public virtual void setSize(Point size)
        {
            if (size == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setSize(size.x, size.y);
        }

        public virtual int getBorderWidth() { checkWidget(); return (style & SWT.BORDER) != 0 ? 1 : 0; }

        public virtual Point computeSize(int wHint, int hHint) => computeSize(wHint, hHint, true);

        public virtual Point computeSize(int wHint, int hHint, bool changed)
        {
            checkWidget();
            var pref = preferredSize(wHint, hHint);
            int w = wHint != SWT.DEFAULT ? wHint : pref.x, h = hHint != SWT.DEFAULT ? hHint : pref.y;
            int border = getBorderWidth();
            return new Point(w + border * 2, h + border * 2);
        }

        /// <summary>Content size used by computeSize when no hint is given.</summary>
        internal virtual Point preferredSize(int wHint, int hHint) => new Point(64, 64);

        internal Point textSize(string text, int wHint)
        {
            var e = GC.extent(getFont(), text ?? "", SWT.DRAW_DELIMITER | SWT.DRAW_TAB | SWT.DRAW_MNEMONIC);
            if ((style & SWT.WRAP) != 0 && wHint > 0 && e.x > wHint)
            {
                int lines = (e.x + wHint - 1) / wHint;
                e = new Point(wHint, e.y * lines);
            }
            return e;
        }

        public virtual void pack() => pack(true);

        public virtual void pack(bool changed)
        {
            checkWidget();
            setSize(computeSize(SWT.DEFAULT, SWT.DEFAULT, changed));
        }

        public virtual object getLayoutData() { checkWidget(); return layoutData; }
        public virtual void setLayoutData(object layoutData) { checkWidget(); this.layoutData = layoutData; }

        public virtual Point toDisplay(int x, int y)
        {
            checkWidget();
            for (Control c = this; c != null; c = c.parent)
            {
                x += c.x; y += c.y;
            }
            return new Point(x, y);
        }

        public virtual Point toDisplay(Point point)
        {
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return toDisplay(point.x, point.y);
        }

        public virtual Point toControl(int x, int y)
        {
            var origin = toDisplay(0, 0);
            return new Point(x - origin.x, y - origin.y);
        }

        public virtual Point toControl(Point point)
        {
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return toControl(point.x, point.y);
        }

        // ---- visibility, enablement, focus ----
        public virtual bool getVisible() { checkWidget(); return visible; }

        public virtual bool isVisible() { checkWidget(); return visible && (parent == null || parent.isVisible()); }

        public virtual void setVisible(bool visible)
        {
            checkWidget();
            if (this.visible == visible) return;
            this.visible = visible;
            sendEvent(visible ? SWT.Show : SWT.Hide);
            if (!visible && !isDisposed() && display?.focusControl != null && display.focusControl.isDescendantOf(this))
                display.setFocusControl(null);
        }

        internal bool isDescendantOf(Control ancestor)
        {
            for (Control c = this; c != null; c = c.parent)
                if (c == ancestor) return true;
            return false;
        }

        public virtual bool getEnabled() { checkWidget(); return enabled; }
        public virtual bool isEnabled() { checkWidget(); return enabled && (parent == null || parent.isEnabled()); }
        public virtual void setEnabled(bool enabled) { checkWidget(); this.enabled = enabled; }

        public virtual bool setFocus()
        {
            checkWidget();
            if ((style & SWT.NO_FOCUS) != 0) return false;
            return forceFocus();
        }

        public virtual bool forceFocus()
        {
            checkWidget();
            if (!isVisible() || !isEnabled()) return false;
            display.setFocusControl(this);
            return true;
        }

        public virtual bool isFocusControl() { checkWidget(); return display.focusControl == this; }

        public virtual bool traverse(int traversal)
        {
            checkWidget();
            var e = new Event { detail = traversal, doit = true };
            sendEvent(SWT.Traverse, e);
            if (!e.doit || isDisposed() || parent == null) return false;
            if (traversal != SWT.TRAVERSE_TAB_NEXT && traversal != SWT.TRAVERSE_TAB_PREVIOUS) return false;
            // Tab traversal: focus goes to the next (or previous) control of the parent's tab list that takes it.
            Control[] list = parent.getTabList();
            int at = System.Array.IndexOf(list, this), step = traversal == SWT.TRAVERSE_TAB_NEXT ? 1 : -1;
            for (int n = 1; n < list.Length; n++)
            {
                Control next = list[((at + step * n) % list.Length + list.Length) % list.Length];
                if (next.getVisible() && next.setFocus()) return true;
            }
            return false;
        }

        // ---- appearance ----
        public virtual Color getForeground()
        {
            checkWidget();
            return foreground ?? display.getSystemColor(SWT.COLOR_WIDGET_FOREGROUND);
        }

        public virtual void setForeground(Color color)
        {
            checkWidget();
            if (color != null && color.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            foreground = color;
        }

        public virtual Color getBackground()
        {
            checkWidget();
            if (background != null) return background;
            if (parent != null && parent.getBackgroundMode() != SWT.INHERIT_NONE) return parent.getBackground();
            return display.getSystemColor(SWT.COLOR_WIDGET_BACKGROUND);
        }

        public virtual void setBackground(Color color)
        {
            checkWidget();
            if (color != null && color.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            background = color;
        }

        public virtual void setBackgroundImage(Image image)
        {
            checkWidget();
            if (image != null && image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            backgroundImage = image;
        }

        public virtual Font getFont() { checkWidget(); return font ?? display.getSystemFont(); }
        public virtual void setFont(Font font)
        {
            checkWidget();
            if (font != null && font.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.font = font;
        }

        public virtual Cursor getCursor() { checkWidget(); return cursor; }
        public virtual void setCursor(Cursor cursor)
        {
            checkWidget();
            if (cursor != null && cursor.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.cursor = cursor;
        }

        public virtual Menu getMenu() { checkWidget(); return menu; }
        public virtual void setMenu(Menu menu)
        {
            checkWidget();
            if (menu != null)
            {
                if (menu.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
                if ((menu.style & SWT.POP_UP) == 0) SWT.error(SWT.ERROR_MENU_NOT_POP_UP);
            }
            this.menu = menu;
        }

        public virtual string getToolTipText() { checkWidget(); return toolTipText; }
        public virtual void setToolTipText(string text) { checkWidget(); toolTipText = text; }

        public virtual void setDragDetect(bool dragDetect) { checkWidget(); this.dragDetectOn = dragDetect; }
        public virtual void setRedraw(bool redraw) { checkWidget(); redrawOn = redraw; }
        public virtual void redraw() { checkWidget(); }
        public virtual void update() { checkWidget(); }

        public virtual Monitor getMonitor() { checkWidget(); return display.getPrimaryMonitor(); }

        public virtual Accessible getAccessible()
        {
            checkWidget();
            return accessible ?? (accessible = new Accessible(this));
        }

        public virtual void moveAbove(Control control)
        {
            checkWidget();
            parent?.moveChild(this, control, true);
        }

        public virtual void moveBelow(Control control)
        {
            checkWidget();
            parent?.moveChild(this, control, false);
        }

        // ---- typed listeners ----
        public virtual void addControlListener(ControlListener l) => addTypedListener(l, SWT.Resize, SWT.Move);
        public virtual void removeControlListener(ControlListener l) => removeTypedListener(l, SWT.Move, SWT.Resize);
        public virtual void addFocusListener(FocusListener l) => addTypedListener(l, SWT.FocusIn, SWT.FocusOut);
        public virtual void addKeyListener(KeyListener l) => addTypedListener(l, SWT.KeyUp, SWT.KeyDown);
        public virtual void addMouseListener(MouseListener l) => addTypedListener(l, SWT.MouseDown, SWT.MouseUp, SWT.MouseDoubleClick);
        public virtual void removeMouseListener(MouseListener l) => removeTypedListener(l, SWT.MouseDown, SWT.MouseUp, SWT.MouseDoubleClick);
        public virtual void addMouseMoveListener(MouseMoveListener l) => addTypedListener(l, SWT.MouseMove);
        public virtual void removeMouseMoveListener(MouseMoveListener l) => removeTypedListener(l, SWT.MouseMove);
        public virtual void addMouseTrackListener(MouseTrackListener l) => addTypedListener(l, SWT.MouseEnter, SWT.MouseExit, SWT.MouseHover);
        public virtual void removeMouseTrackListener(MouseTrackListener l) => removeTypedListener(l, SWT.MouseEnter, SWT.MouseExit, SWT.MouseHover);
        public virtual void addPaintListener(PaintListener l) => addTypedListener(l, SWT.Paint);
        public virtual void removePaintListener(PaintListener l) => removeTypedListener(l, SWT.Paint);
        public virtual void addTraverseListener(TraverseListener l) => addTypedListener(l, SWT.Traverse);

        internal override void releaseParent()
        {
            parent?.removeChild(this);
        }

        protected internal override void releaseWidget()
        {
            if (display != null)
            {
                if (display.focusControl == this) display.focusControl = null;
                display.removeWidget(handle);
            }
            if (menu != null && !menu.isDisposed()) menu.dispose();
            menu = null;
            accessible = null;
            base.releaseWidget();
        }
    }
}
