/*
 * Renders a text label turned to run top to bottom into a tall cached bitmap, which draw copies
 * onto the sidebar. The label can have an icon above it and a rounded border around the text. The
 * constructor estimates Height from the measured text so the hosting layout can stack it.
 * makeImage builds the bitmap on the first draw and replaces the bounds height with the border's
 * real bottom. When the whole label does not fit the canvas, draw shows only the icon, scaled to
 * the label width, and returns false.
 */
namespace Daltedor.Harmony.OutlookSidebar.Controls
{
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using System.Drawing.Drawing2D;

    using Daltedor.Native;
    using Daltedor.Utils;
    using com.daltedor.utils;
    using com.daltedor.utils.ui;

    class FancyLabel : SideDrawable
    {
        /// <summary>
        /// Bitmap height in unscaled pixels before UIUtil.scale. Only the part down to the border's
        /// bottom is tested against the canvas.
        /// </summary>
        private const int ImageHeight = 1000;

        private Rectangle _bounds;
        private int _imageWidth;
        private string _text;
        private float _angle;
        private bool _border;
        private Image _image;
        private Padding _padding;

        private Color _foreColor;
        private Font _font;

        /// <summary>
        /// Cached rendering made by makeImage, where null means it is rebuilt on the next draw. It
        /// is separate from Image, which is the icon passed in.
        /// </summary>
        private Image _Image = null;
        private Rectangle Bounds
        {
            get => _bounds;
            set
            {
                // Only a height change discards the cache. Width changes just move where the
                // cached bitmap is centered.
                var changed = (_bounds.Height != value.Height);
                _bounds = value;
                if (_Image != null && changed)
                {
                    _Image.Dispose();
                    _Image = null;
                }
            }
        }

        public FancyLabel(Image img, string text, int top, int width, int height)
            : base(height, top)
        {
            Text = text;
            Angle = 90;
            Border = true;
            Padding = new Padding(UIUtil.scale(5), UIUtil.scale(25), UIUtil.scale(5), UIUtil.scale(25));
            Bounds = new Rectangle(0, top, width, height);
            ForeColor = Color.FromArgb(128, 128, 128);
            // _font is still null here, so the fallback font is the one used.
            Font = Font ?? new Font("Segoe UI", 14);
            _imageWidth = width;
            Image = img;

            // recalculate height
            Size size = TextRenderer.MeasureText(Text, Font);
            // Overrides the height passed to the base constructor. At unit scaling, text 100 px
            // wide, padding 5 on each side and width 48 give 100 + 4 + 5 + 5 + 24 = 138. The text
            // width becomes vertical extent once rotated, and width / 2 matches the icon offset
            // used in makeImage.
            Height = size.Width + 4 + Padding.Left + Padding.Right + width / 2;
        }

        private string Text
        {
            get => _text;
            set => _text = value;
        }

        private float Angle
        {
            get => _angle;
            set => _angle = value;
        }

        private bool Border
        {
            get => _border;
            set => _border = value;
        }

        private Image Image
        {
            get => _image;
            set => _image = value;
        }

        private Padding Padding
        {
            get => _padding;
            set => _padding = value;
        }

        private Color ForeColor
        {
            get => _foreColor;
            set => _foreColor = value;
        }

        private Font Font
        {
            get => _font;
            set => _font = value;
        }

        public override bool draw(Graphics g, int vtop, int canvasHeight)
        {
            bool res = false;

            if (this._Image == null)
                makeImage();

            if (this._Image != null)
            {
                // The fit test uses the border bottom that makeImage stored in _bounds.Height, not
                // the full bitmap height.
                if (canvasHeight - vtop - TopMargin >= _bounds.Height)
                {
                    g.DrawImageUnscaled(_Image, new Point((Bounds.Width - _imageWidth) / 2, vtop + TopMargin));
                    res = true;
                }
                else if (Image != null)
                {
                    // Icon height scaled to the label width with its aspect kept: a 32x32 icon in
                    // a 48 px label gives 32 * 48 / 32 = 48.
                    int imageHeight = Image.Height * this._Image.Width / Image.Width;
                    // The icon-only fallback draws when it fits but still leaves res false, so the
                    // caller can offer the text some other way.
                    if (canvasHeight - vtop + -TopMargin >= imageHeight)
                        g.DrawImage(Image, new Rectangle((Bounds.Width - _imageWidth) / 2, vtop + TopMargin, this._Image.Width, imageHeight));
                }
            }

            return res;
        }

