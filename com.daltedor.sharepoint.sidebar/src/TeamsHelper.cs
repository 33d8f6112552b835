/*
 * Decides whether to show a Microsoft Teams banner in the sidebar toolbar and, when the banner's
 * action is clicked, leads the user toward signing in to a SharePoint Online social site.
 * onSideBarInit checks the Teams setting and the configured sites, then hands the banner a
 * ConnectRunnable, whose run calls connectToSharepointOnline with the owner's sidebar. Each static
 * check queries the configuration provider afresh, so the only state kept is the sidebar
 * reference. discoverTeams is a separate entry point that runs the Teams site-collection action
 * for a view item.
 */
using com.daltedor.common;
using com.daltedor.common.logging;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils.ui;
using System;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using java.util;
using org.eclipse.jface.dialogs;

namespace com.daltedor.sharepoint.sidebar
{
    public class TeamsHelper : java.lang.Object
    {
        private SideBarViewPart _sidebar;

        public TeamsHelper(SideBarViewPart sidebar)
        {
            this._sidebar = sidebar;
        }

        public virtual void onSideBarInit()
        {
            // The banner appears only when Teams support is on, at least one site is configured,
            // at most one of those sites is SharePoint Online, the social server is not already a
            // SharePoint Online one, and the social server choice is not locked. With two online
            // sites, for example, num365Servers returns 2 and no banner is shown.
            if (Office365Configuration.SupportMicrosoftTeams.isTrue() && num365Servers() <= 1 && hasServers().booleanValue() && !is365SocialServer().booleanValue() && !isProvisionedForced().booleanValue())
            {
                SidebarMessageUtil.showToolbarMessage(_sidebar, SideBarMessages.TeamsBannerText, 0, 
                    FabricColors._FabricColorSchemeBlue, SideBarMessages.TeamsBannerAction, new ConnectRunnable(this));
            }
        }

        private static int num365Servers()
        {
            int num = 0;
            // Only configurations reporting isSharepointOnline are counted; a null or empty list
            // gives 0.
            java.util.List list = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(0x53);
            if ((list != null) && (list.size() > 0))
            {
                java.util.Iterator iterator = list.iterator();
                while (iterator.hasNext())
                {
                    ISiteConfiguration configuration = (ISiteConfiguration) iterator.next();
                    if (configuration.isSharepointOnline())
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        private static java.lang.Boolean hasServers()
        {
            // Uses the same site-configuration query as num365Servers, so the banner needs at
            // least one configured site of any kind.
            java.util.List list = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(0x53);
            if ((list != null) && (list.size() > 0))
            {
                return java.lang.Boolean.valueOf(true);
            }
            return java.lang.Boolean.valueOf(false);
        }

        public static java.lang.Boolean is365SocialServer()
        {
            string socialServer = ExtensionsHelper.getConfigurationProvider().getSocialServer();
            // With no social server configured the answer is false without looking up its
            // configuration; a missing configuration also gives false.
            if (!ConfigurationProviderBase.hasSocialServer(socialServer))
            {
                return java.lang.Boolean.valueOf(false);
            }
            ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
            if (socialServerConfiguration == null)
            {
                return java.lang.Boolean.valueOf(false);
            }
            return java.lang.Boolean.valueOf(socialServerConfiguration.isSharepointOnline());
        }

        private static java.lang.Boolean isProvisionedForced()
        {
            ISiteConfiguration configuration = ExtensionsHelper.getConfigurationProvider().getProvisionedDefaultSocialServer();
            // The social server counts as locked when the provisioned default is read-only, or
            // when auto-selection is both disabled and read-only; disabling it alone is not
            // enough.
            if ((configuration != null) && configuration.isReadOnlyProvisionedDefaultSocialServer())
            {
                return java.lang.Boolean.valueOf(true);
            }
            if (ExtensionsHelper.getConfigurationProvider().isDisableSocialServerAutoSelection() && ExtensionsHelper.getConfigurationProvider().isDisableSocialServerAutoSelectionReadOnly())
            {
                return java.lang.Boolean.valueOf(true);
            }
            return java.lang.Boolean.valueOf(false);
        }

        private static void connectToSharepointOnline(SideBarViewPart sidebar)
        {
            int result = 0;
            ISiteConfiguration selectedSocialSite = ExtensionsHelper.getConfigurationProvider().getSelectedSocialSite(false, true);
            // Nothing happens when the selected social site is already SharePoint Online.
            if ((selectedSocialSite == null) || !selectedSocialSite.isSharepointOnline())
            {
                // The warning is skipped when the social server is already online or locked;
                // result then keeps its initial 0, so the login dialog opens without asking.
                if (!is365SocialServer().booleanValue() && !isProvisionedForced().booleanValue())
                {
                    string[] buttonLabels = new string[] { IDialogConstants.OK_LABEL, IDialogConstants.CANCEL_LABEL };
                    result = JUIUtil.showMessageDialog(sidebar.getDialogsShell(),
                        SideBarMessages.TeamsWarningTitle,
                        null,
                        SideBarMessages.TeamsWarningMessage,
                        2, buttonLabels, null, 0, 1);
                }
                // The login dialog opens only on 0, which is the OK label's position in
                // buttonLabels and also the initial value; any other result skips it.
                if (result == 0)
                {
                    new LoginBrowserDialog(sidebar, sidebar.getDialogsShell(),
                        SideBarMessages.TeamsConnectTitle).open();
                }
            }
        }

        public static void discoverTeams(SideBarViewPart sidebar, BaseViewItem viewItem)
        {
            new AddSiteCollectionsAction.Teams(sidebar, viewItem).run();
        }

        /// <summary>
        /// Banner callback that keeps its TeamsHelper so run can reach the sidebar when the action
        /// is clicked.
        /// </summary>
        internal class ConnectRunnable : java.lang.Object, java.lang.Runnable
        {
            internal TeamsHelper _owner;

            internal ConnectRunnable(TeamsHelper owner)
            {
                _owner = owner;
            }

            public virtual void run()
            {
                TeamsHelper.connectToSharepointOnline(_owner._sidebar);
            }
        }
    }
}
