using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.Preferences
{
    /// <summary>
    /// One proxy line of the network settings page: a label, the proxy host and its port.
    /// </summary>
    public class ProxySettingsControl : UserControl
    {
        private readonly Label _label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _proxy = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _port = new TextBox { Width = 60, Anchor = AnchorStyles.Left };

        public event EventHandler ProxyChanged;
        public event EventHandler PortChanged;

        public ProxySettingsControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1, AutoSize = true };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.Controls.Add(_label, 0, 0);
            layout.Controls.Add(_proxy, 1, 0);
            layout.Controls.Add(_port, 2, 0);
            Controls.Add(layout);
            Height = _proxy.Height + 6;
            _proxy.TextChanged += (s, e) => { if (ProxyChanged != null) ProxyChanged(this, e); };
            _port.TextChanged += (s, e) => { if (PortChanged != null) PortChanged(this, e); };
        }

        public string ProxyLabel
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string Proxy
        {
            get { return _proxy.Text; }
            set { _proxy.Text = value; }
        }

        public string Port
        {
            get { return _port.Text; }
            set { _port.Text = value; }
        }
    }
}
