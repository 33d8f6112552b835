// Stand-in for DevComponents.DotNetBar.Controls.ComboBoxEx (DevComponents DotNetBar for Windows Forms).
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A combo box that draws its own items when owner drawn; focus cues show only while
    /// FocusCuesEnabled is set.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        private bool _focusCuesEnabled = true;

        public eDotNetBarStyle Style { get; set; }
        public eWatermarkBehavior WatermarkBehavior { get; set; }

        public bool FocusCuesEnabled
        {
            get { return _focusCuesEnabled; }
            set { _focusCuesEnabled = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            if (_focusCuesEnabled)
                e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
