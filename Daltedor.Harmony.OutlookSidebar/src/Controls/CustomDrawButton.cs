/*
 * A panel painted as a button that tracks the mouse in a small state machine and repaints on each
 * change. The mouse handlers move _mouseState and call Invalidate, and GetBrush and OnPaint then
 * read that state. With EnabledImage set, the body keeps the base background and a bitmap chosen
 * for the state is drawn centred. Without it, the Down and Over colours replace the background and
 * Text is drawn instead.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Daltedor.Harmony.OutlookSidebar.Controls
{
    public class CustomDrawButton : CustomDrawPanel
    {
        
        private enum MouseState { None, Down, Over, Click };

        #region Definitions
        /// <summary>
        /// Entering gives Over and leaving gives None. A press gives Down only from Over, and a
        /// release returns Down to Over.
        /// </summary>
        private MouseState _mouseState;

        private Bitmap enabledImage;
        private Bitmap disabledImage;
        private Bitmap hoverImage;
        private Bitmap clickImage;
        /// <summary>
        /// Each Down and Over pair gives a solid fill when its End value is Empty or equal to its
        /// start, and a gradient at GradientAngle otherwise.
        /// </summary>
        private Color downBackColorEnd;
        private Color downBackColor;
        private Color overBackColor;
        private Color overBackColorEnd;
        #endregion


        #region public properties
        public Bitmap EnabledImage
        {
            get { return enabledImage; }
            set { enabledImage = value; }
        }

        public Bitmap DisabledImage
        {
            get { return disabledImage; }
            set { disabledImage = value; }
        }

        public Bitmap HoverImage
        {
            get { return hoverImage; }
            set { hoverImage = value; }
        }

        public Bitmap ClickImage
        {
            get { return clickImage; }
            set { clickImage = value; }
        }

        public Color DownBackColorEnd
        {
            get { return downBackColorEnd; }
            set { downBackColorEnd = value; }
        }

        public Color DownBackColor
        {
            get { return downBackColor; }
            set { downBackColor = value; }
        }

        public Color OverBackColor
        {
            get { return overBackColor; }
            set { overBackColor = value; }
        }

        public Color OverBackColorEnd
        {
            get { return overBackColorEnd; }
            set { overBackColorEnd = value; }
        }


        #endregion

        /// <summary>
        /// Returning false keeps the button out of the extra right-to-left window style that
        /// CustomDrawPanel adds.
        /// </summary>
        protected override bool ApplyRightToLeft
        {
            get
            {
                return false;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _mouseState = MouseState.Over;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseState = MouseState.None;
            Invalidate();
        }

        /// <summary>
        /// A press counts only while the pointer is over the button, so a press in the None state
        /// leaves the state unchanged.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_mouseState == MouseState.Over)
            {
                _mouseState = MouseState.Down;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// If the pointer left while pressed, OnMouseLeave has already reset the state to None, so
        /// the release changes nothing here.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_mouseState == MouseState.Down)
            {
                _mouseState = MouseState.Over;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// The state colours apply only to text buttons. Image buttons, and states whose start
        /// colour is Empty, use the panel's background brush. PaintBody disposes the returned
        /// brush.
        /// </summary>
        protected override Brush GetBrush()
        {
            if (EnabledImage == null)
            {
                if (_mouseState == MouseState.Down
                    && DownBackColor != Color.Empty)
                {
                    if (DownBackColor != DownBackColorEnd
                        && DownBackColorEnd != Color.Empty)
                    {
                        return new System.Drawing.Drawing2D.LinearGradientBrush(Bounds, DownBackColor, DownBackColorEnd, GradientAngle);
                    }
                    else
                        return new SolidBrush(DownBackColor);
                }
                else if (_mouseState == MouseState.Over
                    && OverBackColor != Color.Empty)
                {
                    if (OverBackColor != OverBackColorEnd
                        && OverBackColorEnd != Color.Empty)
                    {
                        return new System.Drawing.Drawing2D.LinearGradientBrush(Bounds, OverBackColor, OverBackColorEnd, GradientAngle);
                    }
                    else
                        return new SolidBrush(OverBackColor);
                }
            }
            return base.GetBrush();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.EnabledImage != null)
            {
                // When enabled, Over picks HoverImage, Down picks ClickImage and any other state
                // picks EnabledImage. When disabled, DisabledImage is picked.
                Bitmap buttonImage = Enabled ?
                (_mouseState == MouseState.Over) ? this.HoverImage :
                    (_mouseState == MouseState.Down) ? this.ClickImage :
                    this.EnabledImage :
                this.DisabledImage;

                // A null state image falls back to EnabledImage, which is non-null here. For
                // example, Width 40, an image 24 wide and Padding.Left 2 give x = (40 - 24) / 2 +
                // 2 = 10.
                buttonImage = buttonImage ?? this.EnabledImage;
                e.Graphics.DrawImage(buttonImage, (Width - buttonImage.Width)/2 + Padding.Left, (Height - buttonImage.Height)/2 + Padding.Top);
            }
            else
                TextRenderer.DrawText(e.Graphics, Text, Font, DisplayRectangle, ForeColor);
        }
    }
}
