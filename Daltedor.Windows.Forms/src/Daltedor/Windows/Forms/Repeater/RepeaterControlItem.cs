/*
 * Hosts one item of a RepeaterControl as a Panel, draws a header strip and a separator line in the
 * window's non-client area, and routes mouse input from child controls back to the repeater and
 * the item template. WndProc is the hub. It claims all keys on WM_GETDLGCODE and turns
 * WM_PARENTNOTIFY clicks from children into selection, template click, double-click or
 * ChildMouseDown handling. Only when the parent is a RepeaterControl does it also handle the
 * non-client size, hit-test and paint messages. Focus, enabled and Editing changes call
 * InvalidateNC so the header is redrawn with the current highlight and image. Hover over children
 * is recorded by MouseEnter/MouseLeave flags that a 100 ms timer polls and forwards to the first
 * child as the template.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Daltedor.Native;
using Daltedor.Windows.Forms.Utils;
using Daltedor.Windows.Forms.Repeater.Design;
using log4net;
using System.Reflection;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// Represents an item in the repeater control.
    /// </summary>
    /// <remarks>
    /// The RepeaterControlItem class represents a single item in the repeater control.
    /// The items in the repeater are commonly constructed from an <see cref="IRepeaterControlItemTemplate"/> instance.
    /// </remarks>
    [ToolboxItem(false)]
    [Designer(typeof(Daltedor.Windows.Forms.Repeater.Design.RepeaterControlItemDesigner))]
    [RepeaterControlSRDescription("DescriptionRepeaterControlItem")]
    [Docking(DockingBehavior.Never)]
    public class RepeaterControlItem : Panel
    {
        /// <summary>
        /// Logger for this class; used for key and window-activation debug output.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Key under which ChildMouseDown handlers are stored in the inherited Events list.
        /// </summary>
        private static readonly object EVENT_CHILDMOUSEDOWN = new object();

        /// <summary>
        /// Answering WM_GETDLGCODE with DLGC_WANTALLKEYS tells the dialog manager to pass all
        /// keyboard input to the item instead of using it for navigation.
        /// </summary>
        private const int WM_GETDLGCODE = 0x0087;
        private const int DLGC_WANTALLKEYS = 0x0004;

        /// <summary>
        /// Raised for left or right clicks on child controls that WndProc does not treat as a
        /// double-click.
        /// </summary>
        public event MouseEventHandler ChildMouseDown
        {
            add { Events.AddHandler(EVENT_CHILDMOUSEDOWN, value); }
            remove { Events.RemoveHandler(EVENT_CHILDMOUSEDOWN, value); }
        }

        /// <summary>
        /// While true, the current item's header shows the dirty image instead of the selector.
        /// </summary>
        private bool m_Editing;
        private bool m_IsDirty;
        private bool m_IsInvalid;
        private int m_ItemIndex;
        /// <summary>
        /// Set only through the internal constructor; when present, SetBoundsCore writes this
        /// item's requested size into that repeater's ItemSize.
        /// </summary>
        private readonly RepeaterControl m_ParentOfTemplate;
		private bool m_UpdateAppearanceNeeded;
        /// <summary>
        /// Time of the last left click on a child; MinValue ensures the first click can never count
        /// as the second half of a double-click.
        /// </summary>
        private DateTime _lastMouseDown = DateTime.MinValue;
        /// <summary>
        /// Blocks a nested double-click from starting while the template's HandleDoubleClick is
        /// still running.
        /// </summary>
        private bool _handlingDoubleClick;
        /// <summary>
        /// Polls the hover flags every 100 ms; it is enabled only once a child is added outside
        /// design mode.
        /// </summary>
        private Timer _timer = new Timer { Interval = 100, Enabled = false };
        /// <summary>
        /// Current hover state from child enter/leave events; _mouseWasOver holds the last state
        /// reported to the template, and the tick compares the two.
        /// </summary>
        private bool _mouseOver;
        private bool _mouseWasOver;

        /// <summary>
        /// Initializes a new RepeaterControlItem.
        /// </summary>
        public RepeaterControlItem()
        {
            SetItemStyles();
        }

        /// <summary>
        /// Creates a new instance of the RepeaterControlItem specifying the repeater control.
        /// </summary>
        /// <param name="repeater">
        /// The <see cref="RepeaterControl"/> class that owns this template.
        /// </param>
        internal RepeaterControlItem(RepeaterControl repeater)
        {
            m_ParentOfTemplate = repeater;
            SetItemStyles();
        }

        /// <summary>
        /// Uses the repeater's selection colour only while the item is both current and focused;
        /// otherwise the header blends with the item's BackColor.
        /// </summary>
        private Color GetHeaderBackColor()
        {
            if (IsHeaderHighlight())
            {
                return ParentRepeaterControl.SelectionColor;
            }

            return BackColor;
        }

        /// <summary>
        /// White on the selection colour when highlighted, black otherwise; PaintHeader recolours
        /// the image's black pixels with this value.
        /// </summary>
        private Color GetHeaderForeColor()
        {
            if (IsHeaderHighlight())
            {
                return Color.White;
            }

            return Color.Black;
        }

        /// <summary>
        /// In design mode the selector is always shown. At run time only the current item gets an
        /// image, the dirty one while editing. Other items get null, so only the 3D box is drawn.
        /// </summary>
        private Image GetHeaderImage()
        {
            if (DesignMode)
            {
                return RepeaterControlSR.GetImage("RepeaterControlImageItemSelector");
            }

            if (ParentRepeaterControl.CurrentItem == this)
            {
                if (m_Editing)
                {
                    return RepeaterControlSR.GetImage("RepeaterControlImageItemDirty");
                }

                return RepeaterControlSR.GetImage("RepeaterControlImageItemSelector");
            }

            return null;
        }

        /// <summary>
        /// For Vertical layout this is a full-height strip on the left edge, or on the right edge
        /// with RightToLeft. For Horizontal it is a full-width strip along the top. Any other
        /// layout gives Rectangle.Empty. Example: a 200x40 rect, ItemHeaderSize 20, vertical,
        /// RightToLeft gives (180, 0, 20, 40).
        /// </summary>
        private Rectangle GetHeaderRectangle(Win32NativeMethods.RECT rect)
        {
            int size = GetHeaderSize(rect);
            Rectangle rectangle = Rectangle.Empty;

            if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Vertical)
            {
                if (ParentRepeaterControl.RightToLeft == RightToLeft.No)
                {
                    return new Rectangle(rect.left, rect.top, size, RectNativeHeight(rect));
                }
                return new Rectangle(rect.right - size, rect.top, size, RectNativeHeight(rect));
            }
            else if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Horizontal)
            {
                rectangle = new Rectangle(rect.left, rect.top, RectNativeWidth(rect), size);
            }
            return rectangle;
        }

        /// <summary>
        /// Clamps ItemHeaderSize to the rectangle's width in vertical layout or its height in
        /// horizontal layout. The result is zero when the header is hidden or the layout is
        /// neither. Example: ItemHeaderSize 20 with a 12-pixel-wide rect gives 12.
        /// </summary>
        private int GetHeaderSize(Win32NativeMethods.RECT rect)
        {
            int size = 0;

            if (ParentRepeaterControl.ItemHeaderVisible)
            {
                if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Vertical)
                {
                    return Math.Min(ParentRepeaterControl.ItemHeaderSize, RectNativeWidth(rect));
                }
                else if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Horizontal)
                {
                    size = Math.Min(ParentRepeaterControl.ItemHeaderSize, RectNativeHeight(rect));
                }
            }

            return size;
        }

        /// <summary>
        /// Reads the proposed window rectangle that WM_NCCALCSIZE points to through LParam, runs it
        /// through the reserve helpers, and writes it back into the same memory, where Windows
        /// reads the client area from.
        /// </summary>
        private void Handle_WM_NCCalcSize(ref Message m)
        {
            Win32NativeMethods.RECT rect = Win32.PtrToStructure<Win32NativeMethods.RECT>(m.LParam);
            ReserveHeaderArea(rect);
            ReserveSeparatorArea(rect);
            ReserveFocusRectangleArea(rect);

            Marshal.StructureToPtr(rect, m.LParam, false);
        }

        /// <summary>
        /// A zero result after default processing (HTNOWHERE) becomes HTCLIENT, so points in the
        /// custom strips still count as client area and reach the control.
        /// </summary>
        private static void Handle_WM_NCHitTest(ref Message m)
        {
            if ((IntPtr)m.Result == IntPtr.Zero)
            {
                m.Result = (IntPtr)Win32NativeMethods.HTCLIENT;
            }
        }

        /// <summary>
        /// The window DC covers the whole window including the non-client area; a missing DC throws
        /// Win32Exception. The DC is released in the finally block even if painting throws.
        /// </summary>
        private void Handle_WM_NCPaint(ref Message m)
        {
            IntPtr hdcWindow = Win32NativeMethods.GetWindowDC(m.HWnd);
            if (hdcWindow == IntPtr.Zero)
            {
                throw new Win32Exception();
            }

            try
            {
                using (Graphics g = Graphics.FromHdcInternal(hdcWindow))
                {
                    // Window coordinates start at 0,0 and span the full control size, so header
                    // and separator are placed relative to the outer edge.
                    Win32NativeMethods.RECT rect = new Win32NativeMethods.RECT();
                    rect.left = 0;
                    rect.top = 0;
                    rect.right = Width;
                    rect.bottom = Height;

                    PaintHeader(g, rect);
                    PaintSeparator(g, rect);
                }
            }
            finally
            {
                Win32NativeMethods.ReleaseDC(m.HWnd, hdcWindow);
            }
        }

        internal void InvalidateNC()
        {
            // SWP_FRAMECHANGED with the no-move, no-size, no-z-order and no-activate flags only
            // makes Windows recalculate and repaint the frame, which redraws the header without
            // moving the window.
            Win32NativeMethods.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0,
                Win32NativeMethods.SWP_FRAMECHANGED |
                Win32NativeMethods.SWP_NOACTIVATE |
                Win32NativeMethods.SWP_NOMOVE |
                Win32NativeMethods.SWP_NOSIZE |
                Win32NativeMethods.SWP_NOZORDER);
        }

        private bool IsHeaderHighlight()
        {
            // Both conditions are needed, so an unfocused current item is drawn unhighlighted.
            return ParentRepeaterControl.CurrentItem == this && Focused;
        }

        /// <summary>
        /// Raises the <see cref="EnabledChanged"/> event.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            InvalidateNC();
        }

        /// <summary>
        /// Raises the <see cref="Control.GotFocus"/> event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is part of IsHeaderHighlight, so the header must be repainted when the item
            // gains or loses focus.
            InvalidateNC();
        }

        /// <summary>
        /// Raises the <see cref="Control.LostFocus"/> event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            InvalidateNC();
        }

        /// <inheritdoc/>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            Log.DebugFormat("RepeaterControlItem.OnPreviewKeyDown: {0}", e.KeyData);

            base.OnPreviewKeyDown(e);
            // Marking arrow keys as input keys delivers them to this control's key events instead
            // of letting them move focus.
            switch (e.KeyData)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    e.IsInputKey = true;
                    break;
            }
        }

        private void PaintHeader(Graphics g, Win32NativeMethods.RECT rect)
        {
            Rectangle headerRectangle = GetHeaderRectangle(rect);
            Color backColor = GetHeaderBackColor();
            Color foreColor = GetHeaderForeColor();

            // A zero-sized rectangle means the header is hidden or the layout is unsupported, so
            // nothing is drawn.
            if (headerRectangle.Width != 0 && headerRectangle.Height != 0)
            {
                using (Brush brush = new SolidBrush(backColor))
                    g.FillRectangle(brush, headerRectangle);

                ControlPaint.DrawBorder3D(g, headerRectangle);

                Image image = GetHeaderImage();
                // The image is drawn only when it fits entirely inside the header strip.
                if (image != null && headerRectangle.Width >= image.Width && headerRectangle.Height >= image.Height)
                {
                    // Vertical right-to-left mirrors the image horizontally; horizontal layout
                    // turns it 90 degrees to suit the top strip.
                    if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Vertical &&
                        ParentRepeaterControl.RightToLeft == RightToLeft.Yes)
                    {
                        image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    }
                    else if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Horizontal)
                    {
                        image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }

                    // Build a color map to replace any black pixels in the source image with the
                    // current fore color.
                    ColorMap[] colorMaps = new ColorMap[1];
                    colorMaps[0] = new ColorMap();
                    colorMaps[0].OldColor = Color.Black;
                    colorMaps[0].NewColor = foreColor;

                    using (ImageAttributes attributes = new ImageAttributes())
                    {
                        attributes.SetRemapTable(colorMaps, ColorAdjustType.Bitmap);
                        // Magenta pixels are keyed out as transparent, so the header colour shows
                        // through around the glyph.
                        attributes.SetColorKey(Color.Magenta, Color.Magenta, ColorAdjustType.Bitmap);

                        // Centres the image in the strip. Example: a 20x40 header at 0,0 with an
                        // 8x10 image draws at (6, 15).
                        Rectangle r = new Rectangle(
                            headerRectangle.Left + ((headerRectangle.Width - image.Width) / 2),
                            headerRectangle.Top + ((headerRectangle.Height - image.Height) / 2),
                            image.Width, image.Height);

                        g.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    }
                }

                ReserveHeaderArea(rect);
            }
        }

        private void PaintSeparator(Graphics g, Win32NativeMethods.RECT rect)
        {
            // Nothing is drawn for a window with zero width or height.
            if (RectNativeWidth(rect) != 0 && RectNativeHeight(rect) != 0)
            {
                using (Pen pen = new Pen(SystemColors.ControlDark))
                {
                    if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Vertical)
                    {
                        // Right and bottom are exclusive, so the last visible pixel is at minus
                        // one. Vertical items get a line along the bottom edge; horizontal items
                        // get one along the right edge, or the left edge with RightToLeft.
                        g.DrawLine(pen, rect.left, rect.bottom - 1, rect.right - 1, rect.bottom - 1);
                    }
                    else if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Horizontal)
                    {
                        if(ParentRepeaterControl.RightToLeft == RightToLeft.No)
                            g.DrawLine(pen, rect.right - 1, rect.top, rect.right - 1, rect.bottom - 1);
                        else
                            g.DrawLine(pen, rect.left, rect.top, rect.left, rect.bottom - 1);
                    }
                }

                ReserveSeparatorArea(rect);
            }
        }

        private static int RectNativeHeight(Win32NativeMethods.RECT rect)
        {
            // Clamps inverted rectangles to zero instead of returning a negative size.
            return Math.Max(rect.bottom - rect.top, 0);
        }

        private static int RectNativeWidth(Win32NativeMethods.RECT value)
        {
            return Math.Max(value.right - value.left, 0);
        }

        private void ReserveFocusRectangleArea(Win32NativeMethods.RECT rect)
        {
        }

        private void ReserveHeaderArea(Win32NativeMethods.RECT rect)
        {
            int headerSize = GetHeaderSize(rect);
            if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Vertical)
            {
                if (ParentRepeaterControl.RightToLeft == RightToLeft.No)
                {
                    Win32NativeMethods.RECT newRect = rect;
                    newRect.left += headerSize;
                }
                else
                {
                    Win32NativeMethods.RECT newRect = rect;
                    newRect.right -= headerSize;
                }
            }
            else if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Horizontal)
            {
                Win32NativeMethods.RECT newRect = rect;
                newRect.top += headerSize;
            }
        }

        private void ReserveSeparatorArea(Win32NativeMethods.RECT rect)
        {
            if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Vertical)
            {
                Win32NativeMethods.RECT newRect = rect;
                newRect.bottom -= Math.Min(1, RectNativeHeight(rect));
            }
            else if (ParentRepeaterControl.LayoutStyle == RepeaterControlLayoutStyles.Horizontal)
            {
                if (ParentRepeaterControl.RightToLeft == RightToLeft.No)
                {
                    Win32NativeMethods.RECT newRect = rect;
                    newRect.right -= Math.Min(1, RectNativeWidth(rect));
                }
                else
                {
                    Win32NativeMethods.RECT newRect = rect;
                    newRect.left += Math.Min(1, RectNativeWidth(rect));
                }
            }
        }

        /// <inheritdoc/>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // When this item is the template, its requested size, with negatives clamped to zero,
            // becomes the repeater's ItemSize.
            if (m_ParentOfTemplate != null)
            {
                Size size = new Size(Math.Max(width, 0), Math.Max(height, 0));
                m_ParentOfTemplate.ItemSize = size;
            }

            // Inside a repeater the requested width and height are replaced by ItemSize, so every
            // item keeps one size; x and y still apply.
            if (ParentRepeaterControl != null)
            {
                width = ParentRepeaterControl.ItemSize.Width;
                height = ParentRepeaterControl.ItemSize.Height;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        internal void SetDirtyState(bool value)
        {
            m_IsDirty = value;
        }

        /// <summary>
        /// IsCurrent compares this stored index with the repeater's CurrentItemIndex.
        /// </summary>
        internal void SetItemIndex(int value)
        {
            m_ItemIndex = value;
        }

        private void SetItemStyles()
        {
            AutoScroll = false;
            // TabStop lets the item take focus, which the header highlight depends on.
            TabStop = true;
        }

        /// <inheritdoc/>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // In the designer every message goes to the base unchanged, so no custom clicks, key
            // claims or non-client handling happen there.
            if (DesignMode)
            {
                base.WndProc(ref m);
                return;
            }

            // The time is taken before base processing, so the double-click interval does not
            // include time spent in base.WndProc.
            DateTime now = DateTime.Now;
            base.WndProc(ref m);

            if (m.Msg == WM_GETDLGCODE)
            {
                // Overwrites whatever the base returned for this message.
                m.Result = new IntPtr(DLGC_WANTALLKEYS);
                return;
            }
            // WM_PARENTNOTIFY reaches the item when a child control is clicked;
            // MouseHook.CreateEventArgs turns the message into MouseEventArgs.
            if (m.Msg == Win32NativeMethods.WM_PARENTNOTIFY && ParentRepeaterControl != null)
            {
                MouseEventArgs mouseEventArgs = MouseHook.CreateEventArgs(ref m);

                // Only left and right buttons are handled; other notifications fall through.
                if (mouseEventArgs.Button == MouseButtons.Left ||
                    mouseEventArgs.Button == MouseButtons.Right)
                {
                    // The repeater is selected before the template sees the click.
                    ParentRepeaterControl.Select();

                    IRepeaterControlItemTemplate itemTemplate =
                        ParentRepeaterControl.GetItemTemplate(this);

                    if (itemTemplate != null)
                    {
                        itemTemplate.HandleMouseClick(mouseEventArgs);
                    }

                    if (mouseEventArgs.Button == MouseButtons.Left)
                    {
                        TimeSpan elapsed = now - _lastMouseDown;

                        // A left click within DoubleClickTime of the previous left click is a
                        // double-click. Example: with 500 ms, a click 300 ms after the last one
                        // calls HandleDoubleClick, and one 700 ms after raises ChildMouseDown. A
                        // third quick click is measured against the second one and is again a
                        // double-click.
                        if (!_handlingDoubleClick && elapsed.TotalMilliseconds <= SystemInformation.DoubleClickTime)
                        {
                            // If no template is found, a quick second click raises nothing at all.
                            if (itemTemplate != null)
                            {
                                _handlingDoubleClick = true;
                                Log.DebugFormat("RepeaterControlItem.WndProc: Set actove window: {0}", GetTopLevelWindow());
                                Win32.SetActiveWindow(GetTopLevelWindow());
                                itemTemplate.HandleDoubleClick();
                                Win32.SetActiveWindow(GetTopLevelWindow());
                                _handlingDoubleClick = false;
                            }
                        }
                        else
                        {
                            InvokeChildMouseDown(mouseEventArgs);
                        }
                        // Updated after every left click, including one handled as a double-click.
                        _lastMouseDown = now;
                    }
                    else
                    {
                        // Right clicks always raise ChildMouseDown and never count toward a
                        // double-click.
                        InvokeChildMouseDown(mouseEventArgs);
                    }
                }
            }

            // The non-client handlers read the repeater's layout settings, so an item without a
            // repeater parent keeps default frame handling.
            if (ParentRepeaterControl == null)
                return;

            // These run after base.WndProc, so they change the results of default processing.
            if (m.Msg == Win32NativeMethods.WM_NCCALCSIZE)
            {
                Handle_WM_NCCalcSize(ref m);
            }

            if (m.Msg == Win32NativeMethods.WM_NCHITTEST)
            {
                Handle_WM_NCHitTest(ref m);
            }

            if (m.Msg == Win32NativeMethods.WM_NCPAINT)
            {
                Handle_WM_NCPaint(ref m);
            }
        }

        private IntPtr GetTopLevelWindow()
        {
            return Win32Utils.GetTopLevel(Handle);
        }

        internal bool Editing
        {
            get { return m_Editing; }
            // Setting true also marks the item dirty. Setting false leaves the dirty flag alone;
            // only SetDirtyState clears it. Either way the header is repainted to switch images.
            set
            {
                m_Editing = value;

                if (m_Editing)
                {
                    m_IsDirty = true;
                }

                InvalidateNC();
            }
        }

        /// <summary>
        /// Indicates whether the record is current.
        /// </summary>

        [
            RepeaterControlSRDescription("RepeaterControlItemPropIsCurrent")
        ,
            RepeaterControlSRCategory("CatData")
        ,
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ,
            Browsable(false)
        ]
        public bool IsCurrent
        {
            get
            {
                // False when the item is not inside a RepeaterControl.
                RepeaterControl repeaterControl = Parent as RepeaterControl;

                if (repeaterControl == null)
                    return false;

                return repeaterControl.CurrentItemIndex == ItemIndex;
            }
        }

        /// <summary>
        /// Indicates whether the record has been dirtied.
        /// </summary>
        [
            RepeaterControlSRDescription("RepeaterControlItemPropIsDirty")
        ,
            RepeaterControlSRCategory("CatData")
        ,
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ,
            Browsable(false)
        ]
        public bool IsDirty
        {
            get { return m_IsDirty; }
        }

        internal bool IsInvalid
        {
            get { return m_IsInvalid; }
            set { m_IsInvalid = value; }
        }

        /// <summary>
        /// Gets the index of the item in the list of items maintained by the repeater control.
        /// </summary>
        [
            RepeaterControlSRDescription("RepeaterControlItemPropItemIndex")
        ,
            RepeaterControlSRCategory("CatData")
        ,
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ,
            Browsable(false)
        ]
        public int ItemIndex
        {
            get { return m_ItemIndex; }
        }

        private RepeaterControl ParentRepeaterControl
        {
            get
            {
                // Returns null both when there is no parent and when the parent is not a
                // RepeaterControl.
                if (Parent != null && Parent is RepeaterControl)
                {
                    return (RepeaterControl)Parent;
                }
                return null;
            }
        }

        internal bool UpdateAppearanceNeeded
        {
            get { return m_UpdateAppearanceNeeded; }
            set { m_UpdateAppearanceNeeded = value; }
        }

        // Fires the ChildMouseDown event.
        private void InvokeChildMouseDown(MouseEventArgs e)
        {
            // The handler is read from Events at call time, so handlers added or removed up to
            // this point are honoured.
            MouseEventHandler eh = Events[EVENT_CHILDMOUSEDOWN] as MouseEventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Hooks the whole subtree that exists when the child is added; controls added to a child
        /// later are not hooked.
        /// </summary>
        private void AttachMouseEnterRecurse(Control control)
        {
            control.MouseEnter += Control_MouseEnter;
            control.MouseLeave += Control_MouseLeave;

            foreach (Control c in control.Controls)
                AttachMouseEnterRecurse(c);
        }

        private void DettachMouseEnterRecurse(Control control)
        {
            control.MouseEnter -= Control_MouseEnter;
            control.MouseLeave -= Control_MouseLeave;

            foreach (Control c in control.Controls)
                DettachMouseEnterRecurse(c);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!DesignMode)
            {
                // Subscribing only while the timer is disabled keeps Tick from being attached
                // twice when several children are added.
                if (!_timer.Enabled)
                {
                    _timer.Tick += _timer_Tick;
                    _timer.Enabled = true;
                }
                // Hover polling and child hooks are skipped in design mode.
                AttachMouseEnterRecurse(e.Control);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is unhooked, stopped and disposed before the base releases the control.
            _timer.Tick -= _timer_Tick;
            _timer.Enabled = false;
            _timer.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (!DesignMode)
            {
                // Removing any child stops polling until another child is added, even if other
                // children remain.
                if (_timer.Enabled)
                {
                    _timer.Tick -= _timer_Tick;
                    _timer.Enabled = false;
                }
                DettachMouseEnterRecurse(e.Control);
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Reports only changes, and treats Controls[0] as the template. Example: a child's
            // MouseEnter sets _mouseOver true, and the next tick calls HandleMouseEnter once and
            // records it. Moving between two children within 100 ms sets false then true, so the
            // tick sees no change and reports nothing.
            if (_mouseOver != _mouseWasOver && Controls.Count > 0)
            {
                if (_mouseOver)
                    ((IRepeaterControlItemTemplate)Controls[0]).HandleMouseEnter();
                else
                    ((IRepeaterControlItemTemplate)Controls[0]).HandleMouseLeave();
                _mouseWasOver = _mouseOver;
            }
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            // Leaving any hooked control only clears the flag; the template hears about it on the
            // next tick.
            _mouseOver = false;
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            _mouseOver = true;
        }
    }
}
