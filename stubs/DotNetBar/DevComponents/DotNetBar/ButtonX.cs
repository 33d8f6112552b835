// Stand-in for DevComponents.DotNetBar.ButtonX (DevComponents DotNetBar for Windows Forms).
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A push button; focus cues show only while FocusCuesEnabled is set.
    /// </summary>
    public class ButtonX : Button
    {
        private bool _focusCuesEnabled = true;

        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public object CommandParameter { get; set; }

        public bool FocusCuesEnabled
        {
            get { return _focusCuesEnabled; }
            set
            {
                _focusCuesEnabled = value;
                Invalidate();
            }
        }

        protected override bool ShowFocusCues
        {
            get { return _focusCuesEnabled && base.ShowFocusCues; }
        }
    }
}
