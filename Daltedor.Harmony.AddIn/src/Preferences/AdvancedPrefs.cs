/*
 * A preferences page hosted in a TableLayoutPanel that shows start page, drag-and-drop, email,
 * ad-hoc share, language and network sections, reads their values from configuration objects and
 * writes them back in OnApply. The public constructor runs the designer setup first, then binds
 * settings, icons, languages and start pages, and hides sections the configuration turns off.
 * OnLoad adds the optional OWA-link checkbox and binds the save-on-send combo, so that combo is
 * empty until the page has loaded. _initialLangIndex and _initialStartPage record the selection
 * last loaded or applied, so OnApply writes only what changed. OnApply returns false only when it
 * stored a new language.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using log4net;

using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Preferences;
using Daltedor.Utils;
using Daltedor.Windows.Forms;

using com.daltedor.configurations;

namespace Daltedor.Harmony.AddIn.Preferences
{
	public class AdvancedPrefs : UserControl, IPrefPageHandler2
	{
		private readonly Daltedor.Harmony.Preferences.BrandingConfiguration _brandingConfiguration;
		private readonly Daltedor.Harmony.Preferences.EmailConfiguration _emailConfiguration;

		/// <summary>
		/// Filled in FillLanguages. Combo index i maps to _cultures[i - 1], because combo index 0
		/// is the "match Outlook" entry.
		/// </summary>
		private List<CultureInfo> _cultures;
		/// <summary>
		/// The language combo index at load or at the last apply. ApplyLanguageIfNeed compares
		/// against it to detect a change.
		/// </summary>
		private int _initialLangIndex;

		/// <summary>
		/// The start page index read from settings. FillStartPageValues resets it, and OnApply
		/// compares against it.
		/// </summary>
		private int _initialStartPage;

		/// <summary>
		/// Stays null unless InitGenerateOWALink finds a value for the setting, which is why
		/// OnApply checks it before use.
		/// </summary>
		private SettingsCheckBox chkBxGenerateOWALink;

		/// <summary>
		/// The list order fixes the combo index of each stored value: "always" is 0, "never" is 1
		/// and "remember" is 2.
		/// </summary>
		private readonly IList<SaveOnSendValues> _saveOnSendCmbValues = new List<SaveOnSendValues>();
		private static ILog _log = LogManager.GetLogger(typeof(AdvancedPrefs));

		#region Construction

		private AdvancedPrefs()
		{
			InitializeComponent();
			FixTitleText();
		}

		/// <summary>
		/// this() must run first so the designer controls exist before InitializeComponentImpl sets
		/// their text and settings.
		/// </summary>
		public AdvancedPrefs(IConfigurationProvider provider)
			: this()
		{
			_emailConfiguration = provider.EmailConfiguration;
			_brandingConfiguration = provider.BrandingConfiguration;

			_saveOnSendCmbValues.Add(new SaveOnSendValues("always", DisplayStrings.Always));
			_saveOnSendCmbValues.Add(new SaveOnSendValues("never", DisplayStrings.Never));
			_saveOnSendCmbValues.Add(new SaveOnSendValues("remember", DisplayStrings.RememberMyChoice));

			InitializeComponentImpl(provider);

			// Enabled only when the proxy override value is null or empty.
			btnNetwork.Enabled = string.IsNullOrEmpty(SidebarConfiguration.ProxyOverride.getValue());
		}

		private void InitializeComponentImpl(IConfigurationProvider provider)
		{
			lblNetwork.Text = string.Format(DisplayStrings.lblNetworkText, _brandingConfiguration.ProductName);
			// The text already applied from resources is used as the format string, so any {0} in
			// it becomes the personal site.
			lblAdHocShare.Text = string.Format(lblAdHocShare.Text, _brandingConfiguration.PersonalSite);
			chkBxMove.Text = string.Format(chkBxMove.Text, _brandingConfiguration.ProductName);

			this.chkBxDnD.Setting = DNDConfiguration.DragFilesInsteadOfLinks;
			this.chkBxMove.Setting = DNDConfiguration.MoveEmailOnDrag;
			chkBxUniqueName.Setting = EmailConfiguration2.UniqueEmailName;

			pictureBox1.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.HardDrive, 32);
			pictureBox2.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Globe, 32);
			picBxDnD.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.CursorArrow, 32);
			picBxEmail.Image = FabricIconsManager.getImage(FabricIconsManager.InternalIcons.Email, 32);
			picBxNetwork.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.InternetSharing, 32);

			FillLanguages();
			FillStartPageValues();

			// Each hide check runs after the controls are filled, so a hidden section still holds
			// its loaded values.
			if (SidebarConfiguration.HideAdHocShareSection.isTrue()) SetAdHocShareSectionNotVisible();
			if (SidebarConfiguration.HideLanguagesSection.isTrue()) SetLanguagesSectionNotVisible();
			if (provider.EmailConfiguration.HideSaveOnSendButton) SetEmailSettingsSectionNotVisible();
		}

		#endregion

		public int Priority { get { return 90; } }

		/// <summary>
		/// Puts an external control in row 17, spanning all three columns. It indexes
		/// RowStyles[17], so the layout must define that row style. Whenever the control resizes,
		/// the row switches to an absolute height equal to the control's height.
		/// </summary>
		public void Add(Control control)
		{
			int addPanelIndex = 17;

			this.tlpContainer.Controls.Add(control, 0, addPanelIndex);
			this.tlpContainer.SetColumnSpan(control, 3);

			control.SizeChanged += (s, e) =>
			{
				this.tlpContainer.RowStyles[addPanelIndex].SizeType = SizeType.Absolute;
				this.tlpContainer.RowStyles[addPanelIndex].Height = control.Height;
			};

			control.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
		}

		public bool OnApply()
		{
			chkBxDnD.OnApply();
			chkBxMove.OnApply();
			chkBxUniqueName.OnApply();

			// When the prompt setting is read-only, or the page was never shown (the combo is filled
			// at load), the stored value is kept, but it still drives the button state below.
			if (!_emailConfiguration.IsPromptToSaveEmailOnSendReadOnly && cmbSaveOnSend.SelectedItem != null)
			{
				_emailConfiguration.PromptToSaveEmailOnSend = ((SaveOnSendValues)cmbSaveOnSend.SelectedItem).RegValue;
			}

			// Only "always" and "never" force SaveOnSendButtonState. "remember", or any other
			// stored value, leaves the button state unchanged.
			if (_emailConfiguration.PromptToSaveEmailOnSend == "always")
			{
				_emailConfiguration.SaveOnSendButtonState = true;
			}
			else if (_emailConfiguration.PromptToSaveEmailOnSend == "never")
			{
				_emailConfiguration.SaveOnSendButtonState = false;
			}

			if (chkBxGenerateOWALink != null) chkBxGenerateOWALink.OnApply();
			// While topics are enabled, every apply sets PromoteCollage to false.
			if (SocialConfiguration.TopicsEnabled.isTrue()) SidebarConfiguration.PromoteCollage.setValue(false);

			// The start page is written only when the setting is editable and the index differs
			// from the one last loaded or applied.
			if (SidebarConfiguration.StartPage.isEditable() && _initialStartPage != cmbStartPage.SelectedIndex)
			{
				_initialStartPage = cmbStartPage.SelectedIndex;
				((KeyValuePair<StartPageEnum, string>)cmbStartPage.SelectedItem).Key.ToSettings();
			}

			// Rebuilds the list and re-reads the stored start page, so the combo shows what
			// settings now hold.
			FillStartPageValues();
			return ApplyLanguageIfNeed();
		}

		public void OnExit()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			InitGenerateOWALink();

			// When the value is read-only, the combo is disabled, and OnApply also skips writing
			// it.
			cmbSaveOnSend.Enabled = !_emailConfiguration.IsPromptToSaveEmailOnSendReadOnly;
			cmbSaveOnSend.DataSource = _saveOnSendCmbValues;
			// A stored value that matches no entry falls back to the "never" entry (see
			// SaveOnSendValueIndex).
			cmbSaveOnSend.SelectedItem = cmbSaveOnSend.Items[SaveOnSendValueIndex(_emailConfiguration.PromptToSaveEmailOnSend)];

			// Overwrites the ProductName text set in the constructor with FullProductName.
			lblNetwork.Text = string.Format(DisplayStrings.lblNetworkText, _brandingConfiguration.FullProductName);
		}

		/// <summary>
		/// A non-null setting value causes a checkbox to be added at row 13, column 1, spanning two
		/// columns, with a DPI-scaled margin. Without a value, no control is created.
		/// </summary>
		private void InitGenerateOWALink()
		{
			if (DNDConfiguration.GenerateOWALinks.getValue() != null)
			{
				this.chkBxGenerateOWALink = new SettingsCheckBox()
				{
					Name = "chkBxGenerateOWALink",
					UseVisualStyleBackColor = true,
					UseCompatibleTextRendering = true,
					Text = DisplayStrings.lblOfficeOnlineLinksText,
					TabIndex = 20,
					AutoSize = true,
					Margin = new Padding(UIUtil.scale(3))
				};
				this.tlpContainer.Controls.Add(this.chkBxGenerateOWALink, 1, 13);
				this.tlpContainer.SetColumnSpan(chkBxGenerateOWALink, 2);

				chkBxGenerateOWALink.Setting = DNDConfiguration.GenerateOWALinks;
			}
		}

		/// <summary>
		/// Returns true when the selection is unchanged. For example, if two cultures loaded,
		/// choosing combo index 2 stores _cultures[1].Name, while index 0 stores an empty string.
		/// Either way it updates _initialLangIndex and returns false.
		/// </summary>
		private bool ApplyLanguageIfNeed()
		{
			if (_initialLangIndex == cmbLanguages.SelectedIndex)
			{
				return true;
			}
			else
			{
				if (cmbLanguages.SelectedIndex == 0)
				{
					SidebarConfiguration.Language.setValue(string.Empty);
				}
				else
				{
					SidebarConfiguration.Language.setValue(_cultures[cmbLanguages.SelectedIndex - 1].Name);
				}

				_initialLangIndex = cmbLanguages.SelectedIndex;

				return false;
			}
		}

		private void SetAdHocShareSectionNotVisible()
		{
			lblAdHocShare.Visible = false;
			btnAdHocShare.Visible = false;
		}

		private void SetLanguagesSectionNotVisible()
		{
			lblTitleLanguage.Visible = false;
			lblUI.Visible = false;
			cmbLanguages.Visible = false;
			pictureBox1.Visible = false;
		}

		private void SetEmailSettingsSectionNotVisible()
		{
			lblTitleEmail.Visible = false;
			picBxEmail.Visible = false;
			chkBxEmail.Visible = false;
			lblSaveOnSend.Visible = false;
			chkBxUniqueName.Visible = false;
			cmbSaveOnSend.Visible = false;
			btnSaveAttsOptions.Visible = false;
		}

		/// <summary>
		/// Parses the comma-separated resource list into specific cultures. Each is shown as its
		/// native name up to "(", in title case. An entry selects itself when the stored language
		/// equals either its two-letter code or its full name, and a later match replaces an
		/// earlier one. With no match, the selection stays on index 0.
		/// </summary>
		private void FillLanguages()
		{
			string selectedLang = SidebarConfiguration.Language.getValue() ?? string.Empty;
			this._cultures = new List<CultureInfo>();
			string[] locales = Resources.Languages.Split(',');

			this.cmbLanguages.Items.Add(DisplayStrings.MatchOutlook);
			cmbLanguages.SelectedIndex = 0;

			for (int i = 0; i < locales.Length; i++)
			{
				try
				{
					CultureInfo c = CultureInfo.CreateSpecificCulture(locales[i]);
					// If NativeName has no "(", IndexOf returns -1 and Substring throws. Because
					// this runs before both Add calls, a failing entry is left out of both lists,
					// keeping _cultures aligned with the combo items.
					string cultureString = c.NativeName.Substring(0, c.NativeName.IndexOf("("));
					this._cultures.Add(c);
					this.cmbLanguages.Items.Add(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(cultureString));
					if (selectedLang.Equals(c.TwoLetterISOLanguageName) || selectedLang.Equals(c.Name))
					{
						cmbLanguages.SelectedIndex = cmbLanguages.Items.Count - 1;
					}
				}
				catch { }
			}

			this._initialLangIndex = cmbLanguages.SelectedIndex;
			if (SidebarConfiguration.Language.isReadOnly()) cmbLanguages.Enabled = false;
		}

		private void FixTitleText()
		{
			lblTitleEmail.TitleText = DisplayStrings.E_mail_Settings;
			lblTitleDnD.TitleText = DisplayStrings.Drag_and_Drop;
			lblTitleNetwork.TitleText = DisplayStrings.Network_Settings;
			lblTitleLanguage.TitleText = DisplayStrings.Language;
			lblStartUp.TitleText = DisplayStrings.StartUp;
		}

		/// <summary>
		/// Searches the combo items linearly. For a value that is unknown or null, it retries once
		/// with "never", so an unknown value like "ask" yields index 1. It returns 0 only if
		/// "never" itself is missing.
		/// </summary>
		private int SaveOnSendValueIndex(string val)
		{
			for (int i = 0; i < this.cmbSaveOnSend.Items.Count; i++)
			{
				if (((SaveOnSendValues)cmbSaveOnSend.Items[i]).RegValue.Equals(val))
				{
					return i;
				}
			}

			if (val != "never") return SaveOnSendValueIndex("never");
			return 0;
		}

		#region Event Handlers
		private void btnNetwork_Click(object sender, EventArgs e)
		{
			using (NetworkConnectionsForm form = new NetworkConnectionsForm())
			{
				form.ShowDialog(this);
			}
		}

		private void btnAdHocShare_Click(object sender, EventArgs e)
		{
			using (AdHocShareSettings form = new AdHocShareSettings(_emailConfiguration, _brandingConfiguration))
			{
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Sends "EditSaveAttachmentsSettings" to every control in the layout that handles page
		/// events, such as one placed with Add. A failure is logged and the loop moves on to the
		/// remaining controls.
		/// </summary>
		private void btnSaveAttsOptions_Click(object sender, EventArgs e)
		{
			foreach (Control ctrl in tlpContainer.Controls)
			{
				if (ctrl is IPrefPageHandlerEvents)
				{
					try
					{
						((IPrefPageHandlerEvents)ctrl).OnEvent("EditSaveAttachmentsSettings");
					}
					catch (Exception ex)
					{
						_log.Error("Failed to open SaveAttachmentsOptions dialog", ex);
					}
				}
			}
		}

		#endregion
		#region StartPage

		/// <summary>
		/// Clearing DataSource first lets the new list replace the old binding. When the stored
		/// page is filtered out, the selection falls back to index 0.
		/// </summary>
		private void FillStartPageValues()
		{
			cmbStartPage.DataSource = null;
			cmbStartPage.Enabled = SidebarConfiguration.StartPage.isEditable();
			List<KeyValuePair<StartPageEnum, string>> startPages = FilterStartPages(StartPageEnum.getDropDownModel());
			cmbStartPage.DataSource = startPages;
			cmbStartPage.DisplayMember = "Value";
			cmbStartPage.SelectedIndex = _initialStartPage = FindSelectedStartPage(startPages);
		}

		private int FindSelectedStartPage(List<KeyValuePair<StartPageEnum, string>> startPages)
		{
			StartPageEnum lastPage = StartPageEnum.FromSettings();

			for (int i = 0; i < startPages.Count; i++)
			{
				if (startPages[i].Key == lastPage) return i;
			}

			return 0;
		}

		/// <summary>
		/// Filter only StartPageEnums defined in settings XML to be presented in the model
		/// </summary>
		/// <param name="startPages">enum of all supported start pages</param>
		/// <returns>filtered model</returns>
		private List<KeyValuePair<StartPageEnum, string>> FilterStartPages(StartPageEnum[] startPages)
		{
			// Keeps the input order. Collage needs topics enabled and uses the branding tab name,
			// or the default label when that name is empty. K2Worklist needs K2 integration, and
			// Updates needs the social tab. AllSites and LastView are always kept, and any other
			// value is dropped.
			List<KeyValuePair<StartPageEnum, string>> res = new List<KeyValuePair<StartPageEnum, string>>();
			KeyValuePair<StartPageEnum, string> pair = new KeyValuePair<StartPageEnum, string>();
			foreach (StartPageEnum startPage in startPages)
			{
				if (startPage == StartPageEnum.Collage)
				{
					if (SocialConfiguration.TopicsEnabled.isTrue())
					{
						string topicsLabel = _brandingConfiguration.TopicsTabName;
						if (string.IsNullOrEmpty(topicsLabel)) topicsLabel = DisplayStrings.Collage;
						pair = new KeyValuePair<StartPageEnum, string>(startPage, topicsLabel);
						res.Add(pair);
					}
				}
				else if (startPage == StartPageEnum.K2Worklist)
				{
					if (K2Configuration.K2Integration.isTrue()) res.Add(new KeyValuePair<StartPageEnum, string>(startPage, DisplayStrings.K2_Worklist));
				}
				else if (startPage == StartPageEnum.AllSites)
				{
					res.Add(new KeyValuePair<StartPageEnum, string>(startPage, DisplayStrings.All_sites));
				}
				else if (startPage == StartPageEnum.Updates)
				{
					if (SocialConfiguration.EnableSocialTab.isTrue()) res.Add(new KeyValuePair<StartPageEnum, string>(startPage, DisplayStrings.Updates));
				}
				else if (startPage == StartPageEnum.LastView)
				{
					res.Add(new KeyValuePair<StartPageEnum, string>(startPage, DisplayStrings.Default_View));
				}
			}

			return res;
		}

		#endregion

		#region Component Designer generated code

		private IContainer components = null;

		private TableLayoutPanel tlpContainer;
		private PictureBox picBxNetwork;
		private TitleLabel lblTitleDnD;
		private PictureBox picBxDnD;
		private SettingsCheckBox chkBxDnD;
		private TitleLabel lblTitleEmail;
		private PictureBox picBxEmail;
		private Label chkBxEmail;
		private SettingsCheckBox chkBxMove;
		private ComboBox cmbSaveOnSend;
		private Label lblSaveOnSend;
		private TitleLabel lblTitleLanguage;
		private Label lblUI;
		private ComboBox cmbLanguages;
		private PictureBox pictureBox1;
		private Label lblAdHocShare;
		private Button btnAdHocShare;
		private Button btnSaveAttsOptions;
		private SettingsCheckBox chkBxUniqueName;
		private TitleLabel lblTitleNetwork;
		private Label lblNetwork;
		private TitleLabel lblStartUp;
		private Label lblStartPage;
		private ComboBox cmbStartPage;
		private Button btnNetwork;
		private PictureBox pictureBox2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Row layout: start page in rows 0–1, drag-and-drop in 6–8, email in 9–12, OWA link in 13
		/// (added at load), ad-hoc share in 14, external control in 17, language in 19–20, and
		/// network in 22–24.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AdvancedPrefs));
			this.tlpContainer = new TableLayoutPanel();
			this.pictureBox2 = new PictureBox();
			this.lblStartUp = new TitleLabel();
			this.lblTitleNetwork = new TitleLabel();
			this.lblTitleDnD = new TitleLabel();
			this.picBxDnD = new PictureBox();
			this.lblTitleEmail = new TitleLabel();
			this.picBxEmail = new PictureBox();
			this.chkBxEmail = new Label();
			this.chkBxDnD = new SettingsCheckBox();
			this.chkBxMove = new SettingsCheckBox();
			this.lblSaveOnSend = new Label();
			this.cmbSaveOnSend = new ComboBox();
			this.lblTitleLanguage = new TitleLabel();
			this.lblUI = new Label();
			this.cmbLanguages = new ComboBox();
			this.pictureBox1 = new PictureBox();
			this.lblAdHocShare = new Label();
			this.btnAdHocShare = new Button();
			this.btnSaveAttsOptions = new Button();
			this.chkBxUniqueName = new SettingsCheckBox();
			this.picBxNetwork = new PictureBox();
			this.lblNetwork = new Label();
			this.lblStartPage = new Label();
			this.cmbStartPage = new ComboBox();
			this.btnNetwork = new Button();
			this.tlpContainer.SuspendLayout();
			((ISupportInitialize)(this.pictureBox2)).BeginInit();
			((ISupportInitialize)(this.picBxDnD)).BeginInit();
			((ISupportInitialize)(this.picBxEmail)).BeginInit();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			((ISupportInitialize)(this.picBxNetwork)).BeginInit();
			this.SuspendLayout();
			//
			// btnNetwork
			//
			resources.ApplyResources(this.btnNetwork, "btnNetwork");
			this.btnNetwork.Name = "btnNetwork";
			this.btnNetwork.UseCompatibleTextRendering = true;
			this.btnNetwork.UseVisualStyleBackColor = true;
			this.btnNetwork.Click += new EventHandler(this.btnNetwork_Click);
			//
			// tlpContainer
			//
			resources.ApplyResources(this.tlpContainer, "tlpContainer");
			this.tlpContainer.Controls.Add(this.pictureBox2, 0, 1);
			this.tlpContainer.Controls.Add(this.lblStartUp, 0, 0);
			this.tlpContainer.Controls.Add(this.lblTitleNetwork, 0, 22);
			this.tlpContainer.Controls.Add(this.lblTitleDnD, 0, 6);
			this.tlpContainer.Controls.Add(this.picBxDnD, 0, 7);
			this.tlpContainer.Controls.Add(this.lblTitleEmail, 0, 9);
			this.tlpContainer.Controls.Add(this.picBxEmail, 0, 10);
			this.tlpContainer.Controls.Add(this.chkBxEmail, 1, 10);
			this.tlpContainer.Controls.Add(this.chkBxDnD, 1, 7);
			this.tlpContainer.Controls.Add(this.chkBxMove, 1, 8);
			this.tlpContainer.Controls.Add(this.lblSaveOnSend, 1, 11);
			this.tlpContainer.Controls.Add(this.cmbSaveOnSend, 2, 11);
			this.tlpContainer.Controls.Add(this.lblTitleLanguage, 0, 19);
			this.tlpContainer.Controls.Add(this.lblUI, 1, 20);
			this.tlpContainer.Controls.Add(this.cmbLanguages, 2, 20);
			this.tlpContainer.Controls.Add(this.pictureBox1, 0, 20);
			this.tlpContainer.Controls.Add(this.lblAdHocShare, 1, 14);
			this.tlpContainer.Controls.Add(this.btnAdHocShare, 2, 14);
			this.tlpContainer.Controls.Add(this.btnSaveAttsOptions, 2, 10);
			this.tlpContainer.Controls.Add(this.chkBxUniqueName, 1, 12);
			this.tlpContainer.Controls.Add(this.picBxNetwork, 0, 23);
			this.tlpContainer.Controls.Add(this.lblNetwork, 1, 24);
			this.tlpContainer.Controls.Add(this.btnNetwork, 2, 24);
			this.tlpContainer.Controls.Add(this.lblStartPage, 1, 1);
			this.tlpContainer.Controls.Add(this.cmbStartPage, 2, 1);
			this.tlpContainer.MinimumSize = new Size(300, 305);
			this.tlpContainer.Name = "tlpContainer";
			//
			// pictureBox2
			//
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			//
			// lblStartUp
			//
			resources.ApplyResources(this.lblStartUp, "lblStartUp");
			this.tlpContainer.SetColumnSpan(this.lblStartUp, 3);
			this.lblStartUp.Name = "lblStartUp";
			this.lblStartUp.TabStop = false;
			//
			// lblTitleNetwork
			//
			resources.ApplyResources(this.lblTitleNetwork, "lblTitleNetwork");
			this.tlpContainer.SetColumnSpan(this.lblTitleNetwork, 3);
			this.lblTitleNetwork.Name = "lblTitleNetwork";
			this.lblTitleNetwork.TabStop = false;
			//
			// lblTitleDnD
			//
			resources.ApplyResources(this.lblTitleDnD, "lblTitleDnD");
			this.tlpContainer.SetColumnSpan(this.lblTitleDnD, 3);
			this.lblTitleDnD.Name = "lblTitleDnD";
			this.lblTitleDnD.TabStop = false;
			//
			// picBxDnD
			//
			resources.ApplyResources(this.picBxDnD, "picBxDnD");
			this.picBxDnD.Name = "picBxDnD";
			this.tlpContainer.SetRowSpan(this.picBxDnD, 2);
			this.picBxDnD.TabStop = false;
			//
			// lblTitleEmail
			//
			resources.ApplyResources(this.lblTitleEmail, "lblTitleEmail");
			this.tlpContainer.SetColumnSpan(this.lblTitleEmail, 3);
			this.lblTitleEmail.Name = "lblTitleEmail";
			this.lblTitleEmail.TabStop = false;
			//
			// picBxEmail
			//
			resources.ApplyResources(this.picBxEmail, "picBxEmail");
			this.picBxEmail.Name = "picBxEmail";
			this.tlpContainer.SetRowSpan(this.picBxEmail, 2);
			this.picBxEmail.TabStop = false;
			//
			// chkBxEmail
			//
			resources.ApplyResources(this.chkBxEmail, "chkBxEmail");
			this.chkBxEmail.Name = "chkBxEmail";
			//
			// chkBxDnD
			//
			resources.ApplyResources(this.chkBxDnD, "chkBxDnD");
			this.tlpContainer.SetColumnSpan(this.chkBxDnD, 2);
			this.chkBxDnD.Name = "chkBxDnD";
			this.chkBxDnD.UseVisualStyleBackColor = true;
			//
			// chkBxMove
			//
			resources.ApplyResources(this.chkBxMove, "chkBxMove");
			this.tlpContainer.SetColumnSpan(this.chkBxMove, 2);
			this.chkBxMove.Name = "chkBxMove";
			this.chkBxMove.UseVisualStyleBackColor = true;
			//
			// lblSaveOnSend
			//
			resources.ApplyResources(this.lblSaveOnSend, "lblSaveOnSend");
			this.lblSaveOnSend.Name = "lblSaveOnSend";
			//
			// cmbSaveOnSend
			//
			this.cmbSaveOnSend.DisplayMember = "DispValue";
			this.cmbSaveOnSend.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSaveOnSend.FormattingEnabled = true;
			resources.ApplyResources(this.cmbSaveOnSend, "cmbSaveOnSend");
			this.cmbSaveOnSend.Name = "cmbSaveOnSend";
			this.cmbSaveOnSend.ValueMember = "RegValue";
			//
			// lblTitleLanguage
			//
			resources.ApplyResources(this.lblTitleLanguage, "lblTitleLanguage");
			this.tlpContainer.SetColumnSpan(this.lblTitleLanguage, 3);
			this.lblTitleLanguage.Name = "lblTitleLanguage";
			this.lblTitleLanguage.TabStop = false;
			//
			// lblUI
			//
			resources.ApplyResources(this.lblUI, "lblUI");
			this.lblUI.Name = "lblUI";
			//
			// cmbLanguages
			//
			resources.ApplyResources(this.cmbLanguages, "cmbLanguages");
			this.cmbLanguages.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbLanguages.FormattingEnabled = true;
			this.cmbLanguages.Name = "cmbLanguages";
			//
			// pictureBox1
			//
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.tlpContainer.SetRowSpan(this.pictureBox1, 4);
			this.pictureBox1.TabStop = false;
			//
			// lblAdHocShare
			//
			resources.ApplyResources(this.lblAdHocShare, "lblAdHocShare");
			this.lblAdHocShare.Name = "lblAdHocShare";
			//
			// btnAdHocShare
			//
			resources.ApplyResources(this.btnAdHocShare, "btnAdHocShare");
			this.btnAdHocShare.Name = "btnAdHocShare";
			this.btnAdHocShare.UseVisualStyleBackColor = true;
			this.btnAdHocShare.Click += new EventHandler(this.btnAdHocShare_Click);
			//
			// btnSaveAttsOptions
			//
			resources.ApplyResources(this.btnSaveAttsOptions, "btnSaveAttsOptions");
			this.btnSaveAttsOptions.Name = "btnSaveAttsOptions";
			this.btnSaveAttsOptions.UseVisualStyleBackColor = true;
			this.btnSaveAttsOptions.Click += new EventHandler(this.btnSaveAttsOptions_Click);
			//
			// chkBxUniqueName
			//
			resources.ApplyResources(this.chkBxUniqueName, "chkBxUniqueName");
			this.tlpContainer.SetColumnSpan(this.chkBxUniqueName, 2);
			this.chkBxUniqueName.Name = "chkBxUniqueName";
			this.chkBxUniqueName.UseVisualStyleBackColor = true;
			//
			// picBxNetwork
			//
			resources.ApplyResources(this.picBxNetwork, "picBxNetwork");
			this.picBxNetwork.Name = "picBxNetwork";
			this.tlpContainer.SetRowSpan(this.picBxNetwork, 2);
			this.picBxNetwork.TabStop = false;
			//
			// lblNetwork
			//
			resources.ApplyResources(this.lblNetwork, "lblNetwork");
			this.lblNetwork.Name = "lblNetwork";
			//
			// lblStartPage
			//
			resources.ApplyResources(this.lblStartPage, "lblStartPage");
			this.lblStartPage.Name = "lblStartPage";
			//
			// cmbStartPage
			//
			this.cmbStartPage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbStartPage.FormattingEnabled = true;
			resources.ApplyResources(this.cmbStartPage, "cmbStartPage");
			this.cmbStartPage.Name = "cmbStartPage";
			//
			// AdvancedPrefs
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.tlpContainer);
			this.Name = "AdvancedPrefs";
			this.tlpContainer.ResumeLayout(false);
			this.tlpContainer.PerformLayout();
			((ISupportInitialize)(this.pictureBox2)).EndInit();
			((ISupportInitialize)(this.picBxDnD)).EndInit();
			((ISupportInitialize)(this.picBxEmail)).EndInit();
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			((ISupportInitialize)(this.picBxNetwork)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
