/*
 * Draws one image at a fixed size, centered in the sidebar width and placed at a position given by
 * the caller plus its top margin. It draws only when the image's bottom fits the canvas.
 */
namespace Daltedor.Harmony.OutlookSidebar.Controls
{
    using System.Drawing;
    using com.daltedor.utils;

    class ImageData : SideDrawable
    {
        private Image _image;
        private Rectangle _pos;

        public ImageData(Image img, Rectangle rect, int topMargin, bool bottom)
            : base(rect.Height, topMargin)
        {
            Bottom = bottom;
            _image = img;
            _pos = rect;
            TopMargin = topMargin;
        }

        public override bool draw(Graphics g, int vpos, int canvasHeight)
        {
            var rect = _pos;
            rect.Y = vpos + TopMargin;

            // Returns false without drawing on overflow, which SideContent uses to switch its
            // tooltip on.
            if (rect.Bottom <= canvasHeight)
            {
                g.DrawImage(_image, rect);
                return true;
            }

            return false;
        }

        public override void setWidth(int w)
        {
            _pos.X = (w - _pos.Width) / 2;
        }
    }
}
