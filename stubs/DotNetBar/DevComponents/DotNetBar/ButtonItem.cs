// Stand-in for DevComponents.DotNetBar.ButtonItem (DevComponents DotNetBar for Windows Forms).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A button placed in a bar. ButtonStyle, ImagePosition and Tooltip map onto the tool-strip
    /// button's display style, text-image relation and tool tip.
    /// </summary>
    public class ButtonItem : ToolStripButton
    {
        private readonly List<Keys> _shortcuts = new List<Keys>();
        private eButtonStyle _buttonStyle;
        private eImagePosition _imagePosition;

        public bool AutoCollapseOnClick { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public StringAlignment TextLineAlignment { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int ImagePaddingVertical { get; set; }

        public List<Keys> Shortcuts
        {
            get { return _shortcuts; }
        }

        public eButtonStyle ButtonStyle
        {
            get { return _buttonStyle; }
            set
            {
                _buttonStyle = value;
                DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
        }

        public eImagePosition ImagePosition
        {
            get { return _imagePosition; }
            set
            {
                _imagePosition = value;
                TextImageRelation = TextImageRelation.ImageAboveText;
            }
        }

        public string Tooltip
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }
    }
}
