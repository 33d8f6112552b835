/*
 * Three small WinForms pieces for a tip popup: a button drawn as an X, a round image control, and
 * a style object that holds colors and fonts. CloseButton and TipIcon both work inside the largest
 * square centered in their client area. The button draws an X in that square and thickens its
 * strokes while the pointer is over it. The icon clips itself to a circle in that square whenever
 * it is resized. InfoTipStyle sets all its values once in its constructor, from the theme query
 * and the slick flag, and shares no state with the two controls.
 */
namespace Daltedor.Utils
{
    using com.daltedor.utils.ui;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    internal class CloseButton : Button
    {
        /// <summary>
        /// Set by the enter and leave handlers wired in the constructor; OnPaint reads it to choose
        /// the stroke width.
        /// </summary>
        private bool _hasMouse = false;
        public CloseButton()
        {
            this.MouseEnter += (s, e) => {
                _hasMouse = true;
                // Refresh repaints at once, so the stroke width changes as soon as the pointer
                // crosses the edge.
                this.Refresh();
            };
            this.MouseLeave += (s, e) => {
                _hasMouse = false;
                this.Refresh();
            };
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush backBrush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
            }
            // Trims the client area to a centered square; for example, a 30x20 button gives X =
            // (30-20)/2 = 5 and Width = 20.
            var rect = this.ClientRectangle;
            if (rect.Width > rect.Height) { 
                rect.X = (rect.Width - rect.Height) / 2;
                rect.Width = rect.Height;
            }
            else if (rect.Height > rect.Width)
            {
                rect.Y = (rect.Height - rect.Width) / 2;
                rect.Height = rect.Width;
            }
            // Pulls each edge in by one pixel so the ends of the strokes stay inside the button.
            rect.Inflate(-1, -1);
            float lineAddition = 1f;
            // The stroke width is 1 normally and 2 while the pointer is over the button.
            if (_hasMouse) lineAddition *= 2;
            using (Pen pen = new Pen(this.ForeColor, lineAddition))
            {
                e.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                e.Graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Top);
            }
        }
        private void OnMouseHover(object s, EventArgs e) {
            _hasMouse = true;
            Refresh();
        }
        private void OnMouseLeave(object s, EventArgs e) {
            _hasMouse = false;
            Refresh();
        }
    }
    internal class TipIcon : Control
    {
        private Image _image;
        public TipIcon() {
            this.Resize += (s, e) => {
                // A new Region is built on every resize, so the previous one is disposed before it
                // is replaced.
                if (Region != null) Region.Dispose();
                var path = new GraphicsPath();
                var rect = ClientRectangle;
                if (rect.Width > rect.Height)
                {
                    rect.X = (rect.Width - rect.Height) / 2;
                    rect.Width = rect.Height;
                }
                else if (rect.Height > rect.Width)
                {
                    rect.Y = (rect.Height - rect.Width) / 2;
                    rect.Height = rect.Width;
                }
                // Within the centered square the ellipse is a circle; the Region clips painting
                // and mouse hits to it.
                path.AddEllipse(rect.Left, rect.Top, rect.Width, rect.Height);
                Region = new Region(path);
                // The path is only needed to build the Region and is disposed right after.
                path.Dispose();
            };
            _image = null;
        }

        public Image Image 
        {
            get { return _image; }
            set { _image = value; }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush backBrush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
            }
            if (this.Image != null)
                e.Graphics.DrawImage(this.Image, this.ClientRectangle);
        }
        private void OnResize(object sender, EventArgs e)
        {
            if (Region != null) Region.Dispose();
            var path = new GraphicsPath();
            var rect = ClientRectangle;
            if (rect.Width > rect.Height)
            {
                rect.X = (rect.Width - rect.Height) / 2;
                rect.Width = rect.Height;
            }
            else if (rect.Height > rect.Width)
            {
                rect.Y = (rect.Height - rect.Width) / 2;
                rect.Height = rect.Width;
            }
            path.AddEllipse(rect.Left, rect.Top, rect.Width, rect.Height);
            Region = new Region(path);
        }
    }
    internal class InfoTipStyle
    {
        private Color _back;
        private Color _fore;
        private Color _checktext;
        private Font _titleFont;
        private Font _bodyFont;
        private Font _linkFont;
        private Color _buttonBack;
        private Color _buttonFore;
        public InfoTipStyle(bool slick)
        {
            // Dark mode and high contrast both use the dark palette; only light mode uses the
            // second branch.
            if (ThemeUtils.IsDarkMode() || ThemeUtils.IsHighContrast())
            {
                this._back = slick ? Color.FromArgb(29, 50, 70) : Color.Black;
                this._checktext = slick ? Color.FromArgb(229, 229, 230) : Color.White;
                this._fore = Color.White;
            }
            else
            {
                this._back = slick ? Color.FromArgb(209, 230, 250) : Color.FromArgb(50, 121, 209);
                this._checktext = slick ? Color.FromArgb(92, 94, 96) : Color.White;
                this._fore = slick ? Color.Black : Color.White;
            }

            // Each instance creates its own Font objects, and the properties return those same
            // objects.
            this._titleFont = new Font("Segoe UI Semibold", slick ? 11f : 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._bodyFont = new Font("Segoe UI", slick ? 9f : 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            // The link font is the body font with an underline, so its size follows the slick flag
            // too.
            this._linkFont = new Font(_bodyFont, FontStyle.Underline);

            // Without slick, the button swaps the tip colors; for example, in light mode it has a
            // white background with blue text.
            this._buttonBack = slick ? Color.FromArgb(23, 132, 232) : _fore;
            this._buttonFore = slick ? Color.White : _back;
        }

        /// <summary>
        /// The setters only replace the stored value, so changing Background or Foreground later
        /// does not update the button colors derived from them in the constructor.
        /// </summary>
        public Color Background
        {
            get { return _back; }
            set { _back = value; }
        }
        public Color Foreground
        {
            get { return _fore; }
            set { _fore = value; }
        }
        public Color CheckTextColor 
        {
            get { return _checktext; }
            set { _checktext = value; }
        }
        public Font FontTitle
        {
            get { return _titleFont; }
            set { _titleFont = value; }
        }
        public Font FontBody
        {
            get { return _bodyFont; }
            set { _bodyFont = value; }
        }
        public Font FontLink
        {
            get { return _linkFont; }
            set { _linkFont = value; }
        }
        public Color ButtonBackground
        {
            get { return _buttonBack; }
            set { _buttonBack = value; }
        }
        public Color ButtonForeground
        {
            get { return _buttonFore; }
            set { _buttonFore = value; }
        }
    }
}
