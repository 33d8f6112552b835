using System.Windows.Forms;
using Daltedor.Harmony.SpinMoudle.Properties;

namespace Daltedor.Harmony.SpinMoudle.Preferences
{
    /// <summary>
    /// The "License" tab: the licence state and a button that installs a licence file.
    /// </summary>
    class LicensePrefs : UserControl, IPrefPageHandler2
    {
        private readonly ILicenseManager _licenseManager;
        private readonly Label _information;

        public LicensePrefs(ILicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            _information = new Label { AutoSize = true, Text = licenseManager.GetLicenseInformation(false) };
            var install = new Button { AutoSize = true, Text = DisplayStrings.Open };
            install.Click += (s, e) =>
            {
                if (_licenseManager.InstallLicense())
                    _information.Text = _licenseManager.GetLicenseInformation(false);
            };
            layout.Controls.Add(_information);
            layout.Controls.Add(install);
            Controls.Add(layout);
        }

        public int Priority
        {
            get { return 100; }
        }

        public bool OnApply()
        {
            return true;
        }

        public void OnExit()
        {
        }
    }
}
