using System.Windows.Forms;
using Daltedor.Harmony.SpinMoudle.Properties;

namespace Daltedor.Harmony.SpinMoudle.Preferences
{
    /// <summary>
    /// Module page of the add-in's advanced preferences: the engine's dialog that maps message
    /// headers to SharePoint columns.
    /// </summary>
    class AdvancedPrefs : UserControl, IPrefPageHandler
    {
        public AdvancedPrefs(Module module)
        {
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            var label = new Label { AutoSize = true, Text = DisplayStrings.E_mail_Header_Mapping, Anchor = AnchorStyles.Left };
            var configure = new Button { AutoSize = true, Text = DisplayStrings.Configure, Enabled = !module.LicenseManager.ShouldBeDisabled() };
            configure.Click += (s, e) => MSGWrapper.EditHeaderMapping(TopLevelControl != null ? TopLevelControl.Handle : Handle);
            layout.Controls.Add(label);
            layout.Controls.Add(configure);
            Controls.Add(layout);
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
