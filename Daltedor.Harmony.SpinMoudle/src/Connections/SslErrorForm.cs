using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Daltedor.Utils;

namespace Daltedor.Harmony.SpinMoudle.Connections
{
    /// <summary>
    /// Asks whether to trust a server whose certificate failed validation; Yes accepts it.
    /// </summary>
    class SslErrorForm : BiDiForm
    {
        public SslErrorForm(string authority, X509Certificate certificate)
        {
            Text = authority;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            DialogResult = DialogResult.No;

            string details = certificate == null
                ? string.Format(ConnectionsResources.NoCertificateForHost, authority)
                : string.Format("The certificate of {0} is not trusted.\n\nIssued to: {1}\nIssued by: {2}\nValid until: {3}\n\nDo you want to connect anyway?",
                                authority, certificate.Subject, certificate.Issuer, certificate.GetExpirationDateString());
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
            var message = new Label { AutoSize = true, MaximumSize = new Size(450, 0), Text = details };
            layout.Controls.Add(message);
            layout.SetColumnSpan(message, 2);
            var yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            var no = new Button { Text = "No", DialogResult = DialogResult.No };
            yes.Click += (s, e) => { DialogResult = DialogResult.Yes; Close(); };
            no.Click += (s, e) => { DialogResult = DialogResult.No; Close(); };
            layout.Controls.Add(yes);
            layout.Controls.Add(no);
            Controls.Add(layout);
            AcceptButton = no;
            CancelButton = no;
        }
    }
}
