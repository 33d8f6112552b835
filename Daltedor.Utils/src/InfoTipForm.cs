using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Daltedor.Utils
{
    /// <summary>
    /// Callout window with a pointer at PointTo: optional round image, title, message, link,
    /// "don't show again" check box, action button and close button. It shows without taking the
    /// focus, owned by ActiveWindow.
    /// </summary>
    public class InfoTip : Form
    {
        private CheckBox _dontShowAgain;

        public InfoTip()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            PointerSize = 2;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public string LinkText { get; set; }
        public string LinkURL { get; set; }
        public string ButtonText { get; set; }
        public string DontShowAgainText { get; set; }
        public Image Image { get; set; }
        public Point PointTo { get; set; }
        public PointerLocation PointerLocation { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool SlickLook { get; set; }
        /// <summary>
        /// Pointer length in units of 8 scaled pixels.
        /// </summary>
        public int PointerSize { get; set; }
        /// <summary>
        /// Runs when the action button is pressed, before the tip closes.
        /// </summary>
        public Action<string> ButtonAction { get; set; }
        public IntPtr ActiveWindow { get; set; }

        public TipCloseReason CloseReason { get; private set; }

        public bool ShouldShowAgain
        {
            get { return _dontShowAgain == null || !_dontShowAgain.Checked; }
        }

        /// <summary>
        /// The value to store for "don't show again": true for a plain tip; for a tip with an
        /// action, Always when the action was chosen, otherwise Never.
        /// </summary>
        public string DontShowAgainState
        {
            get
            {
                if (ButtonAction == null) return bool.TrueString;
                return (CloseReason == TipCloseReason.ActionButton ? ActionInfoTipPromptOptions.Always : ActionInfoTipPromptOptions.Never).ToString();
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // For a top-level window the parent given here becomes its owner.
                CreateParams cp = base.CreateParams;
                if (ActiveWindow != IntPtr.Zero) cp.Parent = ActiveWindow;
                return cp;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            Build();
            base.OnLoad(e);
        }

        private void CloseWith(TipCloseReason reason)
        {
            CloseReason = reason;
            if (reason == TipCloseReason.ActionButton && ButtonAction != null)
                ButtonAction(null);
            Close();
        }

        private void Build()
        {
            var style = new InfoTipStyle(SlickLook);
            BackColor = style.Background;
            ForeColor = style.Foreground;

            int pad = UIUtil.scale(12);
            int width = UIUtil.scale(320);
            int pointer = PointerSize * UIUtil.scale(8);
            bool pointerOnTop = PointerLocation != PointerLocation.BottomRight && PointerLocation != PointerLocation.BottomLeft;
            int bodyTop = pointerOnTop ? pointer : 0;
            int top = bodyTop + pad;
            int left = pad;
            int bottom = top;

            if (Image != null)
            {
                int size = UIUtil.scale(48);
                Controls.Add(new TipIcon { Image = Image, BackColor = style.Background, Bounds = new Rectangle(pad, top, size, size) });
                left += size + pad;
                bottom = top + size;
            }
            int closeSize = UIUtil.scale(16);
            if (ShowCloseButton)
            {
                var close = new CloseButton { FlatStyle = FlatStyle.Flat, BackColor = style.Background, ForeColor = style.Foreground,
                                              Bounds = new Rectangle(width - pad - closeSize, top, closeSize, closeSize), TabStop = false };
                close.FlatAppearance.BorderSize = 0;
                close.Click += (s, e) => CloseWith(TipCloseReason.CloseButton);
                Controls.Add(close);
            }
            int textWidth = width - left - pad - (ShowCloseButton ? closeSize + pad / 2 : 0);

            int y = AddText(Title, style.FontTitle, left, top, textWidth);
            y = AddText(Message, style.FontBody, left, y, textWidth);
            if (!string.IsNullOrEmpty(LinkText))
            {
                var link = new LinkLabel { Text = LinkText, Font = style.FontLink, LinkColor = style.Foreground, ActiveLinkColor = style.Foreground,
                                           BackColor = style.Background, LinkBehavior = LinkBehavior.AlwaysUnderline };
                link.Bounds = new Rectangle(new Point(left, y), Measure(LinkText, style.FontLink, textWidth));
                link.LinkClicked += (s, e) =>
                {
                    if (!string.IsNullOrEmpty(LinkURL)) Process.Start(LinkURL);
                    CloseWith(TipCloseReason.Link);
                };
                Controls.Add(link);
                y = link.Bottom;
            }
            bottom = Math.Max(bottom, y);

            int rowTop = bottom + pad;
            int rowBottom = bottom;
            if (!string.IsNullOrEmpty(DontShowAgainText))
            {
                _dontShowAgain = new CheckBox { Text = DontShowAgainText, Font = style.FontBody, ForeColor = style.CheckTextColor, BackColor = style.Background, AutoSize = true };
                _dontShowAgain.Location = new Point(left, rowTop);
                Controls.Add(_dontShowAgain);
                rowBottom = Math.Max(rowBottom, rowTop + _dontShowAgain.PreferredSize.Height);
            }
            if (!string.IsNullOrEmpty(ButtonText))
            {
                var button = new Button { Text = ButtonText, Font = style.FontBody, FlatStyle = FlatStyle.Flat, BackColor = style.ButtonBackground, ForeColor = style.ButtonForeground, AutoSize = true };
                button.FlatAppearance.BorderSize = 0;
                button.Location = new Point(width - pad - button.PreferredSize.Width, rowTop);
                button.Click += (s, e) => CloseWith(TipCloseReason.ActionButton);
                Controls.Add(button);
                rowBottom = Math.Max(rowBottom, rowTop + button.PreferredSize.Height);
            }
            int bodyBottom = rowBottom + pad;
            ClientSize = new Size(width, bodyBottom + (pointerOnTop ? 0 : pointer));

            // The pointer's tip is PointTo; it sits 2 pads in from the near side, or in the middle.
            int tipX;
            switch (PointerLocation)
            {
                case PointerLocation.TopLeft:
                case PointerLocation.BottomLeft: tipX = 2 * pad; break;
                case PointerLocation.Top:
                case PointerLocation.Center: tipX = width / 2; break;
                default: tipX = width - 2 * pad; break;
            }
            var path = new GraphicsPath();
            path.AddRectangle(new Rectangle(0, bodyTop, width, bodyBottom - bodyTop));
            if (pointerOnTop)
                path.AddPolygon(new[] { new Point(tipX - pointer, bodyTop), new Point(tipX, 0), new Point(tipX + pointer, bodyTop) });
            else
                path.AddPolygon(new[] { new Point(tipX - pointer, bodyBottom), new Point(tipX, bodyBottom + pointer), new Point(tipX + pointer, bodyBottom) });
            path.FillMode = FillMode.Winding;
            Region = new Region(path);
            Location = new Point(PointTo.X - tipX, pointerOnTop ? PointTo.Y : PointTo.Y - Height);
        }

        private int AddText(string text, Font font, int left, int top, int width)
        {
            if (string.IsNullOrEmpty(text)) return top;
            var label = new Label { Text = text, Font = font, ForeColor = ForeColor, BackColor = BackColor };
            label.Bounds = new Rectangle(new Point(left, top), Measure(text, font, width));
            Controls.Add(label);
            return label.Bottom + UIUtil.scale(4);
        }

        private static Size Measure(string text, Font font, int width)
        {
            Size size = TextRenderer.MeasureText(text, font, new Size(width, 0), TextFormatFlags.WordBreak);
            return new Size(width, size.Height);
        }
    }
}
