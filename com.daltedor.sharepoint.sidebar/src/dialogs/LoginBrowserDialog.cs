/*
 * Shows a local HTML onboarding page in an embedded browser inside a modal dialog, and turns the
 * commands that page sends back into actions on the sidebar. The page calls commandSync by name.
 * Quick queries such as the teams and channels lists return JSON at once. Adding a cloud or
 * on-premises site runs as an asynchronous Promise, whose success and reject callbacks call page
 * functions through the BrowserHost. Sidebar onboarding events are switched off in the constructor
 * and back on in disposeHost, and _skipQuestion, set by successful actions, lets close() skip its
 * confirmation.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.utils;
using com.daltedor.license;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;
using java.util.function;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public class LoginBrowserDialog : org.eclipse.jface.dialogs.Dialog, com.daltedor.sharepoint.sidebar.messaging.SendCommandOperationSync.Listener
    {
        /// <summary>
        /// Rethrows the given exception unchanged; the generic overload and its dummy argument do
        /// not affect what is thrown. AddCloudRunnable uses it to fail its Promise so the reject
        /// path runs.
        /// </summary>
        internal static class ExceptionUtils
        {
            /// <exception cref="Throwable"></exception>
            public static void throwException(Exception exception)
            {
                throwException<Exception>(exception, (Object)null);
            }

            /// <exception cref="Throwable"></exception>
            private static void throwException<T>(Exception exception, Object dummy)
            where T : Exception
            {
                throw exception;
            }
        }

        /// <summary>
        /// Query appended to the page path, with {0} from getLanguage and {1} as "default" or
        /// "teams"; for example "?host=sidebar&amp;lang=en&amp;mode=teams".
        /// </summary>
        private const string URL_TEMPLATE = "?host=sidebar&lang={0}&mode={1}";

        internal static Logger Log = Logger.getLogger(typeof(LoginBrowserDialog).FullName
            );

        /// <summary>
        /// Names of functions on the onboarding page, invoked through BrowserHost.invokeJavaScript
        /// to drive its loading, idle, error, success and language states.
        /// </summary>
        private const string JS_FUNC_GET_DETAILS = "_getDetails";

        private const string JS_FUNC_LOADING = "_loading";

        private const string JS_FUNC_IDLE = "_idle";

        private const string JS_FUNC_REJECT = "_reject";

        private const string JS_FUNC_SUCCESS = "_success";

        private const string JS_FUNC_SET_LANGUAGE = "_setLanguage";

        private const string JS_RESPONSE = "_RESPONSE";

        /// <summary>
        /// Command name the page sends once loaded; commandSync answers it by calling _setLanguage
        /// on the page.
        /// </summary>
        private const string DOCUMENT_COMPLETED = "DOCUMENT_COMPLETED";

        /// <summary>
        /// Folder and file name that JFileUtil.getAppPath resolves into the page location stored in
        /// _url.
        /// </summary>
        private const string CLIENTS_FOLDER = "clients";

        private const string OnBoardingApp = "onboarding.html";

        private com.daltedor.sharepoint.sidebar.SideBarViewPart _sidebar;

        private BrowserHost _browserHost;

        private TightContainer _browserPanel;

        private com.daltedor.social.IOffice365Group[] _teams;

        private string _input;

        private string _output;

        private string _url;

        private string _title;

        /// <summary>
        /// When true, close() closes without asking for confirmation; set after teams and channels
        /// are filtered or a cloud site is added.
        /// </summary>
        private bool _skipQuestion;

        public LoginBrowserDialog(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, Shell parent, string title)
            : base((Shell)parent)
        {
            _sidebar = sidebar;
            _title = title;
            // Onboarding events stay off while the dialog is open; disposeHost turns them back on,
            // so every closing path has to go through disposeHost.
            _sidebar.enableOnBoardingEvents(false);
            _url = JFileUtil.getAppPath(CLIENTS_FOLDER, OnBoardingApp);
            // Logs the resolved page location only when the application path lookup found one.
            if (_url != null)
            {
                Log.fine(JTextUtil.format("Found {0} at {1}", new Object[] {
                CLIENTS_FOLDER, _url}));
            }
        }

        /// <summary>
        /// Same dialog with the standard welcome title.
        /// </summary>
        public LoginBrowserDialog(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, Shell parent)
            : this(sidebar, parent, SideBarMessages.welcomeTitle)
        {
        }

        /// <summary>
        /// Returning null leaves the dialog without a button bar; the page provides its own
        /// controls and closes the dialog through commands.
        /// </summary>
        protected internal override Control createButtonBar(Composite parent)
        {
            return null;
        }

        // Close
        public override bool close()
        {
            // Closing from the window frame asks first unless _skipQuestion is set; only a YES
            // answer disposes the browser and closes, otherwise false keeps the dialog open.
            if (_skipQuestion || JUIUtil.openQuestionMessageBox(SideBarMessages.onBoardingCloseDialogTitle, SideBarMessages.onBoardingCloseDialogMessage, getShell()) == SWT.YES)
            {
                disposeHost();
                return base.close();
            }

            return false;
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite comp = (Composite)base.createDialogArea(parent);
            comp.setLayout(new GridLayout(1, false));
            GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
            // Size hints scale with the display; at a factor of 1.5 they give 1020 by 688, since
            // 459 * 1.5 = 688.5 is truncated by the int cast.
            gridData.widthHint = (int)(680 * JUIUtil.getRealDPIScaleFactor());
            gridData.heightHint = (int)(459 * JUIUtil.getRealDPIScaleFactor());
            comp.setLayoutData(gridData);
            createBrowserPanel(comp);

            return comp;
        }

        protected internal override Control createContents(Composite parent)
        {
            Control control = base.createContents(parent);
            Shell shell = getShell();
            shell.setSize(getInitialSize());
            // Centers the shell on the primary monitor; with bounds x = 0, width = 1920 and a
            // shell 1020 wide, x = (1920 - 1020) / 2 = 450. With no primary monitor the shell
            // keeps its default location.
            if (shell.getDisplay().getPrimaryMonitor() != null)
            {
                Rectangle bounds = shell.getDisplay().getPrimaryMonitor().getBounds();
                Point rect = shell.getSize();
                shell.setLocation(bounds.x + (bounds.width - rect.x) / 2, bounds.y + (bounds.height - rect.y) / 2);
            }

            return control;
        }

        protected internal override void configureShell(Shell shell)
        {
            base.configureShell(shell);
            shell.setText(_title);
        }

        protected internal override void setShellStyle(int style)
        {
            // Ignores the requested style and always uses a fixed, non-resizable,
            // application-modal window with title, border and close box.
            base.setShellStyle(SWT.CLOSE | SWT.TITLE | SWT.BORDER | SWT.APPLICATION_MODAL);
        }

        protected internal virtual void getOutputHtml()
        {
            // Asks the page to run its _getDetails function.
            _browserHost.invokeJavaScript(JS_FUNC_GET_DETAILS, true);
        }

        private void actionPending()
        {
            _browserHost.invokeJavaScript(JS_FUNC_LOADING, true);
        }

        private void actionIdle()
        {
            _browserHost.invokeJavaScript(JS_FUNC_IDLE, false);
        }

        /// <summary>
        /// Reports only Exception parameters to the page's _reject function, using the text
        /// JTextUtil.getMoreDetails builds from the exception; any other parameter is ignored.
        /// </summary>
        private void actionReject(Object obj)
        {
            if (obj is Exception)
            {
                Exception error = (Exception)obj;
                string errorMessage = "";
                _browserHost.invokeJavaScript(JS_FUNC_REJECT, false, JTextUtil.getMoreDetails(error, errorMessage));
            }
        }

        // This method is used by Browser control to implement JS to C# functionality
        public virtual String commandSync(string commandName, string[] commandArgs)
        {
            if ("ON_BOARDING_ADD_CLOUD_WITH_TEAMS".Equals(commandName))
            {
                addCloudPromise(true).run(Promise.PromiseType.ASYNC);
            }
            else if ("ON_BOARDING_GET_TEAMS".Equals(commandName))
            {
                return getTeams();
            }
            else if ("ON_BOARDING_GET_CHANNELS_FOR_TEAM".Equals(commandName))
            {
                return getChannelsForTeam(commandArgs[0]);
            }
            else if ("ON_BOARDING_FILTER_TEAMS_AND_CHANNELS".Equals(commandName))
            {
                // Stores the selected teams and channels from the page's JSON, then sets the skip
                // flag before dropping the onboarding pages so a later close does not prompt.
                FavoriteTeamsAndChannelsHelper.createCacheFromJson(commandArgs[0], true);
                _skipQuestion = true;
                _sidebar.disposeOnBoardingPages();
            }
            else if ("ON_BOARDING_ADD_CLOUD".Equals(commandName))
            {
                addCloudPromise(false).run(Promise.PromiseType.ASYNC);
            }
            else if (DOCUMENT_COMPLETED.Equals(commandName))
            {
                _browserHost.invokeJavaScript(JS_FUNC_SET_LANGUAGE, false, getLanguage());
            }
            else if ("ON_BOARDING_ADD_SITE".Equals(commandName))
            {
                addSiteManually(commandArgs[0], commandArgs[1], commandArgs[2], commandArgs[3]);
            }
            else if ("ON_BOARDING_CLOSE_DIALOG".Equals(commandName))
            {
                // Closes without confirmation, then refreshes the sidebar navigation; a failed
                // refresh is ignored and the command still returns the empty string.
                close(commandArgs[0]);
                try
                {
                    _sidebar.getNavigationContent().refresh(RefreshLevel.ItemsFullRefresh);
                }
                catch (NavigationFailedException e)
                {
                }
            }
            else if ("ON_BOARDING_SEND_REPORT".Equals(commandName))
            {
                SiteHelper.sendConnectionFailureReport();
            }

            return "";
        }

        /// <summary>
        /// Culture name for the current thread's LCID, used both in the initial URL and in reply to
        /// DOCUMENT_COMPLETED; any exception falls back to "en".
        /// </summary>
        private String getLanguage()
        {
            try
            {
                return CultureUtils.getName(CultureUtils.getCurrentThreadLCID());
            }
            catch (Exception e)
            {
            }

            return "en";
        }

        /// <summary>
        /// Re-enables sidebar onboarding events before disposing the browser; the null check covers
        /// a close that comes before the dialog area was built.
        /// </summary>
        private void disposeHost()
        {
            _sidebar.enableOnBoardingEvents(true);
            if (_browserHost != null)
            {
                _browserHost.dispose();
            }
        }

        /// <summary>
        /// Nests two containers, a bordered outer one and an inner one holding the browser, both
        /// with the application background inherited by their children. The BrowserHost gets this
        /// dialog as its listener, which is how page commands reach commandSync. The extra argument
        /// lets the page loaded from a local file access local files, and the mode in the URL is
        /// "teams" only when the Teams support setting is true.
        /// </summary>
        private void createBrowserPanel(Composite parent)
        {
            TightContainer browserContainer = new TightContainer(parent, SWT.BORDER);
            browserContainer.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            browserContainer.setBackground(JUIUtil.getAppBackground());
            browserContainer.setBackgroundMode(SWT.INHERIT_DEFAULT);
            _browserPanel = new TightContainer(browserContainer, SWT.NONE);
            _browserPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            _browserPanel.setBackground(JUIUtil.getAppBackground());
            _browserPanel.setBackgroundMode(SWT.INHERIT_DEFAULT);
            _browserHost = new BrowserHost(_sidebar, _browserPanel, BrowserHostPlugins.OnBoardingPlugin, this, false, true);
            _browserHost.setExtraArgs(new string[] { "--allow-local-file-access"
                });
            _browserHost.navigate(_url + JTextUtil.format(
    URL_TEMPLATE, new Object[] {
                getLanguage(),
                (!Office365Configuration.SupportMicrosoftTeams.isTrue() ? "default" : "teams")
                }));
        }

        /// <summary>
        /// Builds the add-site Promise: addSite runs asynchronously, success drops the onboarding
        /// pages and calls _success, and failure goes to actionReject.
        /// </summary>
        private Promise prepareAddSitePromise(string siteUrl, string authType, string user, string pw)
        {
            AddSiteRunnable runnableWrapper = new AddSiteRunnable(this, siteUrl, authType, user, pw);
            AddSiteSuccessRunnable onSuccessWrapper = new AddSiteSuccessRunnable(this);
            ActionRejectRunnable actionRejectedWrapper = new ActionRejectRunnable(this);
            return new Promise(runnableWrapper, onSuccessWrapper, actionRejectedWrapper);
        }

        /// <summary>
        /// Holds the page's arguments until the Promise runs addSite with them.
        /// </summary>
        internal class AddSiteRunnable : java.lang.Runnable
        {
            private LoginBrowserDialog outerInstance;

            private string siteUrl;
            private string authType;
            private string user;
            private string pw;

            public AddSiteRunnable(LoginBrowserDialog outerInstance, string siteUrl, string authType, string user, string pw)
            {
                this.outerInstance = outerInstance;
                this.siteUrl = siteUrl;
                this.authType = authType;
                this.user = user;
                this.pw = pw;
            }

            public virtual void run()
            {
                outerInstance.addSite(siteUrl, authType, user, pw);
            }
        }

        /// <summary>
        /// Unlike AddCloudSuccessRunnable, this also drops the onboarding pages, because addSite
        /// itself does not.
        /// </summary>
        internal class AddSiteSuccessRunnable : java.lang.Runnable
        {
            private LoginBrowserDialog outerInstance;

            public AddSiteSuccessRunnable(LoginBrowserDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void run()
            {
                outerInstance._sidebar.disposeOnBoardingPages();
                outerInstance._browserHost.invokeJavaScript(JS_FUNC_SUCCESS, false);
            }
        }

        /// <summary>
        /// Forwards whatever parameter the Promise hands the reject callback to actionReject.
        /// </summary>
        internal class ActionRejectRunnable : Promise.RunnableWithParam
        {
            private LoginBrowserDialog outerInstance;

            public ActionRejectRunnable(LoginBrowserDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public override void run()
            {
                outerInstance.actionReject(getParam());
            }
        }

        /// <summary>
        /// Maps the page's auth type: "integrated" gives integrated security, "browser" gives
        /// browser authentication, and any other value, null included, gives custom credentials. It
        /// is virtual, so a subclass can supply a different authentication.
        /// </summary>
        protected internal virtual IAuthentication getAuthentication(string authType, string siteUrl, string user, string pw)
        {
            bool integratedSecurity = "integrated".Equals(authType);
            bool isBrowserAuth = "browser".Equals(authType);
            return new OnBoardingAuthentication(this, pw, user, integratedSecurity, isBrowserAuth);
        }

        /// <summary>
        /// Read-only authentication built from the page's input: the setters do nothing, the
        /// certificate id is always empty and isCloud is always false.
        /// </summary>
        internal class OnBoardingAuthentication : IAuthentication
        {
            private LoginBrowserDialog outerInstance;

            private string pw;
            private string user;
            private bool integratedSecurity;
            private bool isBrowserAuth;

            public OnBoardingAuthentication(LoginBrowserDialog outerInstance, string pw, string user, bool integratedSecurity, bool isBrowserAuth)
            {
                this.outerInstance = outerInstance;
                this.pw = pw;
                this.user = user;
                this.integratedSecurity = integratedSecurity;
                this.isBrowserAuth = isBrowserAuth;
            }

            public virtual bool isBrowserAuthentication()
            {
                return isBrowserAuth;
            }

            public virtual bool isIntegratedSecurity()
            {
                return integratedSecurity;
            }

            public virtual AuthenticationType getAuthenticationType()
            {
                // Browser authentication takes precedence over integrated security, and anything
                // else counts as custom.
                return isBrowserAuthentication() ? AuthenticationType.BROWSER : (isIntegratedSecurity() ? AuthenticationType.INTEGRATED : AuthenticationType.CUSTOM);
            }

            public virtual bool isCustomAuthentication()
            {
                if (getAuthenticationType() == AuthenticationType.CUSTOM)
                    return true;
                return false;
            }

            public virtual string getUsername()
            {
                return user;
            }

            public virtual bool isResolved()
            {
                // Unresolved only for custom authentication with an empty user name; integrated or
                // browser authentication with no user still counts as resolved.
                if (isCustomAuthentication() && !JTextUtil.notEmpty(getUsername()))
                    return false;
                return true;
            }

            public virtual string getClientCertificateId()
            {
                return "";
            }

            public virtual void setClientCertificateId(string value)
            {
            }

            public virtual string getPassword()
            {
                return pw;
            }

            public virtual bool isCloud()
            {
                return false;
            }

            public virtual void setBrowserAuthentication(bool value)
            {
            }

            public virtual void setIntegratedSecurity(bool value)
            {
            }

            public virtual void setPassword(string value)
            {
            }

            public virtual void setUsername(string value)
            {
            }
        }

        /// <summary>
        /// Same Promise shape as the add-site one; the success step only calls _success because
        /// AddCloudRunnable already drops the onboarding pages itself.
        /// </summary>
        private Promise addCloudPromise(bool enableChannels)
        {
            AddCloudRunnable runnableWrapper = new AddCloudRunnable(this, enableChannels);

            AddCloudSuccessRunnable onSuccessWrapper = new AddCloudSuccessRunnable(this);

            ActionRejectRunnable actionRejectedWrapper = new ActionRejectRunnable(this);

            return new Promise(runnableWrapper, onSuccessWrapper, actionRejectedWrapper);
        }

        internal class AddCloudRunnable : java.lang.Runnable
        {
            private LoginBrowserDialog outerInstance;

            private bool enableChannels;

            public AddCloudRunnable(LoginBrowserDialog outerInstance, bool enableChannels)
            {
                this.outerInstance = outerInstance;
                this.enableChannels = enableChannels;
            }

            public virtual void run()
            {
                // && binds tighter than ||, so an existing cloud configuration is tried only when
                // channels are enabled. If that is skipped or returns false, the code falls back
                // to adding SharePoint Online with the onboarding user's email and this shell's
                // handle. On success it sets the skip flag and drops the onboarding pages; on
                // failure it throws so the Promise calls actionReject and the page shows _reject.
                if (enableChannels && outerInstance.connectExistingCloudSite() || SideBarViewPart.addSharepointOnline(outerInstance.getUserEmail(),
                    true, new ExtLONG(outerInstance.getShell().handle)))
                {
                    outerInstance._skipQuestion = true;
                    outerInstance._sidebar.disposeOnBoardingPages();
                }
                else
                {
                    ExceptionUtils.throwException(new java.lang.Exception("Failed to add cloud"));
                }
            }
        }

        internal class AddCloudSuccessRunnable : java.lang.Runnable
        {
            private LoginBrowserDialog outerInstance;

            public AddCloudSuccessRunnable(LoginBrowserDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void run()
            {
                outerInstance._browserHost.invokeJavaScript(JS_FUNC_SUCCESS, false);
            }
        }

        /// <summary>
        /// Loads the groups, keeps those that match the team predicate, and returns them as simple
        /// JSON for the page.
        /// </summary>
        private String getTeams()
        {
            return ExtJson.toJsonString(ContentJsonUtils.toSimpleJson((com.daltedor.social.IOffice365Group[])JColl.collect(Office365GroupsHelper.getOffice365Groups(true), Office365TeamViewItem.getIsTeamPredicate())
                .toArray(new com.daltedor.social.IOffice365Group[0])
        ));
        }

        /// <summary>
        /// Returns the team's channels as JSON; an unknown id or a group that is not a team throws,
        /// and the exception leaves commandSync uncaught.
        /// </summary>
        private String getChannelsForTeam(String teamId)
        {
            com.daltedor.social.IOffice365Group teamItem = Office365GroupsHelper.getOffice365GroupById(teamId);
            if (teamItem != null && teamItem.isTeam())
            {
                return (ExtJson.toJsonString(ContentJsonUtils.toSimpleJson(teamItem.getTeamChannels(false, false))));
            }

            throw new java.lang.RuntimeException("Failed to locate team with id: " + teamId);
        }

        /// <summary>
        /// First, a social server configuration flagged as an added cloud site is connected and
        /// accepted without further checks. Otherwise the site list is scanned, and each flagged
        /// entry without stored credentials is switched to browser authentication on a persisted
        /// clone, leaving the listed object unchanged. The entry is then connected, and the first
        /// one whose social server update succeeds becomes the social server and ends the scan with
        /// true; if none succeeds the result is false.
        /// </summary>
        private bool connectExistingCloudSite()
        {
            ISiteConfiguration oldConfig = UserProfileHelper.getSocialServerConfiguration();
            if (ISiteConfiguration.Properties.IS_ADD_CLOUD_SITE.isTrue(oldConfig))
            {
                SiteHelper.connect(oldConfig);
                return true;
            }
            else
            {
                java.util.Iterator iterator = SiteHelper.getSitesConfigurationList(1).iterator();
                while (iterator.hasNext())
                {
                    ISiteConfiguration currentConfig = (ISiteConfiguration)iterator.next();
                    if (ISiteConfiguration.Properties.IS_ADD_CLOUD_SITE.isTrue(currentConfig))
                    {
                        if (!SiteHelper.hasCredentials(currentConfig))
                        {
                            ISiteConfiguration clonedConfig = (ISiteConfiguration)currentConfig.clone();
                            clonedConfig.setBrowserAuthentication(true);
                            ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(clonedConfig, true);
                            currentConfig = clonedConfig;
                        }

                        SiteHelper.connect(currentConfig);
                        if (SiteHelper.updateSocialServer(currentConfig))
                        {
                            ExtensionsHelper.getConfigurationProvider().setSocialServer(currentConfig.getSocialNetworkingServer(), true, null);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private String getUserEmail()
        {
            // Tries the configured onboarding user first, without email validation, then the mail
            // client's current address, then its Exchange-first address. Each of the last two must
            // be non-empty and a valid email, and the empty string is returned when none
            // qualifies.
            String res = SidebarConfiguration.OnBoardUser.getValue();
            if (JTextUtil.notEmpty(res))
                return res;
            res = ExtensionsHelper.getOutlookConnector().getCurrentUserEmailAddress();
            if (JTextUtil.notEmpty(res) && Utils.isValidEmailAddress(res))
                return res;
            res = ExtensionsHelper.getOutlookConnector().getCurrentUserMailAddressExchangeFirst();
            if (JTextUtil.notEmpty(res) && Utils.isValidEmailAddress(res))
                return res;
            return "";
        }

        private void close(string skipQuestion)
        {
            // Closes directly through the base dialog, so the override's confirmation is never
            // shown, after re-enabling events and disposing the browser.
            disposeHost();
            base.close();
        }

        private void addSiteManually(string siteUrl, string authType, string user, string pw)
        {
            // Starts the add-site Promise asynchronously, so the command returns before the
            // connection finishes.
            prepareAddSitePromise(siteUrl, authType, user, pw).run(Promise.PromiseType.ASYNC);
        }

        private void addSite(string siteUrl, string authType, string user, string pw)
        {
            // The normalized URL is used from here on, both for connecting and as the stored
            // configuration URL.
            siteUrl = SiteHelper.normalizeSiteUrl(siteUrl);

            string[] errorMessage = new string[1];
            SiteConfiguration conf = SiteConfiguration.NewSiteConfiguration();

            IAuthentication authentication = getAuthentication(authType, siteUrl, user, pw);

            // Unblocks the URL's authority before connecting.
            BaseConnection.unblockHost(JWebUtil.getAuthority(siteUrl), true);
            ContentSite site = null;
            try
            {
                site = SiteHelper.connectToSite(siteUrl, conf.getUniqueIdentifier(), authentication, false, getShell()
                    , errorMessage, true);
            }
            catch (Exception exception)
            {
                // Logs and rethrows, so a failed connection rejects the Promise and none of the
                // configuration below is built or saved.
                Log.log(Level.SEVERE, "LoginBrowserDialog failed to connect to site " + siteUrl, exception);
                Utils.rethrow(exception);
            }

            conf.initPropertiesFromSite(site, false);
            conf.setFriendlyName(site.getName());
            conf.setUrl(siteUrl);
            conf.setIntegratedSecurity(authentication.isIntegratedSecurity());
            conf.setBrowserAuthentication(authentication.isBrowserAuthentication());
            // Integrated security stores neither user name nor password; other types keep what the
            // page sent.
            conf.setUsername(!authentication.isIntegratedSecurity() ? authentication.getUsername() : "");
            conf.setPassword(!authentication.isIntegratedSecurity() ? authentication.getPassword() : "");

            bool isSaveEnabled = GlobalSitesConfiguration.getGlobalSitesConfiguration().isSavePasswordFeatureEnabled();
            bool readOnlyAllowSave = GlobalSitesConfiguration.getGlobalSitesConfiguration().isSavePasswordReadonly();
            // When the global save-password feature is disabled, the new configuration is marked
            // to save the password.
            if (!isSaveEnabled)
            {
                conf.setSavePassword(true);
            }

            AuthenticationType authenticationType = conf.getAuthenticationType();
            string serverType = conf.getServerType();
            // Registers the credentials for this configuration, passing whether its domain is
            // flagged as cloud; custom credentials on a cloud domain also refresh the Microsoft
            // Graph authentication.
            SiteHelper.registerAuthentication(getShell(), conf.getSiteUrl(), conf.getUniqueIdentifier(), conf, authenticationType, serverType,
                false, false, ISiteConfiguration.Properties.IsCloudDomain.isTrue(conf));
            if (conf.isCustomAuthentication() && ISiteConfiguration.Properties.IsCloudDomain.isTrue(conf))
            {
                MicrosoftGraphServicesHelper.refreshAuthenticationWithCredentials(conf);
            }

            // Saves the configuration tagged with the OnBoarding source only after connection and
            // registration are done.
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(conf.setProperty(ISiteConfiguration.Properties.SiteSource, ISiteConfiguration.Source.OnBoarding.ToString()));
        }
    }
}
