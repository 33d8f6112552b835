/*
 * Supplies the toolbar and menu actions shown on a person's profile card when the social server is
 * a SharePoint one. createProfileActions hands back a ProfileActions object, which sends Toolbar
 * requests to provideToolbarActions and Menu requests to provideMenuActions. Those methods build
 * ProfileAction subclasses that capture URLs, names and configuration at build time. Running an
 * action usually logs a UsageLogManager activity and then opens a browser page, a site in the
 * sidebar, a dialog or an email. Enabled state and tooltips are worked out on demand from the
 * captured values.
 */
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.logging;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.actions;
using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
using Obvaro.SDK.Social.Internal;
using java.util;
using List = java.util.List;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile
{
    /// <summary>
    /// Builds the per-person actions; instances are passed into each action and into ProfileActions
    /// so they can call back into it.
    /// </summary>
    public class SPActionsProvider : IProfileActionsProvider
    {
        /// <summary>
        /// The profile link is passed to the base class as the action link and read back through
        /// getActionLink in both run and getEnabled.
        /// </summary>
        internal class OpenProfileAction : ProfileAction
        {
            internal OpenProfileAction(SPActionsProvider provider, ImageKey image
            , string title
            , string tooltip
            , string profileLink
            , string currentUser)
                : base(image
                , title
                , tooltip
                , profileLink)
            {
                this.provider = provider;
                this.currentUser = currentUser;
            }

            /// <summary>
            /// Logs the ViewProfile activity with the link and current user first, then opens that
            /// same link in the browser.
            /// </summary>
            public override void run()
            {
                UsageLogManager.logActivity(UsageInfo.ViewProfile, getActionLink(), currentUser, null, null);
                com.daltedor.sharepoint.sidebar.social.UserProfileHelper.openInBrowser(this.getActionLink());
            }
            /// <summary>
            /// Enabled only for a non-empty link. provideMenuActions already adds this action only
            /// after the same check.
            /// </summary>
            public override bool getEnabled()
            {
                return JTextUtil.notEmpty(getActionLink());
            }
            internal SPActionsProvider provider;
            string currentUser;
        }
        /// <summary>
        /// No link is given to the base class, and getEnabled is not overridden, so enabled state
        /// comes from ProfileAction. The URL is instead derived from the stored profile each time
        /// the action runs.
        /// </summary>
        internal class OpenSitesAndBlogsAction : ProfileAction
        {
            internal OpenSitesAndBlogsAction(SPActionsProvider provider, ImageKey image
            , string title
            , string tooltip
            , UserProfile2 profile
            , string currentUser)
                : base(image
                , title
                , tooltip)
            {
                this.provider = provider;
                this.profile = profile;
                this.currentUser = currentUser;
            }

            public override void run()
            {
                // The URL is resolved once per run, so the logged activity and the opened page
                // always use the same value.
                string sitesAndBlogsUrl = UserProfileHelper.getSitesAndBlogsUrl(profile);
                UsageLogManager.logActivity(UsageInfo.ViewSitesAndBlogs, sitesAndBlogsUrl, currentUser, null, null);
                UserProfileHelper.openInBrowser(sitesAndBlogsUrl);
            }
            internal SPActionsProvider provider;
            UserProfile2 profile;
            string currentUser;
        }
        /// <summary>
        /// Same pattern as OpenProfileAction: the org chart link is held by the base class and
        /// drives both logging and the enabled check.
        /// </summary>
        internal class OpenOrgChartAction : ProfileAction
        {
            internal OpenOrgChartAction(SPActionsProvider provider, ImageKey image
            , string title
            , string tooltip
            , string orgChartLink
            , string currentUser)
                : base(image
                , title
                , tooltip
                , orgChartLink)
            {
                this.provider = provider;
                this.currentUser = currentUser;
            }

            public override void run()
            {
                UsageLogManager.logActivity(UsageInfo.OpenOrganizationChart, getActionLink(), currentUser, null, null);
                UserProfileHelper.openInBrowser(getActionLink());
            }
            public override bool getEnabled()
            {
                return JTextUtil.notEmpty(getActionLink());
            }
            internal SPActionsProvider provider;
            string currentUser;
        }

        /// <summary>
        /// The title depends on the server configuration. With SupportsSkyDrive it is
        /// DocumentsSkyDrive formatted with the branded personal-site label; otherwise it is plain
        /// Documents. A null My Site URL still yields an action, and getEnabled then reports it
        /// disabled.
        /// </summary>
        public static IProfileAction getGotoMySiteAction(UserProfile2 profile, Shell shell)
        {
            string currentUserName = UserProfileHelper.getCurrentSocialUserName();
            string displayName = profile.getDisplayName();
            string mySitePageUrl = UserProfileHelper.getMySiteUrl(profile);
            ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
            bool isSkyDriveSupported = ISiteConfiguration.Properties.SupportsSkyDrive.isTrue(socialServerConfiguration);
            return new GotoMySiteAction(FabricImages.Drive.forMenu(), (isSkyDriveSupported) ? JTextUtil.format(Messages.DocumentsSkyDrive, getBrandedPersonalSite()) : Messages.Documents, mySitePageUrl, currentUserName, socialServerConfiguration, displayName, shell);
        }

        /// <summary>
        /// Returns null when there is no profile or no My Site URL. provideMenuActions calls it
        /// only after the same URL lookup came back non-empty.
        /// </summary>
        public static IProfileAction getAddMySite(UserSelectionInfo userInfo, Shell shell)
        {
            UserProfile2 profile = userInfo.getProfile2();
            if (profile == null)
                return null;
            string myPage = UserProfileHelper.getMySiteUrl(profile);
            if (myPage == null)
                return null;
            string displayName = profile.getDisplayName();
            ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
            bool isSkyDriveSupported = ISiteConfiguration.Properties.SupportsSkyDrive.isTrue(socialServerConfiguration);
            // The title and the tooltip both switch to their SkyDrive variants under the same
            // flag. Both tooltip variants embed the display name.
            return new AddMySiteAction(FabricImages.AddMySite.forMenu(), (isSkyDriveSupported) ? JTextUtil.format(Messages.AddSkyDrive, getBrandedPersonalSite()) : Messages.AddMySite, (isSkyDriveSupported) ? JTextUtil.format(Messages.AddSiteSkyDrive, displayName, getBrandedPersonalSite()) : JTextUtil.format(Messages.AddSite, displayName), myPage, socialServerConfiguration, displayName, shell);
        }

        IProfileAction getOpenProfilePage(string name, string profileLink, string currentUser)
        {
            return new OpenProfileAction(this, FabricImages.People.forMenu(), Messages.OpenProfile, JTextUtil.format(Messages.ShowFullProfile, name), profileLink, currentUser);
        }

        IProfileAction getOpenSitesAndBlogsPage(string name, UserProfile2 profile, string currentUser)
        {
            return new OpenSitesAndBlogsAction(this, FabricImages.Workspaces.forMenu(), Messages.OpenSiteAndBlog, JTextUtil.format(Messages.ShowSitesAndBlogs, name), profile, currentUser);
        }

        IProfileAction getOpenOrganizationChart(string name, string currentUser, string orgChartLink)
        {
            return new OpenOrgChartAction(this, FabricImages.SiteHierarchy.forMenu(), Messages.OpenOrgChart, JTextUtil.format(Messages.OpenOrgChartTooltip, name), orgChartLink, currentUser);
        }

        /// <summary>
        /// Reads the personal-site label from the branding configuration. It fills the SkyDrive
        /// variants of the titles and tooltips.
        /// </summary>
        static string getBrandedPersonalSite()
        {
            return ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getPersonalSite();
        }

        /// <summary>
        /// Uses the Email image key without forMenu(), unlike the menu actions, because this action
        /// goes to the toolbar.
        /// </summary>
        IProfileAction getEmail(string name, string email)
        {
            return new EmailAction(this, FabricImages.Email, email, name);
        }

        /// <summary>
        /// Always adds exactly one email action, even when the address is empty; that action then
        /// reports itself disabled. Without a profile, the email address stands in as the display
        /// name.
        /// </summary>
        void provideToolbarActions(List actions, UserSelectionInfo userInfo)
        {
            UserProfile2 profile = userInfo.getProfile2();
            string email = userInfo.getEmail();
            string name = (profile != null) ? profile.getDisplayName() : email;
            actions.add(getEmail(name, email));
        }

        void sendEmail(string email)
        {
            // Passes the address as the second argument and empty strings for every other
            // argument.
            com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getLogDeliveryProvider().openEmailWithLog("", email, "", "", "");
        }

        /// <summary>
        /// Builds the menu in a fixed order. The two My Site actions and a separator come first,
        /// then Open profile, then Sites and blogs, then the org chart. For example, a profile with
        /// a My Site URL and a profile link on a server that is not extended yields Documents, Add,
        /// separator, Open profile and Sites and blogs.
        /// </summary>
        public virtual void provideMenuActions(List actions, UserSelectionInfo userInfo, Shell shell)
        {
            UserProfile2 profile = userInfo.getProfile2();
            string currentUserName = UserProfileHelper.getCurrentSocialUserName();
            // Falls back to the email address when no profile is loaded. The profile itself may
            // still be null in the lookups below.
            string name = (profile != null) ? profile.getDisplayName() : userInfo.getEmail();
            string mySitePageUrl = UserProfileHelper.getMySiteUrl(profile);
            if (JTextUtil.notEmpty(mySitePageUrl))
            {
                actions.add(getGotoMySiteAction(profile, shell));
                actions.add(getAddMySite(userInfo, shell));
                actions.add(new IProfileAction.Separator());
            }
            string profileLink = UserProfileHelper.getProfileUrlOrPersonalSpace(profile);
            if (JTextUtil.notEmpty(profileLink))
            {
                actions.add(getOpenProfilePage(name, profileLink, currentUserName));
            }
            // The sites-and-blogs entry is gated on the My Site URL, not on a URL of its own,
            // because its target is derived from the profile when it runs.
            if (JTextUtil.notEmpty(mySitePageUrl))
            {
                actions.add(getOpenSitesAndBlogsPage(name, profile, currentUserName));
            }
            // The org chart entry needs three things at once: an extended social server, the org
            // chart action enabled in the social configuration, and a non-empty org chart URL.
            if (UserProfileHelper.isExtendedSocialServer(profile))
            {
                if (com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration.getSocialConfiguration().isOrgChartActionEnabled())
                {
                    string orgChartLink = UserProfileHelper.getOrgChartUrl(profile);
                    if (JTextUtil.notEmpty(orgChartLink))
                    {
                        actions.add(getOpenOrganizationChart(name, currentUserName, orgChartLink));
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the current social server is not a SharePoint one, so no SharePoint
        /// actions are offered.
        /// </summary>
        public virtual IProfileActionsProvider.IProfileActions createProfileActions(UserSelectionInfo userInfo)
        {
            if (!SiteHelper.isSPSocialServer())
                return null;
            return new ProfileActions(this, userInfo);
        }

        /// <summary>
        /// Opens the person's My Site documents inside the sidebar attached to the given shell.
        /// </summary>
        internal class GotoMySiteAction : ProfileAction
        {
            internal GotoMySiteAction(ImageKey image
            , string title
            , string mySitePageUrl
            , string currentUserName
            , ISiteConfiguration socialServerConfiguration
            , string displayName
            , Shell shell)
                : base(image
                , title)
            {
                this.mySitePageUrl = mySitePageUrl;
                this.currentUserName = currentUserName;
                this.socialServerConfiguration = socialServerConfiguration;
                this.displayName = displayName;
                this.shell = shell;
            }

            /// <summary>
            /// Requires both a URL and a sidebar for the shell, because run opens the site in that
            /// sidebar rather than in a browser.
            /// </summary>
            public override bool getEnabled()
            {
                if (this.mySitePageUrl != null)
                {
                    if (SideBarViewPart.getSidebarForShell(shell) != null)
                    {
                        return true;
                    }
                }
                return false;
            }

            public override void run()
            {
                UsageLogManager.logActivity(UsageInfo.NavigateToMySiteDocuments, this.mySitePageUrl, this.currentUserName, null, null);
                // The sidebar title comes from SiteHelper.getUserMySiteDisplayName, built from the
                // server configuration and the display name.
                com.daltedor.sharepoint.sidebar.social.UserProfileHelper.openUserSiteInSideBar(this.mySitePageUrl, SiteHelper.getUserMySiteDisplayName(socialServerConfiguration, displayName), shell);
            }
            /// <summary>
            /// Returns no tooltip without a display name. When enabled, the tooltip is
            /// ShowDocuments. When disabled, it is the SkyDrive or My Site "has none" message,
            /// chosen by the same SupportsSkyDrive flag used for the title.
            /// </summary>
            public override string getToolTipText()
            {
                if (JTextUtil.IsNullOrEmpty(displayName))
                {
                    return null;
                }
                if (getEnabled())
                {
                    return JTextUtil.format(Messages.ShowDocuments, displayName);
                }
                return ISiteConfiguration.Properties.SupportsSkyDrive.isTrue(socialServerConfiguration) ? JTextUtil.format(Messages.HasNoSkyDrive, displayName, getBrandedPersonalSite()) : JTextUtil.format(Messages.HasNoMySite, displayName);
            }
            string displayName;
            Shell shell;
            ISiteConfiguration socialServerConfiguration;
            string currentUserName;
            string mySitePageUrl;
        }
        /// <summary>
        /// Opens the add-My-Site dialog for the person's page. Title and tooltip are fixed when
        /// getAddMySite builds it.
        /// </summary>
        internal class AddMySiteAction : ProfileAction
        {
            internal AddMySiteAction(ImageKey image
            , string title
            , string tooltip
            , string myPage
            , ISiteConfiguration socialServerConfiguration
            , string displayName
            , Shell shell)
                : base(image
                , title
                , tooltip)
            {
                this.myPage = myPage;
                this.socialServerConfiguration = socialServerConfiguration;
                this.displayName = displayName;
                this.shell = shell;
            }

            public override void run()
            {
                com.daltedor.sharepoint.sidebar.social.UserProfileHelper.openAddMySiteDialog(myPage, SiteHelper.getUserMySiteDisplayName(socialServerConfiguration, displayName), shell);
            }

            /// <summary>
            /// Enabled whenever a page URL was captured; no sidebar is needed, unlike
            /// GotoMySiteAction.
            /// </summary>
            public override bool getEnabled()
            {
                return myPage != null;
            }
            string displayName;
            Shell shell;
            ISiteConfiguration socialServerConfiguration;
            string myPage;
        }
        /// <summary>
        /// Dispatches action requests by type. Types other than Toolbar and Menu add nothing.
        /// </summary>
        internal class ProfileActions : IProfileActionsProvider.IProfileActions
        {
            internal ProfileActions(SPActionsProvider spap, UserSelectionInfo userInfo)
            {
                this.spap = spap;
                this.userInfo = userInfo;
            }

            /// <summary>
            /// Uses the userInfo passed to this call, not the one captured in the constructor. The
            /// captured one is read only by hasMenuActions.
            /// </summary>
            public virtual void provideActions(IActionsControl actionsControl, List actions, IProfileActionsProvider.ActionType actionType, UserSelectionInfo userInfo, Shell shell, BaseProfileCard profileCard)
            {
                if (actionType == IProfileActionsProvider.ActionType.Toolbar)
                {
                    spap.provideToolbarActions(actions, userInfo);
                }
                else if (actionType == IProfileActionsProvider.ActionType.Menu)
                {
                    spap.provideMenuActions(actions, userInfo, shell);
                }
            }

            /// <summary>
            /// Menu actions are reported only when the captured profile comes from a social site.
            /// </summary>
            public virtual bool hasMenuActions()
            {
                return UserProfileHelper.fromSocialSite(userInfo.getProfile2());
            }

            /// <summary>
            /// Returns the same sequence value for every action type.
            /// </summary>
            public virtual int getSequence(IProfileActionsProvider.ActionType actionType)
            {
                return 20;
            }

            internal SPActionsProvider spap;

            UserSelectionInfo userInfo;

        }
        /// <summary>
        /// Sends an email to the person through the log delivery provider via
        /// SPActionsProvider.sendEmail.
        /// </summary>
        internal class EmailAction : ProfileAction
        {
            internal EmailAction(SPActionsProvider spap, ImageKey image
            , string email
            , string name)
                : base(image
                )
            {
                this.spap = spap;
                this.email = email;
                this.name = name;
            }

            public override void run()
            {
                spap.sendEmail(email);
            }

            public override bool getEnabled()
            {
                return JTextUtil.notEmpty(email);
            }

            /// <summary>
            /// Returns no tooltip without a name. With no address, it is HasNoEmail formatted with
            /// the name. With an address, it is SendEmailTooltip formatted with the address.
            /// </summary>
            public override string getToolTipText()
            {
                if (JTextUtil.IsNullOrEmpty(name))
                {
                    return null;
                }
                return !getEnabled() ? JTextUtil.format(Messages.HasNoEmail, name) : JTextUtil.format(BizcardMessages.SendEmailTooltip, email);
            }
            string name;
            string email;
            internal SPActionsProvider spap;
        }
    }
}
