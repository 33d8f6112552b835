using System;
using java.io;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.utils;
using com.daltedor.sharepoint.sidebar.operations.navigation;

using com.daltedor.common.win32;
using com.daltedor.common;
using com.daltedor.common.settings;
using ca.beq.util.win32.registry;
using com.daltedor.contentlibrary.sharepoint.offline;
using com.daltedor.contentlibrary.syncOffline;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.providers;
using com.daltedor.sharepoint.sidebar.providers.offline;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.utils;
using java.util.logging;
using java.lang;
using String = System.String;
using O = com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate;
using OperationMenuAction = com.daltedor.sharepoint.sidebar.operations.OperationMenuAction;


namespace com.daltedor.sharepoint.sidebar.operations
{
    [ActionInformation(type = ActionInformation.ActionType.__Enum.Update, item = ActionInformation.ItemType.__Enum.UserSetting)]
    public class OfflineSyncOperation : BaseNavigateOperation, OperationMenuAction.ContextMenuOperation
    {
        /// <summary>
        /// Set once in the constructor from the site's PropIsOffice365 flag. run uses it to choose
        /// work email over account name, and to skip the SID and the on-premises query parameters.
        /// </summary>
        private bool _isOffice365;
        private ViewItem _item;
        private static java.lang.Boolean _isPersonalOneDriveInstalled = null;
        private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<OfflineSyncOperation>.Value.getName());

        public static bool isEnabled(ViewItem item)
        {
            // Every condition must hold. A ContentQueryNode is rejected even when it is a Folder.
            // isSyncInstalled comes last, so the registry and client lookups run only after the
            // cheaper checks have passed.
            if (OfflineSyncConfiguration.EnableOfflineSync.isTrue() && item != null && item.getLibrary() != null && item.getLibrary().isTrue("library.SupportsOfflineLibrarySync") && item.getContentNode() is Folder && !(item.getContentNode() is com.daltedor.contentlibrary.search.ContentQueryNode) && isSyncInstalled())
                return true;
            return false;

        }


        public OfflineSyncOperation(SideBarViewPart sidebar, ViewItem item)
            : base(getDefaultName(sidebar.getCurrentSiteConfiguration()), sidebar)
        {
            this._item = item;
            // A null item or a null site leaves this false, so run then treats the library as
            // on-premises.
            this._isOffice365 = (this._item != null && this._item.getSite() != null && this._item.getSite().isTrue("PropIsOffice365")) ? true : false;
        }

        public virtual ContextMenuAction createAction()
        {
            return new OperationMenuAction(this, "open", SideBarMessages.SyncToOffline, com.daltedor.common.FabricImages.SyncToPC);
        }

        public static bool isOneDriveClientInstalled()
        {
            return SPOfflineUtils.isOneDriveClientInstalled();
        }

        public static bool isEnabled(IFavorite fav)
        {
            if (fav == null)
                return false;

            // An unresolved favorite only has its full URL, so the site configuration is looked up
            // from that. A resolved favorite uses its site URL.
            com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration site = SiteHelper.findSiteConfiguration(!fav.isResolved() ? fav.getFullUrl() : fav.getSiteUrl());
            // There is no sync option when no site configuration matches or when the site reports
            // SupportsOfflineSync as false.
            if (site == null || com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.SupportsOfflineSync.isFalse(site))
                return false;

            // The favorite's type must allow uploads to it, and one of the sync clients must be
            // installed.
            if (fav.getType().canUpload(fav) && isSyncInstalled())
                return true;

            return false;

        }

        public virtual bool isEnabled()
        {
            return isEnabled(this._item);
        }

        private static bool isGrooveSyncInstalled()
        {
            String grooveOfficeVersion = SPOfflineUtils.getGrooveOfficeVersion();
            // When no Groove Office version is found, OUTLOOK_VERSION is used in its place, so a
            // registry path is still built and probed.
            if (JTextUtil.IsNullOrEmpty(grooveOfficeVersion))
                grooveOfficeVersion = JUIUtil.OUTLOOK_VERSION;

            // The path is formatted from the install root template and the version. It is opened
            // under HKEY_LOCAL_MACHINE with setWow64 enabled before the root key is checked.
            RegistrySettings regSettings = new RegistrySettings(RootKey.HKEY_LOCAL_MACHINE, JTextUtil.format(O.SharePointOffline_GrooveInstallRootPath, grooveOfficeVersion));
            regSettings.setWow64(true);
            return regSettings.exists(O.SharePointOffline_GrooveInstallRootKey);
        }

        public static bool isSyncInstalled()
        {
            // One client is enough: this is false only when neither the Groove key nor the
            // OneDrive client is found.
            if (!isGrooveSyncInstalled() && !isOneDriveClientInstalled())
                return false;

            return true;
        }


        protected internal override bool onStart()
        {
            // isEnabled is checked first, so base.onStart never runs for an item that cannot be
            // synced.
            if (this.isEnabled() && base.onStart())
                return true;

            return false;
        }

        /// <summary>
        /// Query parameter names that are appended to the OneDrive command line only for
        /// on-premises sites.
        /// </summary>
        const string onPremisesParam = "onPrem";
        const string userSIDParam = "userId";
        
