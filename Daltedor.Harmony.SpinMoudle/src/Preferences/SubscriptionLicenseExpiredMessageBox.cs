using System;
using System.Drawing;
using System.Windows.Forms;
using Daltedor.Harmony.SpinMoudle.Properties;
using Daltedor.Utils;

namespace Daltedor.Harmony.SpinMoudle.Preferences
{
    /// <summary>
    /// Tells the user, during the grace period, that the subscription has expired and when the
    /// product falls back to the free licence.
    /// </summary>
    class SubscriptionLicenseExpiredMessageBox : BiDiForm
    {
        public SubscriptionLicenseExpiredMessageBox(Daltedor.Harmony.Preferences.BrandingConfiguration branding, DateTime expiredDate)
        {
            Text = branding.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Padding = new Padding(12) };
            var message = new Label
            {
                AutoSize = true,
                MaximumSize = new Size(400, 0),
                Text = string.Format(DisplayStrings.SubscribtionLicenseDisabled, branding.ProductName, expiredDate.ToShortDateString())
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            ok.Click += (s, e) => Close();
            layout.Controls.Add(message);
            layout.Controls.Add(ok);
            Controls.Add(layout);
            AcceptButton = ok;
        }
    }
}
