// Stand-in for DevComponents.DotNetBar.Controls.ReflectionImage (DevComponents DotNetBar for Windows Forms).
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// An image box; the stand-in draws the image without its mirrored reflection.
    /// </summary>
    public class ReflectionImage : PictureBox
    {
        private readonly ElementStyle _backgroundStyle = new ElementStyle();

        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        public bool ReflectionEnabled { get; set; }
    }
}
