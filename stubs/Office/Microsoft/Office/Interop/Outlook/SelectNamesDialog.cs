// Stand-in for Microsoft.Office.Interop.Outlook.SelectNamesDialog (the Outlook object model; Outlook is the host program).
// The address book picker: the known addresses to tick, and a line for other addresses.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    public interface SelectNamesDialog
    {
        bool AllowMultipleSelection { get; set; }
        string Caption { get; set; }
        string ToLabel { get; set; }
        Recipients Recipients { get; }
        void SetDefaultDisplayMode(OlDefaultSelectNamesDisplayMode defaultMode);
        bool Display();
    }

    public class SelectNamesDialogClass : SelectNamesDialog
    {
        private readonly NameSpaceClass _session;
        private readonly RecipientsClass _recipients;

        internal SelectNamesDialogClass(NameSpaceClass session)
        {
            _session = session;
            _recipients = new RecipientsClass(new MailItemClass(session));
        }

        public bool AllowMultipleSelection { get; set; }
        public string Caption { get; set; } = "Select Names";
        public string ToLabel { get; set; } = "To";
        public Recipients Recipients => _recipients;
        public void SetDefaultDisplayMode(OlDefaultSelectNamesDisplayMode defaultMode) { }

        /// <summary>Shows the dialog; on OK the chosen names become the Recipients.</summary>
        public bool Display()
        {
            using (var form = new Form { Text = Caption, Width = 420, Height = 360, StartPosition = FormStartPosition.CenterScreen })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                list.Items.AddRange(_session.AddressBook.Select(e => (object)(e.Name + " <" + e.SmtpAddress + ">")).ToArray());
                var other = new TextBox { Dock = DockStyle.Bottom };
                var ok = new Button { Text = ToLabel, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.AddRange(new Control[] { list, other, ok });
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK) return false;
                var chosen = list.CheckedIndices.Cast<int>().Select(i => _session.AddressBook.ElementAt(i).SmtpAddress)
                    .Concat(other.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
                _recipients.List.Clear();
                foreach (var name in AllowMultipleSelection ? chosen : chosen.Take(1)) _recipients.Add(name);
                return _recipients.Count > 0;
            }
        }
    }
}