        private void makeImage()
        {
            this._Image = new Bitmap(_imageWidth, UIUtil.scale(ImageHeight));
            Graphics g = Graphics.FromImage(_Image);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // With an icon, the drawing area moves down by half the label width and loses that
            // height, which leaves the top free for the icon.
            var rect = new Rectangle(0, 0, _imageWidth, _Image.Height);
            if (Image != null)
            {
                rect.Offset(0, _imageWidth / 2);
                rect.Height -= _imageWidth / 2;
            }

            const int borderWidth = 2;
            if (CultureUtils.NotEmpty(Text))
            {
                // Shrinks the area by padding plus border width so the text sits inside the
                // border.
                rect.Inflate(-Padding.Left - borderWidth, -Padding.Top - borderWidth);

                Size size = TextRenderer.MeasureText(Text, Font);
                // After RotateTransform(90) the x axis points down and the y axis points left, so
                // the text's height extends leftward from the origin. Adding half the text height
                // to the horizontal center centers the rotated line.
                g.TranslateTransform((rect.Left + rect.Right) / 2 + size.Height / 2, rect.Top);
                g.RotateTransform(90);
                using (Brush fill = new SolidBrush(ForeColor)) g.DrawString(Text, Font, fill, 0, 0);
                g.ResetTransform();

                // Shrinks rect to the rotated text's footprint: its width becomes the text height
                // and its height the text width.
                rect.X = (rect.Left + rect.Right) / 2 - size.Height / 2;
                rect.Width = size.Height;
                rect.Height = size.Width;
            }

            if (Border)
            {
                // Grows the area back by padding plus half the pen width, so the 2 px pen
                // straddles the path without covering the text.
                rect.Inflate(Padding.Left + borderWidth / 2, Padding.Top + borderWidth / 2);
                GraphicsPath path = GraphicHelpers.RoundedRect(rect, rect.Width / 6);
                // Writes the field directly, bypassing the Bounds setter, so the new cache is not
                // discarded; draw then fits against this bottom. Without a border, the
                // constructor's estimate stays.
                _bounds.Height = (int)path.GetBounds().Bottom;
                using (var pen = new Pen(ForeColor, borderWidth))
                    g.DrawPath(pen, path);
            }

            if (Image != null)
            {
                // On each row, runs of pixels matching the top-left colour are copied in from the
                // left and right edges, and everything between is filled with the app background.
                // A see-through icon interior therefore shows that colour.
                Bitmap backing = new Bitmap(Image.Width, Image.Height);
                // The cast throws for any Image that is not a Bitmap.
                Bitmap icon = (Bitmap)Image;

                Color bg = ThemeUtils.GetAppBgColor();
                Color outerColor = icon.GetPixel(0, 0);
                for (int j = 0; j < Image.Height; j++)
                {
                    int i1 = 0, i2 = icon.Width - 1;
                    while (i1 < icon.Width && icon.GetPixel(i1, j) == outerColor)
                        backing.SetPixel(i1++, j, outerColor);
                    // Stops at i1, so a row made entirely of the outer colour is walked once and
                    // the fill loop then does nothing.
                    while (i2 > i1 && icon.GetPixel(i2, j) == outerColor)
                        backing.SetPixel(i2--, j, outerColor);

                    for (int i = i1; i <= i2; i++)
                        backing.SetPixel(i, j, bg);
                }

                // The backing goes first and the icon over it, both stretched to a square of the
                // label width at the top of the bitmap.
                g.DrawImage(backing, new Rectangle(0, 0, _imageWidth, _imageWidth));
                g.DrawImage(Image, new Rectangle(0, 0, _imageWidth, _imageWidth));
                backing.Dispose();
            }
            g.Dispose();
        }

        public override void setWidth(int w)
        {
            _bounds.Width = w;
        }
    }
}
