// Stand-in for DevComponents.DotNetBar.ElementStyle (DevComponents DotNetBar for Windows Forms).
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Visual settings a DotNetBar control applies to a part of itself.
    /// </summary>
    public class ElementStyle : Component
    {
        public string Class { get; set; }
        public string Name { get; set; }
        public eCornerType CornerType { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public Color TextColor { get; set; }
    }
}
