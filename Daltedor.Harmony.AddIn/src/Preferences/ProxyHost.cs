/*
 * Dialog for editing hosts in a ListView owned by the caller. It fills its text box with the
 * selected items joined by commas. OK stays disabled until the text holds more than separators. On
 * OK, the selected items are replaced with the entered hosts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.daltedor.utils;
using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Utils;

namespace Daltedor.Harmony.AddIn.Preferences
{
	public class ProxyHost : BiDiForm
	{
		/// <summary>
		/// Host names may be separated by space, comma or bar, or by the full-width form of each.
		/// </summary>
		internal static readonly char[] Separators = new char[] {' ', ',', '|', '｜', '　', '，'};

		private readonly ListView _nonProxyList;
		private Button OKButton;
		private TextBox hostNames;
		private TableLayoutPanel tableLayoutPanel1;

		public ProxyHost(ListView nonProxyList)
		{
			InitializeComponent();
			_nonProxyList = nonProxyList;
			var hostsToEdit = new System.Text.StringBuilder();
			foreach (ListViewItem item in nonProxyList.SelectedItems)
			{
				// Each host is preceded by a comma, and ToString(1, ...) below drops the first
				// one, so selected items a and b give "a,b".
				hostsToEdit.Append(',').Append(item.Text);
			}
			if (hostsToEdit.Length > 0)
				hostNames.Text = hostsToEdit.ToString(1, hostsToEdit.Length - 1);

			StartPosition = FormStartPosition.CenterParent;
		}

		private void proxyName_TextChanged(object sender, EventArgs e)
		{
			OKButton.Enabled = CultureUtils.NotEmpty(hostNames.Text.Trim(Separators));
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in _nonProxyList.SelectedItems)
			{
				_nonProxyList.Items.Remove(item);
			}
			var separated = hostNames.Text.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
			foreach (var host in separated)
			{
				// Items are keyed by their host text, so a host that is already listed is not
				// added twice; image index -1 means no image.
				if (!_nonProxyList.Items.ContainsKey(host))
					_nonProxyList.Items.Add(host, host, -1);
			}
			Close();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region Designer Initialize

		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyHost));
            this.OKButton = new System.Windows.Forms.Button();
            this.hostNames = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Button CancelButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Label lblMainInstruction = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button2
            // 
            resources.ApplyResources(CancelButton, "button2");
            CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            CancelButton.MinimumSize = new System.Drawing.Size(75, 23);
            CancelButton.Name = "button2";
            CancelButton.UseVisualStyleBackColor = true;
            CancelButton.Click += new System.EventHandler(this.button2_Click);
            // 
            // lblMainInstruction
            // 
            resources.ApplyResources(lblMainInstruction, "label1");
            this.tableLayoutPanel1.SetColumnSpan(lblMainInstruction, 2);
            lblMainInstruction.Name = "label1";
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // hostNames
            // 
            resources.ApplyResources(this.hostNames, "hostNames");
            this.tableLayoutPanel1.SetColumnSpan(this.hostNames, 2);
            this.hostNames.MinimumSize = new System.Drawing.Size(380, 20);
            this.hostNames.Name = "hostNames";
            this.hostNames.TextChanged += new System.EventHandler(this.proxyName_TextChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(lblMainInstruction, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.hostNames, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.OKButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(CancelButton, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ProxyHost
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = CancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxyHost";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