        protected internal override void run()
        {
            base.run();

            ContentLibrary library = this._item.getLibrary();

            // The parent URL and the library GUID are encoded for Groove. The GUID is first
            // converted with toJsonGuid. Both are used in the grvopen line, and the parent URL is
            // also used in the OneDrive line.
            String encodedParentUrl = JFileUtil.encodeUrlForGroove(library.getParent().getUrl());

            String jsonLibraryGUID = com.daltedor.utils.ExtJson.toJsonGuid(library.getId());
            jsonLibraryGUID = JFileUtil.encodeUrlForGroove(jsonLibraryGUID);

            // If there is no manager, no location is registered, but the favorite suggestion and
            // the launch still happen.
            if (OfflineSyncManager.getInstance() != null)
            {
                OfflineSyncManager.getInstance().onNewLocation(_item.createViewItem(library));
            }

            _sidebar.suggestOfflineFavorite(_item);

            // With metadata-only sync configured, nothing is launched and run ends here.
            if (OfflineSyncConfiguration.SyncOfflineMetadataOnly.isFalse())
            {
                Shell32Wrapper shell32 = Shell32Wrapper.getInstance();

                String protocol = "grvopen://";
                String commandLine = "";

                if (isOneDriveClientInstalled() || SPOfflineUtils.isOneDriveClientUsedForTeamSites())
                {
                    protocol = "odopen://";
                    String[] siteCollection = library.getSite().getSiteCollectionData(null);
                    // A null site collection array gives an empty string, which then fails the
                    // completeness check below.
                    String encodedSiteCollectionUrl = JFileUtil.encodeUrl((siteCollection == null ? "" : siteCollection[1]));
                    String siteId = JFileUtil.encodeUrl(library.getSite().getString("site.RequestWebUUID"));

                    String encodedTeamName = JFileUtil.encodeUrl(library.getSite().getName());
                    String encodedLibraryId = JFileUtil.encodeUrl(library.getId());
                    string odLibraryTemplateId = library.getString("library.sp.TemplateId");
                    String encodedLibraryTitle = JFileUtil.encodeUrl(library.getTitle());
                    String encodedSiteUrl = JFileUtil.encodeUrl(library.getSite().getAccessUrl());

                    com.daltedor.contentlibrary.UserProfile userProfle = library.getSite().getUserProfileManager().getCurrentUser();

                    // The user identity is picked in order: the SIP address if that setting is on;
                    // if that is empty, the account name on-premises or the work email on Office
                    // 365.
                    String UPN = "";
                    if (OfflineSyncConfiguration.UseSIPAddressForOfflineSync.isTrue())
                        UPN = userProfle.getSipAddress();
                    if (JTextUtil.IsNullOrEmpty(UPN))
                        UPN = !this._isOffice365 ? userProfle.getAccountName() : userProfle.getWorkEmail();

                    if (JTextUtil.notEmpty(UPN))
                        UPN = JFileUtil.encodeUrl(UPN);

                    // A SID is looked up only for on-premises sites. On Office 365 it stays empty,
                    // so no userId parameter is added later.
                    String userSID = !this._isOffice365 ? SecurityUtils.getUserSID(userProfle.getAccountName()) : "";
                    if (JTextUtil.notEmpty(userSID))
                        UPN = JFileUtil.encodeUrl(userSID);

                    // All eight values must be non-empty. If any is missing, they are logged at
                    // SEVERE and a Throwable with the OneDrive failure message ends run before any
                    // process starts.
                    if (JTextUtil.IsNullOrEmpty(encodedSiteCollectionUrl) || JTextUtil.IsNullOrEmpty(siteId) || JTextUtil.IsNullOrEmpty(encodedTeamName) ||
                        JTextUtil.IsNullOrEmpty(encodedLibraryId) || JTextUtil.IsNullOrEmpty(encodedLibraryTitle) || JTextUtil.IsNullOrEmpty(UPN) ||
                        JTextUtil.IsNullOrEmpty(odLibraryTemplateId) || JTextUtil.IsNullOrEmpty(encodedSiteUrl))
                    {
                        String errorInfo = JTextUtil.format("Cannot build command line for the OneDrive with following parameters: {0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}\n{7}\n",
                            encodedSiteCollectionUrl, siteId, encodedTeamName, encodedLibraryId, encodedLibraryTitle, UPN, odLibraryTemplateId, encodedSiteUrl);

                        Log.log(Level.SEVERE, errorInfo);
                        throw new Throwable(SideBarMessages.SyncToOfflineFailedOpeningOneDriveProcess);
                    }

                    // The template receives ten arguments indexed 0 to 9: the protocol at 0, the
                    // parent URL at 1, then the values in the order checked above. Reordering them
                    // shifts every placeholder.
                    commandLine = JTextUtil.format(O.SharePointOffline_OneDrive17CommandLine, protocol, encodedParentUrl,
                        encodedSiteCollectionUrl, siteId, encodedTeamName, encodedLibraryId, encodedLibraryTitle, UPN, odLibraryTemplateId, encodedSiteUrl);

                    if (!this._isOffice365)
                    {
                        // On-premises example: a SID S gives the formatted line followed by
                        // onPrem=1 and then userId=S, both added through UriQueryBuilder.
                        commandLine = UriQueryBuilder.addQueryParam(commandLine, onPremisesParam, "1");
                        if(JTextUtil.notEmpty(userSID))
                            commandLine = UriQueryBuilder.addQueryParam(commandLine, userSIDParam, userSID);
                    }
                }
                else
                {
                    commandLine = JTextUtil.format("{0}{1}/{2}/101?OPENLIST", protocol, encodedParentUrl, jsonLibraryGUID);
                }

                // The return value is treated as a process id, and a negative value as a failed
                // launch.
                long PID = shell32.ShellExecuteEx(0, null, commandLine, null, null, 5, false);

                if (PID < 0)
                    throw new Throwable(SideBarMessages.SyncToOfflineFailedOpeningGrooveProcess);

                // The operation does not finish until the launched client process exits.
                ProcessTerminationHandler.waitForProcess(PID);
            }
        }
    }
}
