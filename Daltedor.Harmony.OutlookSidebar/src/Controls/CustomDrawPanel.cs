/*
 * A user control that paints its own background and optional border. OnPaint fills the body with
 * the brush from the overridable GetBrush and then draws the border. It calls the base last, so
 * Paint subscribers draw on top. Subclasses change the painting through GetBrush,
 * GetBorderRectangle, PaintBody, PaintBorder and ApplyRightToLeft.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Daltedor.Harmony.OutlookSidebar.Controls
{
    [ToolboxItem(false)]
    public class CustomDrawPanel : UserControl
    {
        private Color backColorEnd;
        private Color customBorderColor;
        private BorderStyle customBorderStyle;
        private float gradientAngle;

        /// <summary>
        /// The defaults are no border, a gradient angle of 90, and no end colour so the body is
        /// solid. The background comes from the application theme.
        /// </summary>
        public CustomDrawPanel()
        {
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            CustomBorderStyle = BorderStyle.None;
            GradientAngle = 90;
            CustomBorderColor = Color.Empty;
            BackColorEnd = Color.Empty;
            BackColor = com.daltedor.utils.ui.ThemeUtils.GetAppBgColor();
        }

        /// <summary>
        /// When this is true and BiDiForm reports right-to-left, CreateParams adds extra extended
        /// style bits. Subclasses return false to opt out.
        /// </summary>
        protected virtual bool ApplyRightToLeft
        {
            get { return true; }
        }

        public Color BackColorEnd
        {
            get { return backColorEnd; }
            set { backColorEnd = value; }
        }

        public Color CustomBorderColor
        {
            get { return customBorderColor; }
            set { customBorderColor = value; }
        }

        public BorderStyle CustomBorderStyle
        {
            get { return customBorderStyle; }
            set { customBorderStyle = value; }
        }

        public float GradientAngle
        {
            get { return gradientAngle; }
            set { gradientAngle = value; }
        }

        /// <summary>
        /// Covers the whole control in client coordinates, from (0,0) at the control's size.
        /// </summary>
        protected virtual Rectangle GetBorderRectangle()
        {
            return new Rectangle(new Point(0, 0), Bounds.Size);
        }

        /// <summary>
        /// WinForms reads this when the window handle is created, so a later change to the
        /// right-to-left setting has no effect until the handle is recreated.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                if (ApplyRightToLeft && Daltedor.Utils.BiDiForm.IsRightToLeft)
                    p.ExStyle |= 0x00500000;
                return p;
            }
        }

        /// <summary>
        /// A gradient is used only when BackColorEnd is set and differs from BackColor. The
        /// gradient spans Bounds at GradientAngle, and the caller owns and disposes the brush.
        /// </summary>
        protected virtual Brush GetBrush()
        {
            if (BackColorEnd != BackColor && BackColorEnd != Color.Empty)
            {
                return new System.Drawing.Drawing2D.LinearGradientBrush(Bounds, BackColor, BackColorEnd, GradientAngle);
            }
            else
                return new SolidBrush(BackColor);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Double buffering and painting only in WM_PAINT reduce flicker. UserPaint routes
            // painting through OnPaint, and ResizeRedraw repaints the whole control after a
            // resize.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintBody(e);
            PaintBorder(e);
            base.OnPaint(e);
        }

        protected virtual void PaintBody(PaintEventArgs e)
        {
            using (Brush b = GetBrush())
            {
                e.Graphics.FillRectangle(b, DisplayRectangle);
            }
        }

        protected virtual void PaintBorder(PaintEventArgs e)
        {
            // No border is drawn unless both a colour and a style other than None are set.
            if (CustomBorderColor == Color.Empty || CustomBorderStyle == BorderStyle.None) { }
            else
            {
                Rectangle r = GetBorderRectangle();
                ControlPaint.DrawBorder(e.Graphics, r, CustomBorderColor, ButtonBorderStyle.Solid);
                if (CustomBorderStyle != BorderStyle.Fixed3D)
                { return; }
                // For Fixed3D, a second border 1 pixel smaller is drawn in the theme border colour
                // on the left and top edges only. For a 100x30 control this inner rectangle is
                // 99x29.
                r.Width -= 1;
                r.Height -= 1;
                Color c = Sidebar.Theme.Border;
                ControlPaint.DrawBorder(e.Graphics, r, c, 1, ButtonBorderStyle.Solid, c, 1, ButtonBorderStyle.Solid, Color.Transparent, 1, ButtonBorderStyle.Solid, Color.Transparent, 1, ButtonBorderStyle.Solid);
            }
        }
    }
}
