using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.views.markers;
using Logger = java.util.logging.Logger;
using Level = java.util.logging.Level;

using Dialog = org.eclipse.jface.dialogs.Dialog;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Adds a SharePoint site or edits one: address, display name, sign-in method and
    /// credentials, and whether subsites are hidden. OK (enabled for an http or https address)
    /// writes the values into the given site configuration, unless another site of the list handed
    /// in has that address.
    /// </summary>
    public class AddSiteDialog : Dialog
    {
        private static readonly Logger Log = Logger.getLogger(typeof(AddSiteDialog).FullName);

        /// <summary>
        /// How the dialog was opened: adding a new site or editing an existing one.
        /// </summary>
        public enum Mode
        {
            Add,
            ADD_SITE,
            EDIT_SITE,
            dts,
            dtt
        }

        private readonly ISiteConfiguration _config;
        private readonly Mode _mode;
        private readonly string _url;
        private readonly java.util.List _sites;
        private readonly bool _updateCredentialsMode;
        private Text _urlText;
        private Text _titleText;
        private Button _hideSubsites;
        private Authentication _authentication;

        /// <summary>
        /// Makes sure the class is initialised before a dialog is built.
        /// </summary>
        public static void ClassInit()
        {
        }

        public AddSiteDialog(Shell shell, ISiteConfiguration config, Mode mode) : this(shell, config, mode, null, null, false)
        {
        }

        public AddSiteDialog(Shell shell, ISiteConfiguration config, Mode mode, java.util.List sites) : this(shell, config, mode, null, sites, false)
        {
        }

        public AddSiteDialog(Shell shell, ISiteConfiguration config, Mode mode, string url, java.util.List sites) : this(shell, config, mode, url, sites, false)
        {
        }

        private AddSiteDialog(Shell shell, ISiteConfiguration config, Mode mode, string url, java.util.List sites, bool updateCredentialsMode) : base(shell)
        {
            _config = config;
            _mode = mode;
            _url = url;
            _sites = sites;
            _updateCredentialsMode = updateCredentialsMode;
        }

        /// <summary>
        /// Opens the edit dialog on a copy of the configuration; the edited copy after OK, null
        /// after Cancel. With updateCredentials only the sign-in part can be changed.
        /// </summary>
        public static ISiteConfiguration editSite(Shell shell, ISiteConfiguration config, bool updateCredentials)
        {
            ISiteConfiguration edited = (ISiteConfiguration)config.clone();
            AddSiteDialog dialog = new AddSiteDialog(shell, edited, Mode.EDIT_SITE, null, null, updateCredentials);
            return dialog.open() == OK ? edited : null;
        }

        public static ISiteConfiguration editSiteAndUpdate(Shell shell, ISiteConfiguration config, bool updateCredentials)
        {
            return editSiteAndUpdate(shell, config, updateCredentials, true);
        }

        /// <summary>
        /// editSite, then stores the edited configuration (raising the change event when asked).
        /// </summary>
        public static ISiteConfiguration editSiteAndUpdate(Shell shell, ISiteConfiguration config, bool updateCredentials, bool raiseEvent)
        {
            ISiteConfiguration edited = editSite(shell, config, updateCredentials);
            if (edited == null)
                return null;
            try
            {
                ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(edited, false, raiseEvent, true);
                if (edited.isBrowserAuthentication())
                    SideBarViewPart.setBrowserAuthenticationCredentials(edited);
            }
            catch (System.Exception e)
            {
                Log.log(Level.SEVERE, "failed updating site configuration", e);
            }
            return edited;
        }

        /// <summary>
        /// The log file sent with a connection failure report.
        /// </summary>
        public static string getReportLogLocation()
        {
            return LogUtils.getEclipseLogFileLocation().toOSString();
        }

        private bool isEdit()
        {
            return _mode == Mode.EDIT_SITE || _mode == Mode.dtt;
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            string title = isEdit() ? DialogMessages.MainPageEditDialogTitle : (((IAuthentication)_config).isCloud() ? DialogMessages.MainPageAddDialogCloudTitle : DialogMessages.MainPageAddDialogTitle);
            newShell.setText(title);
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite area = (Composite)base.createDialogArea(parent);
            Group site = new Group(area, SWT.NONE);
            site.setText(isEdit() ? DialogMessages.MainPageSiteGroupEdit : DialogMessages.MainPageSiteGroupAdd);
            site.setLayout(new GridLayout(2, false));
            site.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));

            new Label(site, SWT.NONE).setText(DialogMessages.MainPageSiteUrl);
            _urlText = new Text(site, SWT.BORDER);
            _urlText.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false) { widthHint = JUIUtil.scale(320) });
            _urlText.setText(JTextUtil.nullToEmpty(_url ?? _config.getSiteUrl()));
            new Label(site, SWT.NONE);
            new Label(site, SWT.NONE).setText(DialogMessages.MainPageSiteUrlExample);

            new Label(site, SWT.NONE).setText(DialogMessages.MainPageSiteTitle);
            _titleText = new Text(site, SWT.BORDER);
            _titleText.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            _titleText.setText(JTextUtil.nullToEmpty(_config.getFriendlyName()));

            _hideSubsites = new Button(site, SWT.CHECK);
            _hideSubsites.setText(DialogMessages.MainPageHideSubsites);
            _hideSubsites.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false, 2, 1));
            _hideSubsites.setSelection(_config.getSubSitesHidden());
            _hideSubsites.setEnabled(!_config.isReadOnlyProvisionedSubSitesHidden());

            Group auth = new Group(area, SWT.NONE);
            auth.setText(DialogMessages.MainPageAuthentication);
            auth.setLayout(new GridLayout());
            auth.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
            _authentication = new Authentication(auth, SWT.NONE, new MnemonicsManager(Log), _config, _updateCredentialsMode);
            _authentication.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
            _authentication.setUsername(JTextUtil.nullToEmpty(_config.getUsername()));
            _authentication.setPassword(JTextUtil.nullToEmpty(_config.getPassword()));
            if (_config.isIntegratedSecurity())
                _authentication.setIntegratedSecurity();
            else
                _authentication.setCustomAuthentication();
            if (_config.isBrowserAuthentication())
                _authentication.setBrowserAuthentication();
            _authentication.setSavePassword(_config.getSavePassword());
            _authentication.setSiteUrl(_urlText.getText());

            if (_updateCredentialsMode || _config.isReadOnly())
            {
                _urlText.setEditable(false);
                _titleText.setEditable(false);
            }
            _urlText.addModifyListener(new UrlModifyListener(this));
            return area;
        }

        protected internal override Control createContents(Composite parent)
        {
            Control contents = base.createContents(parent);
            updateOkButton();
            return contents;
        }

        /// <summary>
        /// The normalized address typed, or null when it is not an http or https URL.
        /// </summary>
        internal static string validUrl(string text)
        {
            string url = JTextUtil.nullToEmpty(text).Trim();
            if (!JTextUtil.startsWithIgnoreCase(url, "http://") && !JTextUtil.startsWithIgnoreCase(url, "https://"))
                return null;
            try
            {
                java.net.URL parsed = new java.net.URL(url);
                if (JTextUtil.IsNullOrEmpty(parsed.getHost()))
                    return null;
            }
            catch (java.net.MalformedURLException)
            {
                return null;
            }
            return JFileUtil.removeTrailingSlash(url);
        }

        private void updateOkButton()
        {
            Button ok = getButton(IDialogConstants.OK_ID);
            if (ok != null)
                ok.setEnabled(validUrl(_urlText.getText()) != null);
        }

        protected internal override void okPressed()
        {
            string url = validUrl(_urlText.getText());
            if (url == null)
            {
                JUIUtil.openErrorMessageBox(getShell().getText(), DialogMessages.MainPageMalFormedUrl, getShell());
                return;
            }
            ISiteConfiguration existing = findSite(url);
            if (existing != null)
            {
                JUIUtil.openWarningMessageBox(getShell().getText(), JTextUtil.format(SideBarMessages.SiteAlreadyExists, existing.getFriendlyName()), getShell());
                return;
            }
            _config.setUrl(url);
            string title = _titleText.getText().Trim();
            _config.setFriendlyName(title.Length > 0 ? title : url);
            _config.setSubSitesHidden(_hideSubsites.getSelection());
            _config.setIntegratedSecurity(_authentication.isIntegratedSecurity());
            _config.setBrowserAuthentication(_authentication.isBrowserAuthentication());
            _config.setUsername(_authentication.getUsername());
            _config.setPassword(_authentication.getPassword());
            _config.setSavePassword(_authentication.getSavePassword());
            _config.setModified(true);
            base.okPressed();
        }

        /// <summary>
        /// Another site of the list at the given address, or null.
        /// </summary>
        private ISiteConfiguration findSite(string url)
        {
            for (int i = 0; _sites != null && i < _sites.size(); i++)
            {
                ISiteConfiguration site = (ISiteConfiguration)_sites.get(i);
                if (site != _config && java.lang.String.instancehelper_equalsIgnoreCase(url, validUrl(site.getSiteUrl())))
                    return site;
            }
            return null;
        }

        private sealed class UrlModifyListener : java.lang.Object, ModifyListener
        {
            private readonly AddSiteDialog _dialog;

            internal UrlModifyListener(AddSiteDialog dialog)
            {
                _dialog = dialog;
            }

            public void modifyText(ModifyEvent e)
            {
                _dialog._authentication.setSiteUrl(_dialog._urlText.getText());
                _dialog.updateOkButton();
            }
        }
    }
}
