/*
 * Builds a two-column grid of sign-in choices and keeps its widgets' enabled and selected states
 * consistent. The choices are a Windows radio with a client-certificate check box, a custom radio
 * with user name, password and an optional save-password box, and a browser radio with a gray tip.
 * The constructor creates the three groups in that order, so the grid rows follow it. Afterwards,
 * setSiteUrl, setEnabled and the setters that call setSecurityMode adjust the widgets from code.
 * The radio selection adapters re-sync the fields when the user clicks and forward the event to
 * listeners added through addAuthMethodSelectionListener. When the friendly-credentials branding
 * flag is on, the user name field gets a suggestion list that searches saved site configurations
 * later and fills the password from the one picked.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
	using System;

	using List = java.util.List;
	using ArrayList = java.util.ArrayList;
	using Collections = java.util.Collections;
	using Comparator = java.util.Comparator;
	using Iterator = java.util.Iterator;
	using Function = java.util.function.Function;
	using ToDoubleFunction = java.util.function.ToDoubleFunction;
	using ToLongFunction = java.util.function.ToLongFunction;
	using ToIntFunction = java.util.function.ToIntFunction;
	using Runnable = java.lang.Runnable;
	using SWT = org.eclipse.swt.SWT;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Label = org.eclipse.swt.widgets.Label;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JColl = com.daltedor.common.collections.JColl;
	using ListenerList = org.eclipse.core.runtime.ListenerList;
	using MnemonicsManager = org.eclipse.ui.views.markers.MnemonicsManager;
	using TightContainer = com.daltedor.common.controls.TightContainer;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using GridData = org.eclipse.swt.layout.GridData;
	using JFileUtil = com.daltedor.common.JFileUtil;
	using Office365AuthHelpers = com.daltedor.utils.Office365AuthHelpers;
	using AuthenticationType = com.daltedor.contentlibrary.AuthenticationType;
	using TextualField = com.daltedor.common.controls.TextualField;
	using Text = org.eclipse.swt.widgets.Text;
	using Button = org.eclipse.swt.widgets.Button;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using Image = org.eclipse.swt.graphics.Image;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using DummySiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.DummySiteConfiguration;
	using SelectionListener = org.eclipse.swt.events.SelectionListener;
	using ModifyListener = org.eclipse.swt.events.ModifyListener;
	using Activator = com.daltedor.common.Activator;
	using IConfigurationProvider = com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using SelectionAdapter = org.eclipse.swt.events.SelectionAdapter;
	using SelectionEvent = org.eclipse.swt.events.SelectionEvent;
	using TextWithSuggestedList = com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList;
	using Style = com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList.Style;
	using BrandingProvider = com.daltedor.sharepoint.sidebar.extensions.BrandingProvider;
	using StyledText = org.eclipse.swt.custom.StyledText;
	using Color = org.eclipse.swt.graphics.Color;
	using ISuggestedLabelsProvider = com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider;
	using ISuggestedListOwner = com.daltedor.sharepoint.sidebar.toolkit.ISuggestedListOwner;
	using Callback = com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback;

	public class Authentication : TightContainer
	{
		private string _siteUrl;
		private TextWithSuggestedList _suggestedListControl;
		private TextualField txtUserName;
		private Text txtPassword;
		private Button radioAuthBrowser;
		private Button radioAuthWindows;
		private Button radioAuthCustom;
		private Button chkUseClientCertificate;
		/// <summary>
		/// True only while setSiteUrl itself has disabled the Windows radio, so a later
		/// non-matching URL re-enables only what this class turned off, and setEnabled keeps the
		/// radio off while it is set.
		/// </summary>
		private bool _windowsAuthDisabledByUrl;
		private ListenerList _authMethodSelectionListeners;
		/// <summary>
		/// Set to true in the constructor and not changed in the code shown; isIntegratedSecurity
		/// and useClientCertificate require it.
		/// </summary>
		private bool _supportIntegratedSecurity;
		private Button chkSavePassword;
		/// <summary>
		/// Read once from the global configuration; while true, the save-password box stays
		/// disabled whichever method is chosen.
		/// </summary>
		private bool savePasswordReadonly;
		/// <summary>
		/// Set by disableUserNameEditing; every later step that enables the user name field checks
		/// it first, so the field stays read-only.
		/// </summary>
		private bool userNameEditingDisabled;
		private UpdateCredentialsData _updateCredentialsData;

		private void AddWindowsAuthButton(MnemonicsManager mnemonicsManager, ISiteConfiguration siteConfiguration, bool strictEditPassword)
		{
			bool strictEditPasswordValue = strictEditPassword;
			GridData windowsGridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			windowsGridData.horizontalSpan = 2;
			// A height hint of zero gives the radio's row no height for cloud sites, while the
			// button still exists for the selection logic.
			if (siteConfiguration.isCloud())
			{
				windowsGridData.heightHint = 0;
			}
			radioAuthWindows = new Button(this, SWT.RADIO);
			radioAuthWindows.setLayoutData(windowsGridData);
			radioAuthWindows.setText(mnemonicsManager.assign(SideBarMessages.AuthenticationCredentialsWindows));
			// In strict password mode all three radios are created disabled, so the user cannot
			// change the method.
			radioAuthWindows.setEnabled(!strictEditPasswordValue);
			radioAuthWindows.addSelectionListener(new AnonymousSelectionAdapter(this));
			GridData checkboxGridData = new GridData(SWT.LEFT, SWT.FILL, true, true);
			checkboxGridData.horizontalSpan = 2;
			checkboxGridData.horizontalIndent = 34;
			chkUseClientCertificate = new Button(this, SWT.CHECK);
			chkUseClientCertificate.setLayoutData(checkboxGridData);
			chkUseClientCertificate.setText(mnemonicsManager.assign(SideBarMessages.AuthenticationUseClientCertificate));
			chkUseClientCertificate.setSelection(false);
			// The radio starts unselected, so the certificate box starts disabled until Windows is
			// chosen.
			chkUseClientCertificate.setEnabled(radioAuthWindows.getSelection());
			chkUseClientCertificate.addSelectionListener(new AnonymousSelectionAdapter1(this));
			// The box is hidden and dropped from the layout unless the control runs in an embedded
			// window and branding allows client certificates.
			if (!JUIUtil.EMBEDDED_WINDOW || BrandingProvider.DisableClientCertificateAuthentication.isTrue())
			{
				JUIUtil.setVisibleAndExclude(chkUseClientCertificate, false);
			}
		}

		private void addCustomAuthButton(MnemonicsManager mnemonicsManager, ISiteConfiguration siteConfiguration, bool showSavePasswordCheckbox, bool strictEditPassword)
		{
			bool strictEditPasswordValue = strictEditPassword;
			bool showSavePasswordCheckboxValue = showSavePasswordCheckbox;
			GridData customGridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			customGridData.horizontalSpan = 2;
			if (siteConfiguration.isCloud())
			{
				customGridData.heightHint = 0;
			}
			radioAuthCustom = new Button(this, SWT.RADIO);
			radioAuthCustom.setLayoutData(customGridData);
			radioAuthCustom.setText(mnemonicsManager.assign(SideBarMessages.AuthenticationCredentialsCustom));
			radioAuthCustom.setEnabled(!strictEditPasswordValue);
			radioAuthCustom.addSelectionListener(new AnonymousSelectionAdapter2(this));
			// User name
			Label userNameLabel = new Label(this, SWT.NONE);
			userNameLabel.setText(mnemonicsManager.assign(SideBarMessages.AuthenticationUsername));
			GridData userNameLabelGridData = new GridData(SWT.LEFT, SWT.CENTER, false, false);
			// The labels are indented under the custom radio only when that radio's row is shown,
			// that is for non-cloud sites.
			if (!siteConfiguration.isCloud())
			{
				userNameLabelGridData.horizontalIndent = 34;
			}
			userNameLabel.setLayoutData(userNameLabelGridData);
			// With friendly credentials off, _suggestedListControl stays null and txtUserName is a
			// plain bordered field; otherwise txtUserName wraps the suggestion control's text, and
			// the rest of the class works only through txtUserName.
			_suggestedListControl = !BrandingProvider.SC_ENABLE_FRIENDLY_CREDENTIALS.isTrue() ? null : new TextWithSuggestedList(new AuthenticationOwner(this), new AuthenticationLabelsProvider(this), this, null, new AnonymousStyle(this));
			txtUserName = _suggestedListControl == null ? new TextualField(this, SWT.BORDER) : new TextualField(_suggestedListControl.getText());
			GridData userNameGridData = new GridData(SWT.LEFT, SWT.FILL, true, true);

			// The minimum width is passed through JUIUtil.scale so it follows display scaling.
			userNameGridData.minimumWidth = JUIUtil.scale(150);
			txtUserName.setLayoutData(userNameGridData);
			if (siteConfiguration.isCloud())
			{
				txtUserName.setFocus();
			}
			// Both fields start disabled; setSecurityMode, setEnableCustomCredentials or the
			// custom radio's adapter enable them later.
			JUIUtil.setEditableAndEnabled(txtUserName, false);
			if (JTextUtil.notEmpty(SideBarMessages.AuthenticationSiteUserExample))
			{
				// This empty label fills the first column so the example text lines up under the
				// user name field.
				new Label(this, SWT.NONE);
				Label userExampleLabel = new Label(this, SWT.LEFT);
				userExampleLabel.setText(SideBarMessages.AuthenticationSiteUserExample);
				userExampleLabel.setForeground(JUIUtil.getGrayTextColor());
				JUIUtil.setCssClassName(userExampleLabel, "Comment");
			}
			// Password
			Label passwordLabel = new Label(this, SWT.NONE);
			passwordLabel.setText(mnemonicsManager.assign(SideBarMessages.AuthenticationPassword));
			GridData passwordLabelGridData = new GridData(SWT.LEFT, SWT.CENTER, false, false);
			if (!siteConfiguration.isCloud())
			{
				passwordLabelGridData.horizontalIndent = 34;
			}
			passwordLabel.setLayoutData(passwordLabelGridData);
			txtPassword = new Text(this, SWT.BORDER | SWT.PASSWORD);
			GridData passwordGridData = new GridData(SWT.LEFT, SWT.FILL, true, true);
			passwordGridData.minimumWidth = JUIUtil.scale(150);
			txtPassword.setLayoutData(passwordGridData);
			txtPassword.setEnabled(false);
			// In update mode, focus goes to the password when the method is fixed by strict mode,
			// otherwise to the user name; this can override the cloud focus set above.
			if (_updateCredentialsData._updateCredentialsMode)
			{
				if (strictEditPasswordValue)
				{
					txtPassword.setFocus();
				}
				else
				{
					txtUserName.setFocus();
				}
			}

			// Without the global save-password feature, chkSavePassword stays null. The other
			// methods then skip it, and getSavePassword reports true.
			if (showSavePasswordCheckboxValue)
			{
				new Label(this, SWT.NONE);
				chkSavePassword = new Button(this, SWT.CHECK);
				chkSavePassword.setText(SideBarMessages.Authentication_SavePassword);
			}
		}

		private void addBrowserAuthButton(MnemonicsManager mnemonicsManager, bool strictEditPassword)
		{
			bool strictEditPasswordValue = strictEditPassword;
			GridData autoGridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			autoGridData.horizontalSpan = 2;
			this.radioAuthBrowser = new Button(this, SWT.RADIO);
			this.radioAuthBrowser.setLayoutData(autoGridData);
			this.radioAuthBrowser.setText(mnemonicsManager.assign(SideBarMessages.Authentication_UseBrowserAuthentication));
			// The browser radio is created unselected, so the initial method depends on a later
			// setter call.
			this.radioAuthBrowser.setSelection(false);
			this.radioAuthBrowser.setEnabled(!strictEditPasswordValue);
			this.radioAuthBrowser.addSelectionListener(new AnonymousSelectionAdapter3(this));
			// An empty tip text hides the browser radio and drops it from the layout; the tip
			// label below is still created, with that empty text.
			if (JTextUtil.IsNullOrEmpty(SideBarMessages.AuthenticationBrowserTip))
			{
				JUIUtil.setVisibleAndExclude(this.radioAuthBrowser, false);
			}
			Label browserAuthTip = new Label(this, SWT.LEFT);
			browserAuthTip.setText(SideBarMessages.AuthenticationBrowserTip);
			browserAuthTip.setForeground(JUIUtil.getGrayTextColor());
			JUIUtil.setCssClassName(browserAuthTip, "Comment");
			GridData tipGridData = new GridData(SWT.LEFT, SWT.CENTER, false, false);
			tipGridData.horizontalSpan = 2;
			tipGridData.horizontalIndent = 34;
			browserAuthTip.setLayoutData(tipGridData);
		}

		public virtual bool isIntegratedSecurity()
		{
			// Both the support flag and the Windows radio's selection must be true.
			if (_supportIntegratedSecurity && this.radioAuthWindows.getSelection())
			{
				return true;
			}
			return false;
		}

		public virtual void setBrowserAuthentication()
		{
			this.setSecurityMode(AuthenticationType.BROWSER);
		}

		/// <summary>
		/// Only disables the matching radio and leaves its selection as it is; any other type
		/// changes nothing.
		/// </summary>
		public virtual void disableAuthCheckBox(AuthenticationType type)
		{
			if (type.Equals(AuthenticationType.INTEGRATED))
			{
				this.radioAuthWindows.setEnabled(false);
			}
			else if (type.Equals(AuthenticationType.CUSTOM))
			{
				this.radioAuthCustom.setEnabled(false);
			}
			else if (type.Equals(AuthenticationType.BROWSER))
			{
				this.radioAuthBrowser.setEnabled(false);
			}
		}

		/// <summary>
		/// Selects exactly the radio matching authType and derives the dependent widgets from the
		/// new selection. Example: BROWSER turns Windows and custom off, leaves the certificate box
		/// disabled and unchecked, disables user name and password, and selects browser. Setting a
		/// selection from code does not send SWT selection events, so listeners added through
		/// addAuthMethodSelectionListener are not told.
		/// </summary>
		private void setSecurityMode(AuthenticationType authType)
		{
			this.radioAuthWindows.setSelection(authType.Equals(AuthenticationType.INTEGRATED));
			this.chkUseClientCertificate.setEnabled(this.radioAuthWindows.getSelection());
			// The certificate box is pre-checked only when Windows is chosen and the site
			// configuration holds a non-empty client certificate id.
			this.chkUseClientCertificate.setSelection(this.radioAuthWindows.getSelection() && JTextUtil.notEmpty(_updateCredentialsData._siteConfiguration.getClientCertificateId()));
			if (this.radioAuthCustom.getSelection() != authType.Equals(AuthenticationType.CUSTOM))
			{
				this.radioAuthCustom.setSelection(authType.Equals(AuthenticationType.CUSTOM));
			}
			if (this.chkSavePassword != null)
			{
				this.chkSavePassword.setEnabled(this.radioAuthCustom.getSelection() && !savePasswordReadonly);
			}
			JUIUtil.setEditableAndEnabled(this.txtUserName, this.radioAuthCustom.getSelection() && !userNameEditingDisabled);
			this.txtPassword.setEnabled(this.radioAuthCustom.getSelection());
			this.radioAuthBrowser.setSelection(authType.Equals(AuthenticationType.BROWSER));
		}

		private void setEnableCustomCredentials(bool enabled)
		{
			bool enabledValue = enabled;
			// Returns early when the radio is already in the requested state, so the fields and
			// the custom selection are left untouched.
			if (this.radioAuthCustom.isEnabled() == enabledValue)
			{
				return;
			}
			this.radioAuthCustom.setEnabled(enabledValue);
			JUIUtil.setEditableAndEnabled(this.txtUserName, enabledValue && !userNameEditingDisabled);
			this.txtPassword.setEnabled(enabledValue);
			if (this.chkSavePassword != null)
			{
				this.chkSavePassword.setEnabled(enabledValue && !savePasswordReadonly);
			}
			// A disabled custom method cannot stay selected, so its selection is cleared; no other
			// radio is selected here.
			if (!enabledValue)
			{
				this.radioAuthCustom.setSelection(false);
			}
		}

		/// <summary>
		/// Creates the grid in a fixed order. Windows, custom and browser rows follow one another,
		/// and disableUserNameEditing later appends its tip after them.
		/// </summary>
		public Authentication(Composite parent, int style, MnemonicsManager mnemonicsManager, ISiteConfiguration siteConfiguration, bool updateCredentialsMode) : base(parent, style)
		{
			bool updateCredentialsModeValue = updateCredentialsMode;
			_authMethodSelectionListeners = new ListenerList();
			_supportIntegratedSecurity = true;
			savePasswordReadonly = GlobalSitesConfiguration.getGlobalSitesConfiguration().isSavePasswordReadonly();
			bool showSavePasswordCheckbox = GlobalSitesConfiguration.getGlobalSitesConfiguration().isSavePasswordFeatureEnabled();
			// Must be assigned before the add methods run, because addCustomAuthButton reads the
			// update mode when it sets focus.
			_updateCredentialsData = new UpdateCredentialsData(this, siteConfiguration, updateCredentialsModeValue);
			// Strict mode needs all three: NEVER_REMEMBER is false for the site, the control is in
			// update mode, and the site already has a user name.
			bool strictEditPassword = ISiteConfiguration.Properties.NEVER_REMEMBER.isFalse(siteConfiguration) && _updateCredentialsData._updateCredentialsMode && JTextUtil.notEmpty(siteConfiguration.getUsername());
			GridLayout gl = new GridLayout();
			// Labels go in the first column and fields in the second; radios and tips span both
			// columns.
			gl.numColumns = 2;
			gl.marginWidth = 0;
			gl.marginHeight = 0;
			gl.verticalSpacing = JUIUtil.scale(5);
			this.setLayout(gl);
			AddWindowsAuthButton(mnemonicsManager, siteConfiguration, strictEditPassword);
			addCustomAuthButton(mnemonicsManager, siteConfiguration, showSavePasswordCheckbox, strictEditPassword);
			addBrowserAuthButton(mnemonicsManager, strictEditPassword);
		}

		/// <summary>
		/// Stores the URL that the suggestion provider and its comparator read for same-domain
		/// filtering and host ordering.
		/// </summary>
		public virtual void setSiteUrl(string siteUrl)
		{
			this._siteUrl = siteUrl;
			// For a URL that Office365AuthHelpers recognizes, a selected Windows method moves to
			// browser when browser is enabled, then Windows is disabled and the flag recorded.
			// Example: matching URL A disables Windows and sets the flag. A non-matching URL B
			// then re-enables it and clears the flag, and B again changes nothing.
			if (Office365AuthHelpers.isOffice365Url(siteUrl))
			{
				if (this.isIntegratedSecurity() && this.radioAuthBrowser.isEnabled())
				{
					this.setBrowserAuthentication();
				}
				this.disableAuthCheckBox(AuthenticationType.INTEGRATED);
				_windowsAuthDisabledByUrl = true;
			}
			else if (_windowsAuthDisabledByUrl)
			{
				this.radioAuthWindows.setEnabled(true);
				_windowsAuthDisabledByUrl = false;
			}
		}

		public virtual string getSiteUrl()
		{
			return this._siteUrl;
		}

		public virtual string getUsername()
		{
			// Never returns null; a null text becomes an empty string.
			return JTextUtil.nullToEmpty(this.txtUserName.getText());
		}

		public virtual void setUsername(string value)
		{
			this.txtUserName.setText(value);
			// A read-only field stays enabled when it has a value to show; a read-only empty field
			// is disabled.
			this.txtUserName.setEnabled(this.txtUserName.getEditable() || JTextUtil.notEmpty(value));
		}

		public virtual string getPassword()
		{
			return JTextUtil.nullToEmpty(this.txtPassword.getText());
		}

		public virtual void setPassword(string value)
		{
			this.txtPassword.setText(value);
		}

		public virtual bool isCustomSecurity()
		{
			return this.radioAuthCustom.getSelection();
		}

		public virtual bool isBrowserAuthentication()
		{
			return this.radioAuthBrowser.getSelection();
		}

		public virtual bool useClientCertificate()
		{
			// Requires the Windows method as well as a checked box, so a box left checked after
			// switching methods is ignored.
			if (this.isIntegratedSecurity() && this.chkUseClientCertificate.getSelection())
			{
				return true;
			}
			return false;
		}

		public virtual void setIntegratedSecurity()
		{
			this.setSecurityMode(AuthenticationType.INTEGRATED);
		}

		public virtual void setCustomAuthentication()
		{
			this.setSecurityMode(AuthenticationType.CUSTOM);
		}

		public virtual void addUsernameModifyListener(ModifyListener listener)
		{
			this.txtUserName.addModifyListener(listener);
		}

		public virtual void addPasswordModifyListener(ModifyListener listener)
		{
			this.txtPassword.addModifyListener(listener);
		}

		public virtual void addAuthMethodSelectionListener(SelectionListener listener)
		{
			// Listeners are called only from the radio and certificate adapters, that is on user
			// clicks, and not from setSecurityMode.
			_authMethodSelectionListeners.add(listener);
		}

		public virtual void disableCustomCredentials()
		{
			// Moves the selection to Windows first so a method stays selected once custom is
			// disabled and its selection cleared.
			if (this.radioAuthCustom.getSelection())
			{
				this.radioAuthWindows.setSelection(true);
			}
			setEnableCustomCredentials(false);
		}

		/// <summary>
		/// Enabling turns on the radios again, except Windows while the site URL rules it out,
		/// unless it is selected. Disabling turns off only the unselected ones, so the chosen
		/// method keeps its enabled state.
		/// </summary>
		public override void setEnabled(bool enabled)
		{
			bool enabledValue = enabled;
			base.setEnabled(enabledValue);
			if (enabledValue || !this.radioAuthBrowser.getSelection())
			{
				this.radioAuthBrowser.setEnabled(enabledValue);
			}
			// Custom selected and enabling: its fields are enabled too. Custom unselected and
			// disabling: radio and fields are disabled. Custom unselected and enabling: only the
			// radio is enabled, and the fields wait for a selection. Custom selected and
			// disabling: nothing changes.
			if (this.radioAuthCustom.getSelection() == enabledValue)
			{
				setEnableCustomCredentials(enabledValue);
			}
			else if (enabledValue)
			{
				this.radioAuthCustom.setEnabled(true);
			}
			// Example: enabling while Windows is unselected and _windowsAuthDisabledByUrl is true
			// leaves Windows disabled.
			if (enabledValue ? (this.radioAuthWindows.getSelection() || !_windowsAuthDisabledByUrl) : !this.radioAuthWindows.getSelection())
			{
				this.radioAuthWindows.setEnabled(enabledValue);
			}
		}

		public virtual void setSavePassword(bool b)
		{
			bool value = b;
			if (this.chkSavePassword != null)
			{
				this.chkSavePassword.setSelection(value);
			}
		}

		public virtual bool getSavePassword()
		{
			if (this.chkSavePassword != null)
			{
				return this.chkSavePassword.getSelection();
			}
			// With no check box shown, saving counts as on.
			return true;
		}

		public virtual void disableUserNameEditing()
		{
			// The flag keeps later enabling steps from making the user name editable again.
			userNameEditingDisabled = true;
			JUIUtil.setEditableAndEnabled(this.txtUserName, false);
			// Each call appends another full-width tip label at the end of the grid.
			Label label = new Label(this, SWT.NONE);
			label.setLayoutData(new GridData(SWT.FILL, SWT.FILL, false, false, 2, 1));
			label.setText(SideBarMessages.AuthenticationCannotEditUsernameTip);
		}

		/// <summary>
		/// Supplies user name suggestions taken from saved site configurations; items are
		/// ISiteConfiguration objects, with DummySiteConfiguration standing for free text.
		/// </summary>
		private class AuthenticationLabelsProvider : ISuggestedLabelsProvider
		{
			private readonly Authentication outerInstance;

			public AuthenticationLabelsProvider(Authentication outerInstance)
			{
				this.outerInstance = outerInstance;
				// A missing EnhancedCredentialsSupport setting or "prefix" selects prefix mode,
				// and "domain" selects domain mode, ignoring case. Any other value leaves both
				// off, so getStartWithLabels never schedules a search.
				registryValue = Activator.getSettingsProvider().getValue("EnhancedCredentialsSupport");
				isPrefix = registryValue == null || string.Equals("prefix", registryValue, StringComparison.OrdinalIgnoreCase);
				isDomain = registryValue != null && string.Equals("domain", registryValue, StringComparison.OrdinalIgnoreCase);
			}

			private string registryValue;

			private bool isPrefix;

			private bool isDomain;

			public virtual bool initialize()
			{
				return false;
			}

			/// <summary>
			/// In prefix mode every configuration qualifies. In domain mode only those whose URL
			/// JFileUtil.isSameDomain matches with the current site URL qualify. With neither mode,
			/// none qualify.
			/// </summary>
			private bool qualifies(ISiteConfiguration config)
			{
				if (!isPrefix)
				{
					if (!isDomain || !JFileUtil.isSameDomain(outerInstance.getSiteUrl(), config.getSiteUrl()))
					{
						return false;
					}
				}
				return true;
			}

			private string getSiteHost(ISiteConfiguration config)
			{
				return JFileUtil.getHost(config.getSiteUrl());
			}

			/// <summary>
			/// userInput is not used. Example: user name "user1" on host "host.example" with
			/// withPath gives "user1 [host.example]".
			/// </summary>
			public virtual string getLabel(ISiteConfiguration config, string userInput, bool withPath)
			{
				string value = config.getUsername();
				if (withPath)
				{
					value += " [" + getSiteHost(config) + "]";
				}
				return value;
			}

			public virtual bool isDummy(ISiteConfiguration item)
			{
				return item is DummySiteConfiguration;
			}

			public virtual Image getImage(ISiteConfiguration term)
			{
				return null;
			}

			public virtual string getLabel(ISiteConfiguration term)
			{
				return this.getLabel(term, null, false);
			}

			public virtual ISiteConfiguration[] toArray(List items)
			{
				// The array is sized to the list so toArray fills it and returns a typed array.
				ISiteConfiguration[] arr = new ISiteConfiguration[items.size()];
				return (ISiteConfiguration[]) items.toArray(arr);
			}

			/// <summary>
			/// Always returns an empty array at once. When the branding flag is on and a mode is
			/// active, the real matches are computed by startWithLabelsUI through JUIUtil.asyncExec
			/// and passed to cb.done; otherwise cb is never called.
			/// </summary>
			public virtual ISiteConfiguration[] getStartWithLabels(string startsWith, Callback cb)
			{
				if (BrandingProvider.SC_SP_ENHANCED_CREDENTIALS_SUPPORT_VISIBLE.isTrue())
				{
					if (isPrefix || isDomain)
					{
						JUIUtil.asyncExec(new AnonymousRunnable(this, startsWith, cb));
					}
				}

				return new ISiteConfiguration[0];
			}

			/// <summary>
			/// Captures the typed text and callback so startWithLabelsUI can run later.
			/// </summary>
			private class AnonymousRunnable : Runnable
			{
				private readonly AuthenticationLabelsProvider outerInstance;

				private string startsWith;
				private Callback cb;

				public AnonymousRunnable(AuthenticationLabelsProvider outerInstance, string startsWith, Callback cb)
				{
					this.outerInstance = outerInstance;
					this.startsWith = startsWith;
					this.cb = cb;
				}

				public virtual void run()
				{
					outerInstance.startWithLabelsUI(startsWith, cb);
				}
			}

			public virtual ISiteConfiguration[] getMatchLabels(string label)
			{
				// Exact matches are not looked up; the result is always empty.
				return new ISiteConfiguration[0];
			}

			public virtual ISiteConfiguration getDummyItem(string label)
			{
				// Wraps free text as a dummy item, which isDummy recognizes.
				return new DummySiteConfiguration(label);
			}

			private void startWithLabelsUI(string startsWith, Callback cb)
			{
				IConfigurationProvider configurationProvider = ExtensionsHelper.getConfigurationProvider();
				List sites = configurationProvider.getSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.PersistentSites);
				ArrayList distinctUsernames = new ArrayList();
				ArrayList distinctEntries = new ArrayList();
				for (Iterator it = sites.iterator(); it.hasNext();)
				{
					ISiteConfiguration siteConfig = (ISiteConfiguration) it.next();
					string username = siteConfig.getUsername();
					// The prefix test is ordinal and case-sensitive, so "Ad" does not match
					// "admin", and empty user names are skipped.
					if (JTextUtil.notEmpty(username) && username.StartsWith(startsWith, StringComparison.Ordinal))
					{
						if (qualifies(siteConfig))
						{
							string siteHost = getSiteHost(siteConfig);
							// Duplicates are removed by host plus user name, and the first
							// configuration seen is kept. Two saved sites on the same host with
							// the same user name give one suggestion.
							if (!distinctEntries.contains(siteHost + username))
							{
								distinctEntries.add(siteHost + username);
								distinctUsernames.add(siteConfig);
							}
						}
					}
				}

				// Sort items, prioritize items that are related to current site url (if host that is on the suggested list matches the host that the user is trying to connect to)
				Collections.sort(distinctUsernames, new AnonymousComparator(this));
				cb.done((ISiteConfiguration[]) distinctUsernames.toArray(new ISiteConfiguration[0]));
			}

			/// <summary>
			/// Orders suggestions so entries on the current site's host come first. Example: with
			/// current host "h1", entries (h2,"b"), (h1,"z"), (h1,"a") sort as (h1,"a"), (h1,"z"),
			/// (h2,"b").
			/// </summary>
			private class AnonymousComparator : Comparator
			{
				private readonly AuthenticationLabelsProvider outerInstance;

				public AnonymousComparator(AuthenticationLabelsProvider outerInstance)
				{
					this.outerInstance = outerInstance;
				}

				public virtual int compare(ISiteConfiguration o1, ISiteConfiguration o2)
				{
					string s1 = outerInstance.getSiteHost(o1);
					string s2 = outerInstance.getSiteHost(o2);
					// The ordinal user name comparison breaks ties both inside the current host
					// and between equal other hosts.
					int c2c = string.CompareOrdinal(o1.getUsername(), o2.getUsername());
					if (string.Equals(s1, JFileUtil.getHost(outerInstance.outerInstance.getSiteUrl())))
					{
						return string.Equals(s2, JFileUtil.getHost(outerInstance.outerInstance.getSiteUrl())) ? c2c : -1;
					}
					else if (string.Equals(s2, JFileUtil.getHost(outerInstance.outerInstance.getSiteUrl())))
					{
						// Returning 1 places o2, which is on the current host, before o1.
						return string.Equals(s1, JFileUtil.getHost(outerInstance.outerInstance.getSiteUrl())) ? c2c : 1;
					}
					else
					{
						// Entries on other hosts are ordered by host, then by user name.
						int c1 = string.CompareOrdinal(s1, s2);
						return c1 == 0 ? c2c : c1;
					}
				}

				/// <summary>
				/// Collections.sort works on untyped items, so it calls this overload, which casts
				/// to ISiteConfiguration.
				/// </summary>
				public virtual int compare(object o1, object o2)
				{
					return compare((ISiteConfiguration) o1, (ISiteConfiguration) o2);
				}

				/// <summary>
				/// These members delegate to the Comparator default implementations and are not
				/// used by this class's own sort.
				/// </summary>
				public virtual Comparator thenComparing(Comparator other)
				{
					return Comparator.__DefaultMethods.thenComparing(this, other);
				}

				public virtual Comparator reversed()
				{
					return Comparator.__DefaultMethods.reversed(this);
				}

				public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
				{
					return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
				}

				public virtual Comparator thenComparing(Function keyExtractor)
				{
					return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
				}

				public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
				{
					return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
				}

				public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
				{
					return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
				}

				public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
				{
					return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
				}

				/// <summary>
				/// Equality falls back to the object's own Equals.
				/// </summary>
				bool Comparator.equals(object obj)
				{
					return Equals(obj);
				}
			}

			public virtual bool isSingleLabel()
			{
				return true;
			}

			public virtual bool hasImages()
			{
				return false;
			}

			/// <summary>
			/// The object overloads cast to ISiteConfiguration and delegate to the typed members
			/// above; a non-configuration item would fail the cast.
			/// </summary>
			public virtual bool isDummy(object obj)
			{
				return isDummy((ISiteConfiguration) obj);
			}

			public virtual Image getImage(object obj)
			{
				return getImage((ISiteConfiguration) obj);
			}

			public virtual string getLabel(object obj, string str, bool b)
			{
				return getLabel((ISiteConfiguration) obj, str, b);
			}

			public virtual string getLabel(object obj)
			{
				return getLabel((ISiteConfiguration) obj);
			}

			object[] ISuggestedLabelsProvider.toArray(List l)
			{
				return toArray(l);
			}

			object[] ISuggestedLabelsProvider.getStartWithLabels(string str, Callback islpc)
			{
				return getStartWithLabels(str, islpc);
			}

			object[] ISuggestedLabelsProvider.getMatchLabels(string str)
			{
				return getMatchLabels(str);
			}

			object ISuggestedLabelsProvider.getDummyItem(string str)
			{
				return getDummyItem(str);
			}
		}

		/// <summary>
		/// Reacts to choices in the user name suggestion list by filling the password field.
		/// </summary>
		private class AuthenticationOwner : ISuggestedListOwner
		{
			private readonly Authentication outerInstance;

			public AuthenticationOwner(Authentication outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void applyValue(int reason)
			{
				// The reason argument is not used; an empty or null selection leaves the fields
				// unchanged.
				ISiteConfiguration[] selectedItems = (ISiteConfiguration[]) outerInstance._suggestedListControl.getSelectedItems();

				if (JColl.hasElements(selectedItems))
				{
					ISiteConfiguration selectedConfiguration = selectedItems[0];
					// When updating and the picked item is the configuration being edited, the
					// password is cleared rather than refilled from that configuration.
					if (outerInstance._updateCredentialsData._updateCredentialsMode && selectedConfiguration.Equals(outerInstance._updateCredentialsData._siteConfiguration))
					{
						outerInstance.txtPassword.setText("");
					}
					else
					{
						string password = JTextUtil.nullToEmpty(selectedConfiguration.getPassword());

						outerInstance.txtPassword.setText(password);
						// Places the caret after the last character of the filled password.
						outerInstance.txtPassword.setSelection(password.Length);
					}

					outerInstance.txtPassword.setFocus();
				}
			}

			public virtual void onCancel()
			{
				// Clears the list selection and the user name; going through setUsername also
				// updates the field's enabled state.
				outerInstance._suggestedListControl.setValue(new ISiteConfiguration[0]);
				outerInstance.setUsername("");

				outerInstance._suggestedListControl.closeSuggestedList();

			}

			/// <summary>
			/// Losing focus needs no handling here.
			/// </summary>
			public virtual void onFocusLost()
			{
			}
		}

		private class AnonymousSelectionAdapter : SelectionAdapter
		{
			private readonly Authentication outerInstance;

			public AnonymousSelectionAdapter(Authentication outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// SWT sends selection events to the radio being deselected as well, so only the
				// newly selected radio acts.
				if (!outerInstance.radioAuthWindows.getSelection())
				{
					return;
				}
				// Windows does not use typed credentials, so the custom fields are disabled and
				// only the certificate box is enabled.
				JUIUtil.setEditableAndEnabled(outerInstance.txtUserName, false);
				outerInstance.txtPassword.setEnabled(false);
				if (outerInstance.chkSavePassword != null)
				{
					outerInstance.chkSavePassword.setEnabled(false);
				}

				outerInstance.chkUseClientCertificate.setEnabled(true);
				foreach (object listener in outerInstance._authMethodSelectionListeners.getListeners())
				{
					((SelectionListener) listener).widgetSelected(e);
				}
			}
		}

		private class AnonymousSelectionAdapter1 : SelectionAdapter
		{
			private readonly Authentication outerInstance;

			public AnonymousSelectionAdapter1(Authentication outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// Listeners are told only when the box becomes checked; unchecking sends no
				// notification.
				if (outerInstance.chkUseClientCertificate.getSelection())
				{
					foreach (object listener in outerInstance._authMethodSelectionListeners.getListeners())
					{
						((SelectionListener) listener).widgetSelected(e);
					}
				}
			}
		}

		private class AnonymousSelectionAdapter2 : SelectionAdapter
		{
			private readonly Authentication outerInstance;

			public AnonymousSelectionAdapter2(Authentication outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				if (!outerInstance.radioAuthCustom.getSelection())
				{
					return;
				}
				// Enables the custom fields, honoring the user name and save-password locks. The
				// certificate box is disabled but keeps its check, which useClientCertificate
				// ignores outside Windows.
				JUIUtil.setEditableAndEnabled(outerInstance.txtUserName, !outerInstance.userNameEditingDisabled);
				outerInstance.txtUserName.setFocus();
				outerInstance.txtPassword.setEnabled(true);
				if (outerInstance.chkSavePassword != null)
				{
					outerInstance.chkSavePassword.setEnabled(!outerInstance.savePasswordReadonly);
				}

				outerInstance.chkUseClientCertificate.setEnabled(false);
				foreach (object listener in outerInstance._authMethodSelectionListeners.getListeners())
				{
					((SelectionListener) listener).widgetSelected(e);
				}
			}
		}

		/// <summary>
		/// Gives the suggestion control a plain bordered text with no underline, no suffix and no
		/// special dummy color, built as StyledTextWithDisabledLook.
		/// </summary>
		private class AnonymousStyle : Style
		{
			private readonly Authentication outerInstance;

			public AnonymousStyle(Authentication outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public override Color getDummyColor()
			{
				return null;
			}

			public override int getTextStyle()
			{
				return SWT.BORDER;
			}

			public override bool getUnderline()
			{
				return false;
			}

			public override string getSuffix()
			{
				return "";
			}

			protected internal override StyledText createStyledText(Composite parent, int style)
			{
				return new StyledTextWithDisabledLook(outerInstance, parent, style);
			}
		}

		private class StyledTextWithDisabledLook : StyledText
		{
			private readonly Authentication outerInstance;

			public StyledTextWithDisabledLook(Authentication outerInstance, Composite parent, int style) : base(parent, style)
			{
				this.outerInstance = outerInstance;
				_originalBackground = JUIUtil.getAppBackground();
			}

			/// <summary>
			/// Recolors txtUserName: the application background, captured at construction, when
			/// enabled, and the disabled background otherwise.
			/// </summary>
			public override void setEnabled(bool enabled)
			{
				bool enabledValue = enabled;
				base.setEnabled(enabledValue);
				outerInstance.txtUserName.setBackground(enabledValue ? _originalBackground : JUIUtil.getDisabledBackground());
			}

			private Color _originalBackground;
		}

		private class AnonymousSelectionAdapter3 : SelectionAdapter
		{
			private readonly Authentication outerInstance;

			public AnonymousSelectionAdapter3(Authentication outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// Like the Windows adapter, ignores the event sent when this radio is deselected.
				if (!outerInstance.radioAuthBrowser.getSelection())
				{
					return;
				}
				// Browser sign-in uses neither typed credentials nor a certificate, so all of
				// these are disabled.
				JUIUtil.setEditableAndEnabled(outerInstance.txtUserName, false);
				outerInstance.txtPassword.setEnabled(false);
				if (outerInstance.chkSavePassword != null)
				{
					outerInstance.chkSavePassword.setEnabled(false);
				}

				outerInstance.chkUseClientCertificate.setEnabled(false);

				foreach (object listener in outerInstance._authMethodSelectionListeners.getListeners())
				{
					((SelectionListener) listener).widgetSelected(e);
				}
			}
		}

		/// <summary>
		/// Holds the site configuration and update mode. addCustomAuthButton reads the mode for
		/// focus, setSecurityMode reads the certificate id, and applyValue reads both to spot the
		/// configuration being edited.
		/// </summary>
		private class UpdateCredentialsData
		{
			private readonly Authentication outerInstance;

			internal ISiteConfiguration _siteConfiguration;
			internal bool _updateCredentialsMode;

			internal UpdateCredentialsData(Authentication outerInstance, ISiteConfiguration siteConfiguration, bool updateCredentialsMode)
			{
				this.outerInstance = outerInstance;
				_siteConfiguration = siteConfiguration;
				_updateCredentialsMode = updateCredentialsMode;
			}
		}
	}

}
