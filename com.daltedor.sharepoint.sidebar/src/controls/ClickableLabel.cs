/*
 * A label that acts like a link button: presses and releases on it, and optionally on a set number
 * of enclosing controls, become selection events sent to listeners added through
 * addSelectionListener. The main constructor registers the label as mouse and mouse-track listener
 * on itself and its ancestors, storing each control's remaining ancestry level in a map so a
 * release can be hit-tested at the right depth. Hovering swaps in a hover image and hand cursor. A
 * press shifts the label one pixel down-right and a matching release shifts it back before firing
 * click. Keyboard activation and focus reuse the click and hover paths, and disposal detaches the
 * listeners from every mapped control.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.patterns;
using ikvm.@internal;
using IKVM.Attributes;
using java.util;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
    [Implements(new String[]{"org.eclipse.swt.events.MouseListener","org.eclipse.swt.events.MouseTrackListener"})]
    public partial class ClickableLabel : Label, MouseListener, MouseTrackListener
    {
        // Sends selection events to the listeners added through addSelectionListener; it is
        // disposed together with the label.
        private ListenerContainer _selectionListeners;
        // When false, presses and releases are ignored and entering does not set the hand cursor;
        // image swapping on hover still happens.
        private bool _clickAllowed;
        // Holds the image saved while another image is shown; it is non-null only while a swap is
        // in effect, which stops onHoverStart from swapping twice.
        private Image _regularImage;
        private Image _hoverImage;
        // Guards enter and exit so repeated events from the label and its ancestors act only once
        // per transition.
        private bool _isHover;
        // Maps each control that got this label's listeners to how many further parent levels a
        // release on it may climb; the label itself has the highest value.
        private Map _ancestors;
        // Set by an accepted press; a release counts only if it is set, so the one-pixel shift is
        // undone once.
        private bool _mouseDown;

        [LineNumberTable(new byte[]{159, 130, 66, 107})]
        public ClickableLabel(Composite parent)
            : this(parent, 0)
        {
        }

        [LineNumberTable(new byte[]{159, 114, 162, 110})]
        public virtual void addSelectionListener(SelectionListener sl)
        {
            _selectionListeners.addListener(sl);
        }

        [LineNumberTable(new byte[]{159, 129, 98, 109})]
        public ClickableLabel(Composite parent, int style)
            : this(parent, style, 0, true)
        {
        }

        // Passing -1 as role leaves the default accessible role.
        public ClickableLabel(Composite parent, int style, int ancestryClickLevel, bool isTabStop)
            : this(parent, style, ancestryClickLevel, isTabStop, -1)
        {
        }

        [LineNumberTable(new byte[]
                             {
                                 159, 127, 161, 68, 139, 113, 140, 100, 104, 118, 136, 101, 132, 140, 101, 104, 104, 249, 
                                 61, 236, 69, 237, 73, 237, 69, 210, 142, 102, 105, 110
                             })]
        public ClickableLabel(Composite parent, int style, int ancestryClickLevel, bool isTabStop, int role)
            : base(parent, style)
        {
            bool flag = isTabStop;
            this.setBackground(JUIUtil.getCSSColor("dialog-default-background"));
            JUIUtil.setCssClassName(this, "ClickableLabel");
            if (flag)
            {
                JUIUtil.enableTabNavigation(this);
            }
            _selectionListeners = new ListenerContainer(ClassLiteral<SelectionListener>.Value);
            _clickAllowed = true;
            // Negative levels are treated as zero, so at least the label itself gets the
            // listeners.
            if (ancestryClickLevel < 0)
            {
                ancestryClickLevel = 0;
            }
            _ancestors = new HashMap();
            Control control = ((Control)this);
            // Registers ancestryClickLevel+1 controls, starting at the label; with level 2 the
            // label stores 2, its parent 1 and its grandparent 0, since the post-decrement stores
            // the value before reducing it.
            for (; ancestryClickLevel >= 0; control = control.getParent())
            {
                control.addMouseTrackListener(this);
                control.addMouseListener(this);
                _ancestors.put(control, java.lang.Integer.valueOf(ancestryClickLevel--));
            }
            // Ancestors can outlive the label, so their listeners must be removed when it is
            // disposed.
            addDisposeListener(new ClickableLabelDisposeListener(this));
            addFocusListener(new ClickableLabelFocusListener(this));
            getAccessible().addAccessibleListener(new ClickableLabelAccessibleListener(this));
            // Keyboard activation calls click with the label's location instead of a pointer
            // position.
            JUIUtil.addKeyboardActivation(this, true, new ClickableLabelRunnable(this));
            if (role != -1)
            {
                JUIUtil.setAccessibleRole(this, role);
            }
            this.setForeground(JUIUtil.getLinkColor());
        }

        [LineNumberTable(237)]
        protected internal virtual Image getHoverImage()
        {
            return _hoverImage;
        }

        [LineNumberTable(new byte[]{159, 110, 66, 120, 100, 109, 138})]
        protected internal virtual void onHoverStart()
        {
            // When disabled, the current image stands in for the hover image, so the picture does
            // not change but the swap is still recorded; when enabled and no hover image is set,
            // nothing happens.
            var firstOrDefault = !this.isEnabled() ? this.getImage() : this.getHoverImage();
            if (firstOrDefault != null && this._regularImage == null)
            {
                this._regularImage = this.getImage();
                this.setImage(firstOrDefault);
            }
        }

        [LineNumberTable(new byte[]{159, 112, 66, 105, 109, 136})]
        protected internal virtual void onHoverEnd()
        {
            // Restores only after a swap and clears the saved image so the next hover can swap
            // again.
            if (_regularImage != null)
            {
                this.setImage(_regularImage);
                _regularImage = null;
            }
        }

        // Tests whether p, in base's own coordinates, lies in base's client area, and if not
        // climbs to the parent by adding base's position to p, at most ancestryClickLevel times;
        // e.g. base at (10,5) sized 20x10 with p=(25,3) fails, and at level 1 the parent is tested
        // with (35,8).
        [LineNumberTable(new byte[]{159, 92, 162, 104, 124, 100, 131, 191, 19})]
        protected internal virtual bool findClickTarget(Control @base, Point p, int ancestryClickLevel)
        {
            Rectangle r = @base.getBounds();
            if (new Rectangle(0, 0, r.width, r.height).contains(p))
            {
                return true;
            }

            if (ancestryClickLevel == 0)
            {
                return false;
            }

            return findClickTarget(@base.getParent(), new Point(r.x + p.x, r.y + p.y), (ancestryClickLevel - 1));
        }

        [LineNumberTable(new byte[]{159, 105, 66, 105, 130, 104, 135, 120})]
        public virtual void mouseExit(MouseEvent e)
        {
            // The cursor is reset on whichever control sent the event, which may be an ancestor
            // rather than the label.
            if (!this._isHover)
                return;

            this._isHover = false;
            this.onHoverEnd();
            ((Control)e.widget).setCursor(Constants.ARROW_CURSOR);
        }

        [LineNumberTable(new byte[]{159, 87, 98, 103, 104, 100, 109, 173, 126})]
        public virtual void click(Point p)
        {
            // Builds an event with the label as widget; a null point leaves x and y at their Event
            // defaults.
            Event event1 = new Event();
            event1.widget = ((Widget)this);
            if (p != null)
            {
                event1.x = p.x;
                event1.y = p.y;
            }
            ((SelectionListener)_selectionListeners.getPublisher()).widgetSelected(new SelectionEvent(event1));
        }

        // Empty override so SWT allows Label to be subclassed.
        [LineNumberTable(111)]
        protected internal override void checkSubclass()
        {
        }

        [LineNumberTable(new byte[]{159, 108, 98, 105, 130, 104, 103, 105, 120})]
        public virtual void mouseEnter(MouseEvent e)
        {
            if (_isHover)
                return;

            this._isHover = true;
            this.onHoverStart();
            // The hand cursor is shown only when clicks are allowed.
            if (_clickAllowed)
            {
                ((Control)e.widget).setCursor(Constants.HAND_CURSOR);
            }
        }

        [LineNumberTable(159)]
        public virtual bool isHover()
        {
            return this._isHover;
        }

        [LineNumberTable(164)]
        public virtual void mouseHover(MouseEvent e)
        {
        }

        [LineNumberTable(168)]
        public virtual void mouseDoubleClick(MouseEvent e)
        {
        }

        [LineNumberTable(new byte[]{159, 99, 98, 145, 106, 130, 104, 159, 4})]
        public virtual void mouseDown(MouseEvent me)
        {
            if (_clickAllowed && this.isEnabled())
            {
                // Button 3 is ignored, so a right press neither arms a click nor shifts the label.
                if (me.button == 3)
                    return;

                _mouseDown = true;
                // The one-pixel shift gives a pressed look; mouseUp reverses it.
                this.setLocation((this.getLocation().x + 1), (this.getLocation().y + 1));
            }
        }

        [LineNumberTable(new byte[]{159, 96, 98, 108, 114, 130, 104, 127, 2, 109, 127, 18, 130, 136, 154})]
        public virtual void mouseUp(MouseEvent me)
        {
            if (!_clickAllowed)
                return;

            // A release without an accepted press, or from button 3, is ignored.
            if (_mouseDown == false || me.button == 3)
                return;
            // The flag is cleared and the position restored before the hit test, so a release
            // outside the target still undoes the shift.
            _mouseDown = false;
            this.setLocation((this.getLocation().x - 1), (this.getLocation().y - 1));
            Control control = (Control)me.widget;
            // Uses the level stored for the control that raised the event, so a release on the
            // label can climb further than one on an ancestor.
            if (!findClickTarget(control, new Point(me.x, me.y), ((java.lang.Integer)_ancestors.get(control)).intValue()))
                return;
            // Ends hover first so the image and cursor are reset before listeners run.
            this.mouseExit(me);
            this.click(new Point(me.x, me.y));
        }

        [LineNumberTable(new byte[]{159, 88, 65, 67, 104})]
        public virtual void setClickAllowed(bool allow)
        {
            this._clickAllowed = allow;
        }

        [LineNumberTable(new byte[]{159, 84, 66, 104})]
        public virtual void setHoverImage(Image image)
        {
            // Takes effect at the next hover start, not while a swap is already shown.
            _hoverImage = image;
        }

        internal class ClickableLabelDisposeListener : DisposeListener
        {
            private readonly ClickableLabel _owner;

            internal ClickableLabelDisposeListener(ClickableLabel owner)
            {
                _owner = owner;
            }

            public virtual void widgetDisposed(DisposeEvent e)
            {
                // Detaches from every mapped control, including the label itself, then disposes
                // the listener container.
                Iterator iterator = _owner._ancestors.keySet().iterator();
                while (iterator.hasNext())
                {
                    Control control = (Control)iterator.next();
                    control.removeMouseTrackListener(_owner);
                    control.removeMouseListener(_owner);
                }
                _owner._selectionListeners.dispose();
            }
        }

        internal class ClickableLabelFocusListener : FocusListener
        {
            private readonly ClickableLabel _owner;

            internal ClickableLabelFocusListener(ClickableLabel owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Focus reuses the image swap without touching _isHover or the cursor.
            /// </summary>
            public virtual void focusLost(FocusEvent e)
            {
                _owner.onHoverEnd();
            }

            public virtual void focusGained(FocusEvent e)
            {
                _owner.onHoverStart();
            }
        }

        internal class ClickableLabelAccessibleListener : AccessibleAdapter
        {
            private readonly ClickableLabel _owner;

            internal ClickableLabelAccessibleListener(ClickableLabel owner)
            {
                _owner = owner;
            }

            public override void getName(AccessibleEvent e)
            {
                e.result = JTextUtil.valOrDefault(_owner.getText(), _owner.getToolTipText());
            }
        }

        internal class ClickableLabelRunnable : java.lang.Runnable
        {
            private readonly ClickableLabel _owner;

            internal ClickableLabelRunnable(ClickableLabel owner)
            {
                _owner = owner;
            }

            public virtual void run()
            {
                // getLocation is relative to the parent, so listeners receive that point as x and
                // y.
                _owner.click(_owner.getLocation());
            }
        }
    }
}
