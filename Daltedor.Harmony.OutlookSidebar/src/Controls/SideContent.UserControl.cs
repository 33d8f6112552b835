/*
 * A double-buffered control that paints a vertical list of drawables, either images or a rotated
 * text label. Items added with bottom false stack downward from the top, and bottom items stack
 * from a lower anchor. The running heights kept by Add and Reset decide where that anchor lies.
 * Each paint passes the client width to every item and asks it to draw. When DynamicToolTipText is
 * set, whether items fit switches the tooltip on or off.
 */
namespace Daltedor.Harmony.OutlookSidebar.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Daltedor.Native;
    using System.Resources;
    using Daltedor.Harmony.OutlookSidebar.Properties;
    using Daltedor.Utils;
    using System.Drawing.Drawing2D;
    using com.daltedor.utils;
    using System.Linq;

    public class SideContent : UserControl
    {
        // dynamic
        List<SideDrawable> _drawables;

        private ToolTip _toolTip;

        // fixed
        private int _topHeight = 0;
        /// <summary>
        /// Minimum gap between the top stack and the bottom stack, one system icon size.
        /// </summary>
        private int _partsMarging = 0;
        /// <summary>
        /// Height reserved at the bottom: half an icon of spare space plus the total height of
        /// every bottom item.
        /// </summary>
        private int _bottomHeight = 0;
        private string _toolTipText;
        private int _iconSize = 0;

        private string _dynamicToolTipText;

        private IContainer components = null;

        public string DynamicToolTipText { get => _dynamicToolTipText; set => _dynamicToolTipText = value; }

        public SideContent()
        {

            _iconSize = Win32.GetSystemMetrics(Win32.SM.CXICON);

            this.DoubleBuffered = true;

            InitializeComponent();

            _drawables = new List<SideDrawable>();
            this.Paint += new PaintEventHandler(SideContent_Paint);

            _toolTip = null;
            _partsMarging = _iconSize;
            _bottomHeight = _iconSize / 2;
            DynamicToolTipText = string.Empty;
        }

        public String ToolTipText
        {
            get
            {
                return _toolTipText;
            }

            set
            {
                _toolTipText = value;
                // An empty or null value disposes the tooltip. Otherwise it is created once and
                // the text is attached to both this control and its parent.
                if (!CultureUtils.NotEmpty(_toolTipText))
                {
                    if (_toolTip != null)
                    {
                        // no tooltip when there is no tool tip
                        _toolTip.Dispose();
                        _toolTip = null;
                    }
                }
                else
                {
                    if (_toolTip == null)
                    {
                        _toolTip = new ToolTip();
                        _toolTip.AutoPopDelay = 5000;
                        _toolTip.InitialDelay = 1000;
                        _toolTip.ReshowDelay = 500;
                        _toolTip.ShowAlways = true;
                    }

                    _toolTip.SetToolTip(this, _toolTipText);
                    _toolTip.SetToolTip(Parent, _toolTipText);

                }
            }
        }

        /// <summary>
        /// Start of the bottom stack, never closer than _partsMarging below the top stack. With a
        /// 32 px icon, 600 px client height, _bottomHeight 80 and _topHeight 100, max(520, 132) =
        /// 520. With _topHeight 550 it becomes 582, and bottom items may no longer fit.
        /// </summary>
        private int ButtomPos => Math.Max(this.ClientRectangle.Height - _bottomHeight, _topHeight + _partsMarging);

        void SideContent_Paint(object sender, PaintEventArgs e)
        {
            int ypos = ButtomPos;
            int ypos2 = 0;
            foreach (SideDrawable s in _drawables)
            {
                // Set on every paint so items re-center after a resize.
                s.setWidth(this.ClientRectangle.Width);

                int vpos;
                if (s.Bottom)
                {
                    vpos = ypos;
                    ypos += s.TotalHeight;
                }
                else
                {
                    vpos = ypos2;
                    ypos2 += s.TotalHeight;
                }

                // The canvas height passed is the full control height, not the client rectangle.
                bool drawn = s.draw(e.Graphics, vpos, this.Height);

                if (CultureUtils.NotEmpty(DynamicToolTipText))
                    ToolTipText = drawn ? null : DynamicToolTipText;
            }
        }

        public void Reset()
        {
            _topHeight = 0;
            _bottomHeight = _iconSize / 2;
            _drawables.Clear();
        }

        public void Add(Image image, int topMargin, bool bottom)
        {
            // -1 selects a default margin of one system icon size.
            if (topMargin == -1)
                topMargin = _iconSize;

            Rectangle rect = new Rectangle((this.Width - _iconSize) / 2, 0, _iconSize, _iconSize);
            // Width is one icon size and height keeps the image aspect: a 64x32 image with a 32 px
            // icon gives 32 * 32 / 64 = 16.
            rect.Height = image.Height * rect.Width / image.Width;

            ImageData s = new ImageData(image, rect, topMargin, bottom);

            _drawables.Add(s);

            if (bottom)
                _bottomHeight += s.TotalHeight;
            else
                _topHeight += s.TotalHeight;
        }

        public void Add(string text, Image img, int width)
        {
            // Clears everything first, so a text label replaces all earlier items and stands alone
            // at the top.
            Reset();

            // Top 0 gives the label a zero margin, so its total height equals the height it
            // computes from its text.
            var s = new FancyLabel(img, text, 0, width, this.Height);
            _drawables.Add(s);
            _topHeight += s.TotalHeight;
        }

        protected override void WndProc(ref Message m)
        {
            // When the helper reports the cursor message as handled, base processing is skipped.
            if (Win32Utils.HandleSetCursor(ref m, (int)Win32.IDC.HAND))
                return;
            
            base.WndProc(ref m);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && _toolTip != null)
            {
                _toolTip.Dispose();
                _toolTip = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
