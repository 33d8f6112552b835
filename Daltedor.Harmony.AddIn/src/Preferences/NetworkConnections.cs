/*
 * Preference page for editing the shared proxy settings in ProxySettings.Default. The constructor
 * builds the controls and then loads the stored values into them; OnApply reads the controls back
 * into the same settings object and saves it. The three radio buttons record the chosen mode in
 * _settingsType and switch the manual-settings panel on or off. While the SSL checkbox is ticked,
 * the HTTPS fields mirror the HTTP fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.Utils;
using Daltedor.Utils;
using com.daltedor.utils;


namespace Daltedor.Harmony.AddIn.Preferences
{
	/// <summary>
	/// Summary description for NetworkConnections.
	/// </summary>
	public class NetworkConnections : UserControl, IPrefPageHandler
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
        private RadioButton useIESettings;
        private RadioButton noProxy;
        private RadioButton useManualProxySettings;
        private CheckBox useSettingsForSSL;
        private Button removeNonProxyHost;
        private Button editNonProxyHost;
        private ListView nonProxyHostList;
        private CheckBox proxyCredentialsEnable;
        private TextBox proxyAuthPassword;
        private TextBox proxyAuthUser;
        private Label Separator1;
        private Label Seperetor2;
        private TableLayoutPanel tlpProxyCredentials;
        private TableLayoutPanel tlpProxyHostList;
        private TableLayoutPanel tlpManualSettings;
        private TableLayoutPanel tlpContainer;
        private ProxySettingsControl prxySttngsHttp;
        private ProxySettingsControl prxySttngsHttps;
        private ProxySettingsControl prxySttngsSocks;
        /// <summary>
        /// Proxy mode shown by the radio buttons; loaded in ReadFromSettings, overwritten by each
        /// radio handler and written out only by OnApply.
        /// </summary>
        private ProxySettingsType _settingsType;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.Windows.Forms.Button addNonProxyHost;
            System.Windows.Forms.Label lblNonProxyHost;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label10;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkConnections));
            this.useSettingsForSSL = new System.Windows.Forms.CheckBox();
            this.proxyCredentialsEnable = new System.Windows.Forms.CheckBox();
            this.proxyAuthPassword = new System.Windows.Forms.TextBox();
            this.useIESettings = new System.Windows.Forms.RadioButton();
            this.noProxy = new System.Windows.Forms.RadioButton();
            this.useManualProxySettings = new System.Windows.Forms.RadioButton();
            this.Seperetor2 = new System.Windows.Forms.Label();
            this.Separator1 = new System.Windows.Forms.Label();
            this.proxyAuthUser = new System.Windows.Forms.TextBox();
            this.nonProxyHostList = new System.Windows.Forms.ListView();
            this.removeNonProxyHost = new System.Windows.Forms.Button();
            this.editNonProxyHost = new System.Windows.Forms.Button();
            this.tlpProxyCredentials = new System.Windows.Forms.TableLayoutPanel();
            this.tlpProxyHostList = new System.Windows.Forms.TableLayoutPanel();
            this.tlpManualSettings = new System.Windows.Forms.TableLayoutPanel();
            this.prxySttngsHttp = new ProxySettingsControl();
            this.prxySttngsHttps = new ProxySettingsControl();
            this.prxySttngsSocks = new Daltedor.Harmony.Preferences.ProxySettingsControl();
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            addNonProxyHost = new System.Windows.Forms.Button();
            lblNonProxyHost = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            this.tlpProxyCredentials.SuspendLayout();
            this.tlpProxyHostList.SuspendLayout();
            this.tlpManualSettings.SuspendLayout();
            this.tlpContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNonProxyHost
            // 
            resources.ApplyResources(lblNonProxyHost, "lblNonProxyHost");
            this.tlpProxyHostList.SetColumnSpan(lblNonProxyHost, 2);
            lblNonProxyHost.Name = "lblNonProxyHost";
            // 
            // addNonProxyHost
            // 
            resources.ApplyResources(addNonProxyHost, "addNonProxyHost");
            addNonProxyHost.Name = "addNonProxyHost";
            addNonProxyHost.UseVisualStyleBackColor = true;
            addNonProxyHost.Click += new System.EventHandler(this.addNonProxyHost_Click);
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            // 
            // useSettingsForSSL
            // 
            resources.ApplyResources(this.useSettingsForSSL, "useSettingsForSSL");
            this.useSettingsForSSL.Name = "useSettingsForSSL";
            this.useSettingsForSSL.UseVisualStyleBackColor = true;
            this.useSettingsForSSL.CheckedChanged += new System.EventHandler(this.useSettingsForSSL_CheckedChanged);
            // 
            // proxyCredentialsEnable
            // 
            resources.ApplyResources(this.proxyCredentialsEnable, "proxyCredentialsEnable");
            this.proxyCredentialsEnable.Name = "proxyCredentialsEnable";
            this.proxyCredentialsEnable.UseVisualStyleBackColor = true;
            this.proxyCredentialsEnable.CheckedChanged += new System.EventHandler(this.proxyCredentialsEnable_CheckedChanged);
            // 
            // proxyAuthPassword
            // 
            resources.ApplyResources(this.proxyAuthPassword, "proxyAuthPassword");
            this.proxyAuthPassword.Name = "proxyAuthPassword";
            this.proxyAuthPassword.UseSystemPasswordChar = true;
            // 
            // useIESettings
            // 
            resources.ApplyResources(this.useIESettings, "useIESettings");
            this.useIESettings.Name = "useIESettings";
            this.useIESettings.TabStop = true;
            this.useIESettings.UseVisualStyleBackColor = true;
            this.useIESettings.CheckedChanged += new System.EventHandler(this.useIESettings_CheckedChanged);
            // 
            // noProxy
            // 
            resources.ApplyResources(this.noProxy, "noProxy");
            this.noProxy.Name = "noProxy";
            this.noProxy.TabStop = true;
            this.noProxy.UseVisualStyleBackColor = true;
            this.noProxy.CheckedChanged += new System.EventHandler(this.noProxy_CheckedChanged);
            // 
            // useManualProxySettings
            // 
            resources.ApplyResources(this.useManualProxySettings, "useManualProxySettings");
            this.useManualProxySettings.Name = "useManualProxySettings";
            this.useManualProxySettings.TabStop = true;
            this.useManualProxySettings.UseVisualStyleBackColor = true;
            this.useManualProxySettings.CheckedChanged += new System.EventHandler(this.useManualProxySettings_CheckedChanged);
            // 
            // Seperetor2
            // 
            this.Seperetor2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.Seperetor2, "Seperetor2");
            this.Seperetor2.Name = "Seperetor2";
            // 
            // Separator1
            // 
            this.Separator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // proxyAuthUser
            // 
            resources.ApplyResources(this.proxyAuthUser, "proxyAuthUser");
            this.proxyAuthUser.Name = "proxyAuthUser";
            // 
            // nonProxyHostList
            // 
            resources.ApplyResources(this.nonProxyHostList, "nonProxyHostList");
            this.nonProxyHostList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.nonProxyHostList.HideSelection = false;
            this.nonProxyHostList.Name = "nonProxyHostList";
            this.tlpProxyHostList.SetRowSpan(this.nonProxyHostList, 3);
            this.nonProxyHostList.ShowGroups = false;
            this.nonProxyHostList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.nonProxyHostList.UseCompatibleStateImageBehavior = false;
            this.nonProxyHostList.View = System.Windows.Forms.View.List;
            this.nonProxyHostList.SelectedIndexChanged += new System.EventHandler(this.nonProxyHostList_SelectedIndexChanged);
            // 
            // removeNonProxyHost
            // 
            resources.ApplyResources(this.removeNonProxyHost, "removeNonProxyHost");
            this.removeNonProxyHost.Name = "removeNonProxyHost";
            this.removeNonProxyHost.UseVisualStyleBackColor = true;
            this.removeNonProxyHost.Click += new System.EventHandler(this.removeNonProxyHost_Click);
            // 
            // editNonProxyHost
            // 
            resources.ApplyResources(this.editNonProxyHost, "editNonProxyHost");
            this.editNonProxyHost.Name = "editNonProxyHost";
            this.editNonProxyHost.UseVisualStyleBackColor = true;
            this.editNonProxyHost.Click += new System.EventHandler(this.editNonProxyHost_Click);
            // 
            // tlpProxyCredentials
            // 
            resources.ApplyResources(this.tlpProxyCredentials, "tlpProxyCredentials");
            this.tlpProxyCredentials.Controls.Add(this.proxyAuthPassword, 1, 1);
            this.tlpProxyCredentials.Controls.Add(label10, 0, 1);
            this.tlpProxyCredentials.Controls.Add(this.proxyAuthUser, 1, 0);
            this.tlpProxyCredentials.Controls.Add(label9, 0, 0);
            this.tlpProxyCredentials.Name = "tlpProxyCredentials";
            // 
            // tlpProxyHostList
            // 
            resources.ApplyResources(this.tlpProxyHostList, "tlpProxyHostList");
            this.tlpProxyHostList.Controls.Add(lblNonProxyHost, 0, 0);
            this.tlpProxyHostList.Controls.Add(this.nonProxyHostList, 0, 1);
            this.tlpProxyHostList.Controls.Add(addNonProxyHost, 1, 1);
            this.tlpProxyHostList.Controls.Add(this.editNonProxyHost, 1, 2);
            this.tlpProxyHostList.Controls.Add(this.removeNonProxyHost, 1, 3);
            this.tlpProxyHostList.Name = "tlpProxyHostList";
            // 
            // tlpManualSettings
            // 
            resources.ApplyResources(this.tlpManualSettings, "tlpManualSettings");
            this.tlpManualSettings.Controls.Add(this.prxySttngsHttp, 0, 0);
            this.tlpManualSettings.Controls.Add(this.useSettingsForSSL, 0, 1);
            this.tlpManualSettings.Controls.Add(this.prxySttngsHttps, 0, 2);
            this.tlpManualSettings.Controls.Add(this.prxySttngsSocks, 0, 3);
            this.tlpManualSettings.Controls.Add(this.Separator1, 0, 4);
            this.tlpManualSettings.Controls.Add(this.tlpProxyHostList, 0, 5);
            this.tlpManualSettings.Controls.Add(this.Seperetor2, 0, 6);
            this.tlpManualSettings.Controls.Add(this.proxyCredentialsEnable, 0, 7);
            this.tlpManualSettings.Controls.Add(this.tlpProxyCredentials, 0, 8);
            this.tlpManualSettings.Name = "tlpManualSettings";
            // 
            // prxySttngsHttp
            // 
            System.Windows.Forms.Label hTTPLabel = new System.Windows.Forms.Label();
            resources.ApplyResources(hTTPLabel, "lblHTTPProxy");
            resources.ApplyResources(this.prxySttngsHttp, "prxySttngsHttp");
            this.prxySttngsHttp.Name = "prxySttngsHttp";
            this.prxySttngsHttp.Port = "";
            this.prxySttngsHttp.Proxy = "";
            this.prxySttngsHttp.ProxyLabel = hTTPLabel.Text;
            this.prxySttngsHttp.PortChanged += new EventHandler(this.httpProxyPort_TextChanged);
            this.prxySttngsHttp.ProxyChanged += new EventHandler(this.httpProxyName_TextChanged);
            // 
            // prxySttngsHttps
            // 
            System.Windows.Forms.Label hTTPsLabel = new System.Windows.Forms.Label();
            resources.ApplyResources(hTTPsLabel, "lblSSLProxy");
            resources.ApplyResources(this.prxySttngsHttps, "prxySttngsHttps");
            this.prxySttngsHttps.Name = "prxySttngsHttps";
            this.prxySttngsHttps.Port = "";
            this.prxySttngsHttps.Proxy = "";
            this.prxySttngsHttps.ProxyLabel = hTTPsLabel.Text;
            // 
            // prxySttngsSocks
            // 
            System.Windows.Forms.Label hSOCKSLabel = new System.Windows.Forms.Label();
            resources.ApplyResources(hSOCKSLabel, "lblSOCKSProxy");
            resources.ApplyResources(this.prxySttngsSocks, "prxySttngsSocks");
            this.prxySttngsSocks.Name = "prxySttngsSocks";
            this.prxySttngsSocks.Port = "";
            this.prxySttngsSocks.Proxy = "";
            this.prxySttngsSocks.ProxyLabel = hSOCKSLabel.Text;
            // 
            // tlpContainer
            // 
            resources.ApplyResources(this.tlpContainer, "tlpContainer");
            this.tlpContainer.Controls.Add(this.useIESettings, 0, 0);
            this.tlpContainer.Controls.Add(this.noProxy, 0, 1);
            this.tlpContainer.Controls.Add(this.useManualProxySettings, 0, 2);
            this.tlpContainer.Controls.Add(this.tlpManualSettings, 0, 3);
            this.tlpContainer.Name = "tlpContainer";
            // 
            // NetworkConnections
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContainer);
            this.Name = "NetworkConnections";
            this.tlpProxyCredentials.ResumeLayout(false);
            this.tlpProxyCredentials.PerformLayout();
            this.tlpProxyHostList.ResumeLayout(false);
            this.tlpProxyHostList.PerformLayout();
            this.tlpManualSettings.ResumeLayout(false);
            this.tlpManualSettings.PerformLayout();
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public NetworkConnections()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must run after InitializeComponent, since it writes into the controls created there.
			ReadFromSettings();
		}


        #region IPrefPageHandler Members
        /// <summary>
        /// This method is called when the user clicks OK or
        /// Apply on the property sheet. 
        /// </summary>
        /// <returns>
        /// True: the changes take effect
        /// False: the changes do not take effect
        /// </returns>
        public bool OnApply()
        {

            // Changes go onto the shared default settings object, the same one ReadFromSettings
            // loads from, and reach storage only through the Save call below.
            ProxySettings defaults = ProxySettings.Default;
            defaults.ProxySettingsType = _settingsType;
            defaults.UseHttpProxyForSSL = useSettingsForSSL.Checked;

            // Each host is appended after a comma and the first comma is then cut off: items a and
            // b give ",a,b", which is stored as "a,b". An empty list stores an empty string.
            var nonProxies = new StringBuilder();
            foreach (ListViewItem item in nonProxyHostList.Items)
            {
                nonProxies.Append(',').Append(item.Text);
            }
            defaults.NonProxyHosts = nonProxies.Length > 0
                                         ? nonProxies.ToString(1, nonProxies.Length - 1)
                                         : string.Empty;
            // A port that does not parse keeps the value already stored, so an empty box or 70000
            // leaves the old port unchanged.
            defaults.httpProxyPort = TryParse(prxySttngsHttp.Port, defaults.httpProxyPort);
            defaults.httpsProxyPort = TryParse(prxySttngsHttps.Port, defaults.httpsProxyPort);
            defaults.SocksProxyPort = TryParse(prxySttngsSocks.Port, defaults.SocksProxyPort);
            defaults.HttpProxy = prxySttngsHttp.Proxy;
            defaults.HttpsProxy = prxySttngsHttps.Proxy;
            defaults.SocksProxy = prxySttngsSocks.Proxy;
            defaults.ProxyAuthUser = proxyAuthUser.Text;
            defaults.ProxyAuthPassword = proxyAuthPassword.Text;
            // With the checkbox cleared, stored credentials are erased on apply even though the
            // text boxes still hold them.
            if (!proxyCredentialsEnable.Checked)
            {
                defaults.ProxyAuthUser = defaults.ProxyAuthPassword = string.Empty;
            }
            defaults.Save();
            // No input is rejected here; invalid ports fall back as above, and the page always
            // reports success.
            return true;
        } // OnApply

        /// <summary>
        /// This method is called when the property sheet container
        /// (e.g. Microsoft Outlook) is exiting. This method is
        /// called even if the page is not active. This
        /// method is called only once per session. Use this method
        /// for any global cleanup or persistence that's needed.
        /// </summary>
        public void OnExit()
        {
            return; // do nothing for now
        } // OnExit

        /// <summary>
        /// This method is called when the page needs to know if a
        /// restart of the container (e.g. Microsoft Outlook) is needed.
        /// </summary>
        /// <returns>
        /// True: a restart of the container is needed
        /// False: no restart is needed
        /// </returns>
        public bool NeedRestart()
        {
            return false;
        } // NeedRestart
        #endregion

        /// <summary>
        /// ushort.TryParse accepts only whole numbers from 0 to 65535; anything else, including an
        /// empty or negative string, yields defaultValue.
        /// </summary>
        private static ushort TryParse(string s, ushort defaultValue)
        {
            ushort res;
            return ushort.TryParse(s, out res) ? res : defaultValue;
        }

        private void ReadFromSettings()
        {
            ProxySettings defaults = ProxySettings.Default;

            _settingsType = defaults.ProxySettingsType;
            useSettingsForSSL.Checked = defaults.UseHttpProxyForSSL;
            var nonProxies = defaults.NonProxyHosts;
            // Empty pieces are dropped, so an empty stored list adds nothing; each host is added
            // with itself as key and text and with no image.
            foreach (string host in nonProxies.Split(ProxyHost.Separators, StringSplitOptions.RemoveEmptyEntries))
            {
                nonProxyHostList.Items.Add(host, host, -1);
            }
            prxySttngsHttp.Proxy = defaults.HttpProxy;
            prxySttngsHttps.Proxy = defaults.HttpsProxy;
            prxySttngsSocks.Proxy = defaults.SocksProxy;
            prxySttngsHttp.Port = defaults.httpProxyPort.ToString();
            prxySttngsHttps.Port = defaults.httpsProxyPort.ToString();
            prxySttngsSocks.Port = defaults.SocksProxyPort.ToString();

            // settingsType
            tlpManualSettings.Enabled = _settingsType == ProxySettingsType.UseManual;
            // The HTTPS fields stay locked while they follow the HTTP ones.
            prxySttngsHttps.Enabled = !useSettingsForSSL.Checked;
            // Setting a radio to true raises its CheckedChanged handler, which writes the same
            // mode back into _settingsType and sets the panel state.
            noProxy.Checked = _settingsType == ProxySettingsType.Direct;
            useIESettings.Checked = _settingsType == ProxySettingsType.UseIESettings;
            tlpManualSettings.Enabled = useManualProxySettings.Checked = _settingsType == ProxySettingsType.UseManual;

            // Credentials count as enabled from the stored user name alone; the stored password is
            // loaded but not consulted.
            tlpProxyCredentials.Enabled = proxyCredentialsEnable.Checked = defaults.ProxyAuthUser.NotEmpty();
            proxyAuthUser.Text = defaults.ProxyAuthUser;
            proxyAuthPassword.Text = defaults.ProxyAuthPassword;
        }

        private void addNonProxyHost_Click(object sender, EventArgs e)
        {
            // Add and edit open the same ProxyHost dialog on the list. The dialog result is not
            // read, so any change to the list must come from the dialog itself.
            using (var dialog = new ProxyHost(nonProxyHostList))
            {
                dialog.ShowDialog();
            }
        }

        private void editNonProxyHost_Click(object sender, EventArgs e)
        {
            using (var dialog = new ProxyHost(nonProxyHostList))
            {
                dialog.ShowDialog();
            }
        }

        private void httpProxyName_TextChanged(object sender, EventArgs e)
        {
            // While the SSL checkbox is ticked, each edit to the HTTP proxy name is copied into
            // the HTTPS field.
            if (useSettingsForSSL.Checked)
            {
                prxySttngsHttps.Proxy = prxySttngsHttp.Proxy;
            }
            prxySttngsHttps.Invalidate();
        }

        private void httpProxyPort_TextChanged(object sender, EventArgs e)
        {
            if (useSettingsForSSL.Checked)
            {
                prxySttngsHttps.Port = prxySttngsHttp.Port;
            }
            prxySttngsHttps.Invalidate();
        }

        /// <summary>
        /// Radio handlers do not test Checked, so they also run when a button is cleared.
        /// _settingsType ends with whichever handler runs last.
        /// </summary>
        private void noProxy_CheckedChanged(object sender, EventArgs e)
        {
            _settingsType = ProxySettingsType.Direct;
            tlpManualSettings.Enabled = false;
        }

        private void nonProxyHostList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and remove are available only while at least one host is selected.
            editNonProxyHost.Enabled = nonProxyHostList.SelectedIndices.Count > 0;
            removeNonProxyHost.Enabled = nonProxyHostList.SelectedIndices.Count > 0;
        }

        private void proxyCredentialsEnable_CheckedChanged(object sender, EventArgs e)
        {
            tlpProxyCredentials.Enabled = proxyCredentialsEnable.Checked;
        }

        private void removeNonProxyHost_Click(object sender, EventArgs e)
        {
            // Removes every selected host; nothing is saved until OnApply.
            foreach (ListViewItem item in nonProxyHostList.SelectedItems)
            {
                nonProxyHostList.Items.Remove(item);
            }
        }

        private void useIESettings_CheckedChanged(object sender, EventArgs e)
        {
            _settingsType = ProxySettingsType.UseIESettings;
            tlpManualSettings.Enabled = false;
        }

        private void useManualProxySettings_CheckedChanged(object sender, EventArgs e)
        {
            _settingsType = ProxySettingsType.UseManual;
            tlpManualSettings.Enabled = true;
        }

        private void useSettingsForSSL_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking copies the current HTTP name and port into the HTTPS fields; clearing
            // re-enables them but leaves the copied values in place.
            if (useSettingsForSSL.Checked)
            {
                prxySttngsHttps.Proxy = prxySttngsHttp.Proxy;
                prxySttngsHttps.Port = prxySttngsHttp.Port;
            }

            prxySttngsHttps.Enabled = !useSettingsForSSL.Checked;
            prxySttngsHttps.Invalidate(true);
        }
	}
}
