/*
 * Supplies the sidebar's SharePoint-specific answers for SharePoint and SharePoint offline
 * servers. It picks icons and overlay decorations for sites, items and favorites, builds document
 * preview URLs, and returns fixed or configuration-backed strings and flags. It also hands out
 * helper providers for search, social, sharing, branding and user columns. The constructor creates
 * one download manager, one branding, social, search and sharing provider, and the set of
 * read-only field names, and the getters return those same instances. The branding provider is
 * initialized each time it is fetched. The nested user-info, search, sharing and social providers
 * keep no state of their own.
 */
using java.lang;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.swt.graphics;
using java.io;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.widgets;
using org.eclipse.swt.custom;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.feed;
using com.daltedor.contentlibrary.sharepoint.offline;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.providers.offline;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.search.editor;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.contentlibrary.search;
using java.util;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.social;
using java.util.logging;
using com.daltedor.contentlibrary.syncoffline;
using org.eclipse.jface.resource;
using org.eclipse.jface.action;
using com.daltedor.sharepoint.sidebar.dialogs.viewmodels;

namespace com.daltedor.sharepoint.social
{
    public partial class SPResourceProvider : java.lang.Object, IResourceProvider
    {
        #region Service Providers

        /// <summary>
        /// Passes isRootSite as true, so an Office 365 configuration fetched through this overload
        /// gets the online-site icon; the three-argument overload holds the actual rules.
        /// </summary>
        public virtual Image getSiteIcon(ISiteConfiguration config, ImgType type)
        {
            return getSiteIcon(config, type, true);
        }

        public virtual Image getViewItemIcon(ViewItem item, ImgType type)
        {
            // A site item counts as a root site only when its site and root are the same object;
            // the casts to object force a reference comparison rather than Equals.
            if (item is SiteItem)
            {
                return getSiteIcon(item.getConfiguration(), type, (object)item.getSite() == (object)item.getRoot());
            }
            // Tests run in order and the first match wins, so if one of these item types derives
            // from a later one, moving the tests would change the icon chosen.
            FabricImages icon = null;
            if (item is DocumentSetItem)
            {
                icon = FabricImages.DocumentSet;
            }
            else if (item is FolderItem)
            {
                icon = FabricImages.Folder;
            }
            else if (item is CalendarLibraryViewItem)
            {
                icon = FabricImages.Calendar;
            }
            else if (item is LibraryItem)
            {
                // The library stores its icon as a key string; an empty key and the offline
                // library marker both map to the plain document-library icon.
                string libraryIcon = item.getString("library.LibraryIcon");
                if (JTextUtil.IsNullOrEmpty(libraryIcon) || libraryIcon.Equals("SharePointOfflineLibrary"))
                {
                    icon = FabricImages.DocumentLibrary;
                }
                else
                {
                    // A key that FabricImages.valueFrom cannot resolve falls back to the
                    // custom-list icon, so an unrecognised key still shows a list icon rather than
                    // nothing.
                    icon = (FabricImages)JTextUtil.valOrDefault((object)FabricImages.valueFrom(libraryIcon), (object)FabricImages.CustomList);
                }
            }
            // Item types not matched above, such as plain documents, get null, which leaves the
            // choice of icon to the caller.
            return icon == null ? null : icon.getImage(type);
        }

        public virtual ImageDescriptor getOverlayImage(DocumentItem doc)
        {
            // Only one overlay is returned, in this order: a record lock (edit-locked or
            // retention-labelled) first, then a document link, then a checkout. The virtual-lock
            // flag only picks between the two lock-record images.
            if (doc.isLockedForEditRecord() || doc.isRetentionLabelRecord())
            {
                return !doc.isTrue("document.IsLockedVirtually") ? DocumentItemDecorator.LOCK_RECORD : DocumentItemDecorator.VIRTUAL_LOCK_RECORD;
            }
            if (doc.getContentNode().isTrue("document.IsDocumentLink"))
            {
                return DocumentItemDecorator.DOCLINK;
            }
            if (doc.isCheckedOut())
            {
                return DocumentItemDecorator.LOCK_BLUE;
            }
            return null;
        }

        public virtual ImageDescriptor getOneDriveOverlayImage(BaseViewItem item)
        {
            // A null item or an item with no offline sync location yields no overlay; the location
            // is looked up from the item's access URL.
            string offlineLocation = item != null ? OfflineSyncHelper.getOfflineLocationUrl(item.getAccessUrl(), false) : null;
            if (JTextUtil.IsNullOrEmpty(offlineLocation))
            {
                return null;
            }
            Image overlay = null;
            // The OneDrive decorator is used for OneDrive locations and also for team sites when
            // the OneDrive client handles them; every other synced location uses
            // SkyDriveProDecorator.
            if (OfflineSyncHelper.isOneDriveLocation(offlineLocation) || OfflineSyncHelper.isOneDriveClientUsedForTeamSites())
            {
                overlay = OneDriveDecorator.getOverlayImage(offlineLocation);
            }
            else
            {
                overlay = SkyDriveProDecorator.getOverlayImage(offlineLocation);
            }
            // The decorator returns an SWT Image, which is wrapped in a descriptor here; a null
            // image gives a null descriptor.
            return overlay == null ? null : ImageDescriptor.createFromImage(overlay);
        }

        public virtual Image getFavoriteIconOverride(IFavorite fav)
        {
            // Only library favorites get an icon override, chosen from their list type; other
            // favorite types and list types not listed here return null, and the caller's default
            // icon stays.
            if (fav.getType() == IFavorite.FavoriteType.Library)
            {
                if (fav.getListType() == ContentLibraryListType.ContactList)
                {
                    return FabricImages.ContactList.getImage(ImgType.General);
                }
                if (fav.getListType() == ContentLibraryListType.AnnouncementList)
                {
                    return FabricImages.Announcements.getImage(ImgType.General);
                }
                if (fav.getListType() == ContentLibraryListType.CustomList)
                {
                    return FabricImages.CustomList.getImage(ImgType.General);
                }
                if (fav.getListType() == ContentLibraryListType.DocumentLibrary)
                {
                    return FabricImages.DocumentLibrary.getImage(ImgType.General);
                }
                if (fav.getListType() == ContentLibraryListType.LinkList)
                {
                    return FabricImages.LinkList.getImage(ImgType.General);
                }
                if (fav.getListType() == ContentLibraryListType.TaskList)
                {
                    return FabricImages.TaskList.getImage(ImgType.General);
                }
                if (fav.getListType() == ContentLibraryListType.IssueList)
                {
                    return FabricImages.IssueList.getImage(ImgType.General);
                }
            }
            return null;
        }

        public virtual ContextMenuAction createNewItemAction(SideBarViewPart sidebar)
        {
            // The single-argument overload builds the full action, not the toolbar-only variant.
            return createNewItemAction(sidebar, false);
        }

        public virtual ContextMenuAction createNewItemAction(SideBarViewPart sidebar, bool forToolBarOnly)
        {
            NewDocumentAction action = new NewDocumentAction(sidebar.getNewItemsActionsProvider(forToolBarOnly), forToolBarOnly);
            // The action is handed back disabled and stays unusable until something calls
            // setEnabled(true) on it.
            action.setEnabled(false);
            return action;
        }

        public virtual DropMenuSingleButtonActionBase.IActionsProvider getBreadCrumbSiteActions(SideBarViewPart sidebar)
        {
            // An empty action array gives the breadcrumb site drop-down no entries.
            return new DropMenuSingleButtonActionBase.ActionsProviderAdapter(new IAction[0]);
        }

        public virtual java.util.List getSocialBreadCrumbsPrefix(SideBarViewPart sidebar)
        {
            // No social breadcrumbs are put before the regular ones.
            return new ArrayList(0);
        }

        public virtual bool supportsFollowing(IFavorite favorite)
        {
            // Following needs the global social tab switch to be on. When it is on, a null
            // favorite counts as followable, while person and Outlook-folder favorites never do.
            return com.daltedor.configurations.SocialConfiguration.EnableSocialTab.isTrue()
                && (favorite == null || favorite.getType() != IFavorite.FavoriteType.Person && favorite.getType() != IFavorite.FavoriteType.OutlookFolder);
        }

        public virtual IResourceProvider.UserInfoProvider getUserProvider(TableVisibleColumn column)
        {
            // Columns that are not user columns get no provider. Otherwise the name is compared
            // exactly and case-sensitively with three internal column names, and each call returns
            // a new stateless provider.
            if (column == null || column.getUserColumn() == null)
            {
                return null;
            }
            string columnName = column.getUserColumn().getName();
            if ("CheckedOutTo".Equals(columnName))
            {
                return new CheckedOutByUserInfoProvider();
            }
            if ("CreatedBy".Equals(columnName))
            {
                return new CreatedByUserInfoProvider();
            }
            if ("ModifiedBy".Equals(columnName))
            {
                return new ModifiedByUserInfoProvider();
            }
            return null;
        }

        public virtual IResourceProvider.ISearchProvider getSearchProvider()
        {
            // Returns the one search provider created in the constructor.
            return _searchProvider;
        }

        public virtual IResourceProvider.ISocialProvider getSocialProvider()
        {
            // Returns the one social provider created in the constructor.
            return _socialProvider;
        }

        public virtual IResourceProvider.IBrandingProvider getBrandingProvider()
        {
            // initialize() is called on every fetch, so callers never get the branding provider
            // before its initialization has been requested.
            _brandingProvider.initialize();
            return _brandingProvider;
        }

        public virtual SortingField getDefaultSortOrder()
        {
            // Views are sorted by the Name field unless something else says otherwise.
            return new SortingField("Name");
        }

        #endregion

        #region Client Properties

        /// <summary>
        /// Offline ("SharePointOffline") configurations are checked before the Office 365 flag. The
        /// Office 365 online icon applies only to root sites. A null configuration, an Office 365
        /// subsite or any other server gets the generic site icon.
        /// </summary>
        public virtual Image getSiteIcon(ISiteConfiguration config, ImgType type, bool isRootSite)
        {
            if (config != null)
            {
                if (isFSServerType(config.getServerType()))
                {
                    return FabricImages.OfflineSite.getImage(type);
                }
                if (ISiteConfiguration.Properties.IsOffice365.isTrue(config) && isRootSite)
                {
                    return FabricImages.OnlineSite.getImage(type);
                }
            }
            return FabricImages.Site.getImage(type);
        }

        public virtual string[] getTagsDelimeters()
        {
            // Tags are split on semicolons only.
            return new string[] { ";" };
        }

        public virtual DownloadManager getDownloadManager()
        {
            // The same download manager serves every caller for the lifetime of this provider.
            return _dowloadManager;
        }

        public virtual string getString(ResourceProvider prop)
        {
            // These three properties are always "true", so isTrue returns true for them no matter
            // what is configured.
            if (prop == ResourceProvider.OneClk || prop == ResourceProvider.PropEdit || prop == ResourceProvider.Thrc)
            {
                return "true";
            }
            if (prop == ResourceProvider.AppName)
            {
                // The application name comes from the provisioned branding configuration's short
                // product name.
                return BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName();
            }
            if (prop == ResourceProvider.TestErrorMessage)
            {
                return SideBarMessages.ErrorDuringRequestMessage;
            }
            if (prop == ResourceProvider.Management)
            {
                // Management is read from the global sites configuration, keyed by the enum's
                // text, and is "true" when no value is set there.
                return JTextUtil.valOrDefault(com.daltedor.sharepoint.sidebar.GlobalSitesConfiguration.getGlobalSitesConfiguration().getValue(prop.toString()), "true");
            }
            return null;
        }

        public virtual string getErrorMessage(System.Exception e, string errorMsg, params object[] @params)
        {
            // The message is formatted only when there are parameters and a non-null message; the
            // result, or the unchanged message, is then combined with the exception's details.
            if (JColl.hasElements(@params) && errorMsg != null)
            {
                errorMsg = JTextUtil.format(errorMsg, @params);
            }
            return JTextUtil.getMoreDetails(e, errorMsg);
        }

        /// <summary>
        /// previewParams works as an output array and needs at least three slots. Slot 0 gets the
        /// preview type, which may be replaced with "previewtype_notsupported". Slots 1 and 2 get
        /// the preview login URL and its completion URL for the site.
        /// </summary>
        public virtual string getPreviewUrl(DocumentItem item, string[] previewParams)
        {
            string accessUrl = item.getAccessUrl();
            // When the document asks to force its open URL, the stored open URL replaces the
            // access URL if present. This only matters for the image, mail and URL preview types,
            // which use accessUrl.
            if (item.isTrue("document.ForceOpenDocumentUrl"))
            {
                accessUrl = JTextUtil.valOrDefault(item.getString("document.OpenDocumentUrl"), accessUrl);
            }
            string siteUrl = item.getSiteUrl();
            siteUrl = JFileUtil.normalizeUrl(siteUrl, true);
            // Percent-encoded plus and ampersand signs are encoded once more: for example "a%2Bb"
            // becomes "a%252Bb", whose "%25" decodes back to "%". This escaped site URL feeds the
            // login URLs and the media player URL.
            siteUrl = siteUrl.Replace("%2B", "%252B").Replace("%26", "%2526");
            // The Office web viewer URL is the default base; the chosen action parameters are
            // appended to it at the end.
            string url = item.getOWAUrl(true);
            string previewType = previewParams[0] = item.getPreviewType();
            string actionParams = "";
            previewParams[1] = JWebUtil.getPreviewLoginUrl(ApplicationConfiguration.getApplicationConfiguration(), siteUrl);
            previewParams[2] = JWebUtil.getPreviewLoginUrlCompleted(ApplicationConfiguration.getApplicationConfiguration(), siteUrl);
            if ("previewtype_excel".Equals(previewType))
            {
                actionParams = "&action=interactivepreview&wdSmallView=1";
            }
            else if ("previewtype_word".Equals(previewType))
            {
                actionParams = "&action=embedview";
            }
            else if ("previewtype_ppt".Equals(previewType))
            {
                actionParams = "&action=embedview&wdAr=1.3333333333333333&Embed=1";
            }
            else if ("previewtype_image".Equals(previewType))
            {
                // Images are previewed from the document URL itself, with no action parameters.
                url = accessUrl;
            }
            else if ("previewtype_pdf".Equals(previewType))
            {
                actionParams = "&action=interactivepreview";
            }
            else if ("previewtype_mail".Equals(previewType) || "previewtype_url".Equals(previewType))
            {
                // Single quotes in the document URL are percent-encoded as %27 before it is used
                // as the preview URL.
                url = accessUrl.Replace("'", "%27");
            }
            else if ("previewtype_media".Equals(previewType))
            {
                // Media previews need the site collection data, whose second entry supplies the
                // site id for the player URL.
                string[] siteCollectionData = item.getSite().getSiteCollectionData((string)null);
                if (siteCollectionData == null)
                {
                    // With no site collection data the output type becomes "not supported" and a
                    // note is logged; a URL is still built with an empty site id, and callers read
                    // slot 0 to see the change.
                    previewType = previewParams[0] = "previewtype_notsupported";
                    Log.log(Level.INFO, "DocumentPreview - rootUUID was not found, cannot display media previews for this server " + item.getName());
                }
                string siteId = JTextUtil.stripUUID(siteCollectionData == null ? "" : siteCollectionData[1]);
                string webId = JTextUtil.stripUUID(item.getSite().getString("site.RequestWebUUID"));
                string listId = JTextUtil.stripUUID(item.getLibraryId());
                long itemId = item.getIdAsInt();
                // Builds the video embed player URL from the site URL, the site, web and list ids
                // with UUID decoration stripped, and the numeric item id boxed as a Long.
                url = JTextUtil.format("{0}/_layouts/15/videoembedplayer.aspx?site={1}&web={2}&list={3}&item={4}&title=1", new object[] { siteUrl, siteId, webId, listId, Long.valueOf(itemId) });
            }
            else
            {
                // Any other preview type, including null, throws IllegalArgumentException, so each
                // new preview type needs its own branch above.
                throw new IllegalArgumentException("DocumentPreview - unknown preview type for Document " + item.getName());
            }
            // Action parameters are appended as-is after the base URL, so they begin with "&" and
            // expect the base URL to already carry a query string.
            url = java.lang.String.valueOf(url) + actionParams;
            return url;
        }

        public virtual string getEditPropertyErrorMessage(ViewItem item, System.Exception e)
        {
            // Passes a null message and no parameters, so only the exception supplies the text.
            return getErrorMessage(e, null, new object[0]);
        }

        public virtual string getEditPropertyErrorDoYouWantToContinueMessage()
        {
            return SideBarMessages.DoYouWantToContinue;
        }

        public virtual IResourceProvider.ISyncProvider getSyncProvider(ISiteConfiguration socialServer)
        {
            // A new sync provider is created on each call, bound to the given server
            // configuration.
            return new SPSyncProvider(socialServer);
        }

        #endregion

        #region Regular Calls

        public virtual bool isMultiEditReadOnly(FieldDefinition field)
        {
            // The field name must exactly match an entry in the fixed set built in the constructor
            // for the field to be read-only in multi-document edits.
            return _setMultiDocReadOnlyFlds.contains(field.getName());
        }

        public virtual bool isEnabled()
        {
            return Activator.isSharePointEnabled();
        }

        public virtual bool isServerType(string serverType)
        {
            // Unlike isCompatibleWith, an empty or null server type is accepted here. For example,
            // "" returns true here but false there.
            return isSPServerType(serverType) || isFSServerType(serverType) || JTextUtil.IsNullOrEmpty(serverType);
        }

        public virtual int getPriority()
        {
            // Fixed priority value of 1.
            return 1;
        }

        public virtual bool isCompatibleWith(string serverType)
        {
            return isSPServerType(serverType) || isFSServerType(serverType);
        }

        public virtual bool isTrue(ResourceProvider prop)
        {
            // Relies on getString, so OneClk, PropEdit and Thrc are always true and Management is
            // true unless configured otherwise.
            return JTextUtil.isTrue(getString(prop));
        }

        public virtual FolderUploadOperation.RecursiveFoldersCreator.RecursiveFoldersUploadData beforeCreateNewFolderDialog(Folder target, Shell shell)
        {
            // No dialog is shown; the result marks external sharing as not supported and passes
            // false for the second flag, and the target and shell are not used.
            return new FolderUploadOperation.RecursiveFoldersCreator.RecursiveFoldersUploadData(FolderUploadOperation.RecursiveFoldersCreator.AllowShareExternalStatus.NotSupported, false);
        }

        public virtual bool doesFolderAlreadyExist(System.Exception error)
        {
            // Two ways to detect an existing folder: a typed ItemExists error code, or the lowered
            // exception message containing the code text "0x8107090d" with an ordinal search.
            if (error is ContentLibraryException && ((ContentLibraryException)error).getErrorCode() == ContentLibraryError.ItemExists)
            {
                return true;
            }
            return JTextUtil.toLower(Throwable.instancehelper_getMessage(error)).IndexOf("0x8107090d", System.StringComparison.Ordinal) >= 0;
        }

        /// <summary>
        /// Null means no custom not-found message; the same convention holds for the validator
        /// getters below, where null means no extra validation.
        /// </summary>
        public virtual string createFolderNotFoundMessage(ViewItem item)
        {
            return null;
        }

        public virtual IInputValidator getFolderNameValidator(ContentSite site)
        {
            return null;
        }

        public virtual IInputValidator geFileNameValidator(ContentSite site)
        {
            return null;
        }

        public virtual IInputValidator getNewSiteValidator(java.util.List configList)
        {
            return null;
        }

        public virtual OverrideBehaviorDialogViewModel getOverrideBehaviorDialogViewModel(bool multiFile, bool versionedLib, bool overwrite, IUploadItemData file, ISiteConfiguration config)
        {
            // Passes itself as the owner of the new view model.
            return new SPOverrideBehaviorDialogViewModel(this, multiFile, versionedLib, overwrite, file, config);
        }

        public virtual IResourceProvider.ISharingProvider getSharingProvider()
        {
            return _sharingProvider;
        }

        public virtual bool supportLinksSharePermissionEditing(ISiteConfiguration config)
        {
            // Editing sharing-link permissions is offered only for Office 365 configurations.
            return ISiteConfiguration.Properties.IsOffice365.isTrue(config);
        }

        #endregion

        #region Private methods

        private bool isSPServerType(string serverType)
        {
            // Server types match only by exact, case-sensitive comparison.
            return "SharePoint".Equals(serverType);
        }

        private bool isFSServerType(string serverType)
        {
            return "SharePointOffline".Equals(serverType);
        }

        private static Image getSPImage(string iconKey)
        {
            // Sidebar images are checked first and social images second; a key found in neither
            // gives null.
            Image image = SidebarImages.getImage(iconKey);
            if (image == null)
            {
                image = SocialImages.getImage(iconKey);
            }
            return image;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Logger named after this class; getPreviewUrl uses it to report missing site collection
        /// data.
        /// </summary>
        private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SPResourceProvider>.Value.getName());

        /// <summary>
        /// Single download manager created in the constructor and returned by getDownloadManager.
        /// </summary>
        private readonly DownloadManager _dowloadManager;

        /// <summary>
        /// Kept as the concrete type because getBrandingProvider calls initialize on it before
        /// handing it out.
        /// </summary>
        private readonly SPBrandingProvider _brandingProvider;

        private readonly IResourceProvider.ISocialProvider _socialProvider;

        private readonly IResourceProvider.ISearchProvider _searchProvider;

        private readonly IResourceProvider.ISharingProvider _sharingProvider;

        /// <summary>
        /// Internal field names that cannot be changed when several documents are edited together;
        /// filled once in the constructor and only read after that.
        /// </summary>
        private readonly Set _setMultiDocReadOnlyFlds;
        #endregion

        #region Initializers

        /// <summary>
        /// Every helper provider is created here once, so all getters share these instances for the
        /// lifetime of the resource provider.
        /// </summary>
        public SPResourceProvider()
        {
            _dowloadManager = new DownloadManager();
            _brandingProvider = new SPBrandingProvider();
            _socialProvider = new SPSocialProvider();
            _searchProvider = new SPSearchProvider();
            _sharingProvider = new SPSharingProvider();
            // Fixed internal field names, matched exactly by isMultiEditReadOnly.
            _setMultiDocReadOnlyFlds = new HashSet(Arrays.asList(new object[] { "LinkFilename", "FileLeafRef", "AverageRating", "Rating_x0020__x0028_0_x002d_5_x0029_", "Rating_x0020__x0028_0_x002d_5_x0" }));
        }

        #endregion

        #region User info providers

        /// <summary>
        /// Shows who checked a document out; any other item type gets null.
        /// </summary>
        internal class CheckedOutByUserInfoProvider : java.lang.Object, IResourceProvider.UserInfoProvider
        {
            public virtual UserInfo getUserInfo(ViewItem item)
            {
                if (item is DocumentItem)
                {
                    return ((DocumentItem)item).getCheckedOutUserInfo();
                }
                return null;
            }
        }

        /// <summary>
        /// Shows the creator for documents and folders; any other item type gets null.
        /// </summary>
        internal class CreatedByUserInfoProvider : java.lang.Object, IResourceProvider.UserInfoProvider
        {
            public virtual UserInfo getUserInfo(ViewItem item)
            {
                if (item is DocumentItem)
                {
                    return ((DocumentItem)item).getCreatedByInfo();
                }
                if (item is FolderItem)
                {
                    return ((FolderItem)item).getCreatedByInfo();
                }
                return null;
            }
        }

        /// <summary>
        /// Shows the last editor for documents and folders; any other item type gets null.
        /// </summary>
        internal class ModifiedByUserInfoProvider : java.lang.Object, IResourceProvider.UserInfoProvider
        {
            public virtual UserInfo getUserInfo(ViewItem item)
            {
                if (item is DocumentItem)
                {
                    return ((DocumentItem)item).getModifiedByInfo();
                }
                if (item is FolderItem)
                {
                    return ((FolderItem)item).getModifiedByInfo();
                }
                return null;
            }
        }

        #endregion

        #region Override behavior dialog

        internal partial class SPOverrideBehaviorDialogViewModel : OverrideBehaviorDialogViewModel
        {
            /// <summary>
            /// Back reference to the resource provider that created this view model.
            /// </summary>
            internal SPResourceProvider _owner;

            internal SPOverrideBehaviorDialogViewModel(SPResourceProvider owner, bool multiFile, bool versionedLib, bool overwrite, IUploadItemData file, ISiteConfiguration config)
                : base(multiFile, versionedLib, overwrite, file, config)
            {
                _owner = owner;
            }

            /// <summary>
            /// Change comments are switched off for this provider: no title, hidden, and a maximum
            /// length of zero.
            /// </summary>
            public override string getChangeCommentTitle()
            {
                return null;
            }

            public override bool getShowChangeComment()
            {
                return false;
            }

            public override int getChangeCommentTextMaxLength()
            {
                return 0;
            }
        }

        #endregion

        #region Branding provider

        internal class SPBrandingProvider : IResourceProvider.IBrandingProvider.InitAdapter
        {
            internal SPBrandingProvider()
            {
            }

            /// <summary>
            /// Overrides global configuration values: Yammer is turned off when the platform has no
            /// bin folder, and Outlook drop folders are turned off outside enterprise builds.
            /// </summary>
            protected internal override void onInit()
            {
                if (!JPlatformUtil.hasBinFolder())
                {
                    com.daltedor.configurations.SocialConfiguration.YammerEnabled.setOverride("false");
                }
                if (!JUIUtil.ENTERPRISE)
                {
                    SidebarConfiguration.OutlookDropFolders.setOverride("false");
                }
            }

            public override string getString(BrandingProvider prop, params object[] param)
            {
                // The social tab and activity stream come from the social configuration and
                // default to "true" when unset.
                if (prop == BrandingProvider.EnableSocialTab || prop == BrandingProvider.EnableActivityStream)
                {
                    return JTextUtil.valOrDefault(com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration.getSocialConfiguration().getValue(prop.toString()), "true");
                }
                if (prop == BrandingProvider.SocialServerUrl || prop == BrandingProvider.YammerNetwork)
                {
                    // The social server URL and Yammer network have no default and are null when
                    // unset.
                    return com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration.getSocialConfiguration().getValue(prop.toString());
                }
                // Both tests name the same property; upload-empty-folders comes from the upload
                // configuration.
                if (prop == BrandingProvider.UploadEmptyFolders || prop == BrandingProvider.UploadEmptyFolders)
                {
                    return com.daltedor.configurations.UploadConfiguration.UploadEmptyFolders.getValue();
                }
                if (prop == BrandingProvider.YammerEnabled)
                {
                    // A non-empty social-configuration value wins. Otherwise only emptiness of the
                    // global Yammer setting is tested, not its contents: any non-empty global
                    // value yields "true", and an empty one yields "false".
                    string value = com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration.getSocialConfiguration().getValue(prop.toString());
                    return !JTextUtil.notEmpty(value)
                        ? !JTextUtil.notEmpty(com.daltedor.configurations.SocialConfiguration.YammerEnabled.getValue()) ? "false" : "true"
                        : value;
                }
                // Following, people search and sharing are always reported as supported.
                if (prop == BrandingProvider.SupportsFollowing || prop == BrandingProvider.SupportsPeopleSearch || prop == BrandingProvider.SupportsSharing)
                {
                    return "true";
                }
                // Properties not handled here return null.
                return null;
            }

            public virtual bool isMenuStyleTabControl()
            {
                // Tabs are not drawn as a menu-style control.
                return false;
            }

            public override InputStream getAnimatedGif(string iconKey)
            {
                // Animated GIFs are loaded as resources next to the SidebarImages class, using the
                // "navigation/" prefix, the key and the ".gif" suffix.
                return com.daltedor.sharepoint.sidebar.Constants.getStream(ikvm.@internal.ClassLiteral<SidebarImages>.Value, "navigation/", iconKey, ".gif");
            }

            public override Image getDefaultSiteIcon()
            {
                // The default site icon is the SharePoint site Fabric image at its default size.
                return FabricImages.SharePointSite.getImage();
            }

            /// <summary>
            /// Uses the same sidebar-then-social image lookup as the social provider.
            /// </summary>
            public override Image getImage(string iconKey)
            {
                return getSPImage(iconKey);
            }

            public override ISpOfflineRegistryProvider getOfflineRegistryProvider()
            {
                // Returns null when offline sync is disabled, and otherwise a new registry
                // provider on each call.
                return !com.daltedor.contentlibrary.syncOffline.OfflineSyncConfiguration.EnableOfflineSync.isTrue() ? null : new SPOfflineRegistryProvider();
            }

            public override bool isShellExecuterDropped(string fileExtension)
            {
                // Shell executer dropping and update choices are not used by this provider.
                return false;
            }

            public override java.util.List getUpdatesChoiceStrings()
            {
                return null;
            }

            /// <summary>
            /// No cloud URL or cloud name is supplied, so these return null whatever the input.
            /// </summary>
            public override string getDefaultCloudUrl()
            {
                return null;
            }

            public override string getCloudUrl(string userName)
            {
                return null;
            }

            public override string getCloudFriendlyName(string cloudUrl)
            {
                return null;
            }

            /// <summary>
            /// The micro-blogger dialog is never customised, so the customise method is empty.
            /// </summary>
            public override bool shouldCustomizeMicroBloggerDialog(IFeedItem item)
            {
                return false;
            }

            public override void customizeMicroBloggerDialog(MicroBloggerDialog mbd)
            {
            }

            /// <summary>
            /// Every user is reported as having an activity stream.
            /// </summary>
            public override bool hasActivityStream(UserSelectionInfo userInfo)
            {
                return true;
            }

            public override bool canPasteInternalItems(ViewItem target, InternalDnDData[] dndItems)
            {
                // isCut accumulates: once any item is a cut, every later item in the array also
                // gets the self-paste check below.
                bool isCut = false;
                bool hasNonDocuments = false;
                foreach (InternalDnDData data in dndItems)
                {
                    isCut |= data.isCutOperation();
                    hasNonDocuments |= !data.isDocument();
                    if (isCut)
                    {
                        // Builds the item's parent folder URL from its site URL and folder path.
                        // For example, site "S", folder "Docs/A" and item "B" give "S/Docs/A";
                        // pasting into "S/Docs/A" itself or into "S/Docs/A/B/C" under the item is
                        // refused.
                        string folderUrl = java.lang.String.valueOf(data.getSiteUrl()) + "/" + data.getFolderPath();
                        if (string.Equals(target.getFullUrl(), folderUrl, System.StringComparison.OrdinalIgnoreCase)
                            || JFileUtil.urlStartsWith(target.getFullUrl(), folderUrl + "/" + data.getItemName()))
                        {
                            return false;
                        }
                    }
                }
                // Items that are not documents, such as folders, may only be pasted within the
                // site of the first dragged item. An empty array never reaches this index, because
                // hasNonDocuments stays false, and returns true.
                if (hasNonDocuments && !string.Equals(target.getSiteUrl(), dndItems[0].getSiteUrl(), System.StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                return true;
            }

            public override bool canPasteExternalItems(ViewItem target, DnDFileProvider[] providers)
            {
                // Dropping external files is always allowed here.
                return true;
            }
        }

        #endregion

        #region Search provider

        internal class SPSearchProvider : java.lang.Object, IResourceProvider.ISearchProvider
        {
            internal SPSearchProvider()
            {
            }

            public virtual ContentNode[] getLocations(INavigationData ctx)
            {
                // Virtual libraries are searched at site level only.
                if (JTextUtil.isTrue(ctx.getLibrary(), "library.IsVirtualLibrary"))
                {
                    return new ContentNode[] { ctx.getSite() };
                }
                // The folder counts as a separate location only when it is not the library itself.
                Folder folder = !(ctx.getFolder() is ContentLibrary) ? ctx.getFolder() : null;
                if (ctx.getOffice365Group() != null)
                {
                    // In a group, a channel that is not a standard channel is searched only
                    // through its channel folder.
                    if (ctx.getTeamChannel() != null && ctx.getTeamChannel().getMembershipType() != MembershipType.Standard)
                    {
                        return (ContentNode[])JColl.capture(new Folder[] { ctx.getChannelFolder() });
                    }
                    // Otherwise the channel folder, or the current folder when there is none,
                    // comes before the library, with nulls removed.
                    return (ContentNode[])JColl.removeNulls(new Folder[] { (Folder)JTextUtil.valOrDefault((object)ctx.getChannelFolder(), (object)folder), ctx.getLibrary() });
                }
                // Outside groups the scopes go from narrowest to widest, folder, library, then
                // site, with missing ones dropped.
                return (ContentNode[])JColl.removeNulls(new ContentNode[] { folder, ctx.getLibrary(), ctx.getSite() });
            }

            public virtual Image getSiteIcon(SiteItem site)
            {
                // All sites in search results share one icon.
                return FabricImages.SearchSite.getImage(ImgType.General);
            }

            public virtual Image getLibraryIcon(ContentLibrary library, ImgType type)
            {
                // Custom lists get the search-list icon and every other library gets the
                // search-library icon.
                return (!(library is CustomList) ? FabricImages.SearchLibrary : FabricImages.SearchList).getImage(type);
            }

            public virtual string getSearchScopeTooltipOverride()
            {
                return SideBarMessages.ViewSearchOptions;
            }

            public virtual string getCrumbFormat(ContentNode node)
            {
                return SideBarMessages.SearchCrumb;
            }

            public virtual string getSiteProgressBarText()
            {
                return SideBarMessages.SearchSiteProgressBar;
            }

            public virtual string getLibraryProgressBarText()
            {
                return SideBarMessages.SearchDocProgressBar;
            }

            public virtual Map getSearchKeywordsMap(QueryManager qm, ContentLibrary curLib)
            {
                // Returns null when advanced search is disabled or no query manager is given, so
                // no keyword suggestions appear.
                if (com.daltedor.configurations.GlobalSitesConfiguration.EnableAdvancedSearch.isFalse() || qm == null)
                {
                    return null;
                }
                // Five built-in keywords come first; metadata entries with the same name later
                // replace their labels.
                HashMap keywords = new HashMap();
                keywords.put("Author", SideBarMessages.SearchFieldsAuthor);
                keywords.put("Filename", SideBarMessages.SearchFieldsFileName);
                keywords.put("FileExtension", SideBarMessages.SearchFieldsFileExtension);
                keywords.put("Title", SideBarMessages.SearchFieldsTitle);
                keywords.put("Size", SideBarMessages.SearchFieldsSize);
                ListColumnMapper mapper = new ListColumnMapper(curLib);
                foreach (SearchMetadata metadata in qm.getSearchMetadata(true))
                {
                    // Columns are looked up by metadata name among the visible list columns
                    // configured for the SharePoint server type.
                    ListColumn column = ExtensionsHelper.getConfigurationProvider().getListVisibleColumns().getColumn(metadata.name, "SharePoint");
                    // A keyword is added when no column is configured for it, when there is no
                    // current library, or when the column maps into the current library. Its label
                    // is the column's display name if one exists, and otherwise the metadata's
                    // external display name.
                    if (column == null || curLib == null || mapper.transform(column) != null)
                    {
                        keywords.put(metadata.name, column == null ? metadata.extDisplayName : column.getDisplayName());
                    }
                }
                return keywords;
            }
        }

        #endregion

        #region Sharing provider

        internal class SPSharingProvider : java.lang.Object, IResourceProvider.ISharingProvider
        {
            internal SPSharingProvider()
            {
            }

            public virtual bool supportShare(ViewItem[] items)
            {
                // Every item must be a document or a folder that can be shared, and every item
                // must also pass ShareablePredicate.
                return itemsAreShareable(items) && JColl.areAll(items, new ShareablePredicate());
            }

            private bool itemsAreShareable(ViewItem[] items)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    // Stops at the first item that is neither a document nor a folder whose site
                    // allows folder sharing.
                    if (!(items[i] is DocumentItem) && !supportShareFolder(items[i]))
                    {
                        return false;
                    }
                }
                return true;
            }

            public virtual AccessLevel[] getAccessList()
            {
                // Edit is listed before View.
                return new AccessLevel[] { AccessLevel.Edit, AccessLevel.View };
            }

            private bool supportShareFolder(ViewItem item)
            {
                // Folders can be shared only when their site sets the folder-sharing flag.
                return item is FolderItem && item.getSite().isTrue("site.SupportsFolderSharing");
            }

            public virtual ShareDialogBase createShareDialog(Shell parentShell, ViewItem[] items, IFileShareManager fileShareManager)
            {
                // The dialog is given a view model built from the items and the share manager.
                SPShareDialogViewModel viewModel = new SPShareDialogViewModel(items, fileShareManager);
                return new SPShareDialog(parentShell, viewModel);
            }

            public virtual string getResource(IResourceProvider.ISharingProvider.Resources resource)
            {
                // Resources not listed here return null.
                if (resource == IResourceProvider.ISharingProvider.Resources.Share_Menu)
                {
                    return SideBarMessages.ShareMenu;
                }
                if (resource == IResourceProvider.ISharingProvider.Resources.SharingDetails_Menu)
                {
                    return SideBarMessages.SharingDetailsMenu;
                }
                if (resource == IResourceProvider.ISharingProvider.Resources.Share_FileRunTitle)
                {
                    return ShareDialogMessages.ShareOperation_SharingDocument;
                }
                if (resource == IResourceProvider.ISharingProvider.Resources.Share_FileRunContinue)
                {
                    return ShareDialogMessages.ShareOperation_DoYouWantContinueAndShareFiles;
                }
                if (resource == IResourceProvider.ISharingProvider.Resources.Share_FolderRunTitle)
                {
                    return ShareDialogMessages.Share_FolderRunTitle;
                }
                if (resource == IResourceProvider.ISharingProvider.Resources.Share_RunFailed)
                {
                    return ShareDialogMessages.ShareOperation_FailedToShare;
                }
                return null;
            }

            public virtual int getidType()
            {
                // Fixed id type value of 1.
                return 1;
            }

            public virtual bool supportsSharingDetails(ViewItem item)
            {
                // Sharing details need the item to allow sharing, to pass supportShare as a
                // one-item array, and to be on a site whose Office 365 property is false.
                return item.canShare() && supportShare(item.asArray()) && JTextUtil.isFalse(item.getSite(), "PropIsOffice365");
            }

            /// <summary>
            /// Stopping sharing, internal or external, is not offered by this provider.
            /// </summary>
            public virtual bool supportStopSharing(ViewItem[] items)
            {
                return false;
            }

            public virtual bool supportStopExternalSharing(ViewItem[] items)
            {
                return false;
            }

            public virtual SharingDetailsDialogViewModel createSharingDetailsViewModel(ViewItem item)
            {
                // Only documents get a sharing-details view model; other items get null.
                return !(item is DocumentItem) ? null : new SPSharingDetailsDialogViewModel(item);
            }

            public virtual ShareFilesDialogModel createShareFileDialogModel(IListEntry entry, string unresolvedNames, int grantPermission, AccessLevel defaultPermission)
            {
                // The numeric grant permission is turned into an AccessLevel, the access list is
                // Edit then View, and the list entry is not used.
                return new ShareFilesDialogModel(unresolvedNames, getAccessList(), AccessLevel.from(grantPermission), defaultPermission, this);
            }

            public virtual string getShareItemsOperationName(ViewItem[] items)
            {
                return ShareDialogMessages.SharingDocumentsOperation;
            }

            public virtual string getStopSharingOperationName(ViewItem[] items)
            {
                return null;
            }

            public virtual string getStopSharingConfirmMessage(ViewItem[] items)
            {
                return null;
            }

            public virtual bool isSharedItem(ViewItem item)
            {
                return false;
            }

            public virtual bool getSyncUIOnShareOperations()
            {
                return false;
            }

            /// <summary>
            /// Marks an item as shareable through OneDrive sharing support or the site's
            /// team-site-sharing flag.
            /// </summary>
            internal class ShareablePredicate : java.lang.Object, Predicate
            {
                public virtual bool evaluate(ViewItem item)
                {
                    ISiteConfiguration config = item.getConfiguration();
                    // OneDrive sites that allow sharing qualify directly; all other items depend
                    // on their site's team-site-sharing flag.
                    if (config.isAnyOneDriveSite() && ISiteConfiguration.Properties.SupportsSharing.isTrue(config))
                    {
                        return true;
                    }
                    return item.getSite().isTrue("site.SupportsTeamSiteSharing");
                }

                public virtual bool evaluate(object obj)
                {
                    // The untyped overload casts, so passing anything other than a ViewItem
                    // throws.
                    return evaluate((ViewItem)obj);
                }
            }
        }

        #endregion

        #region Social provider

        internal class SPSocialProvider : java.lang.Object, IResourceProvider.ISocialProvider
        {
            internal SPSocialProvider()
            {
            }

            public virtual Map getPeopleSearchKeywordsMap()
            {
                // Returns null when advanced search is disabled, which hides the people-search
                // keyword suggestions.
                if (com.daltedor.configurations.GlobalSitesConfiguration.EnableAdvancedSearch.isFalse())
                {
                    return null;
                }
                // Keys are user profile property names and values are localised labels.
                HashMap keywords = new HashMap();
                keywords.put("FirstName", SearchMessages.FirstName);
                keywords.put("LastName", SearchMessages.LastName);
                keywords.put("JobTitle", SearchMessages.Title);
                keywords.put("Department", SearchMessages.Department);
                keywords.put("WorkEmail", SearchMessages.Email);
                keywords.put("AboutMe", SearchMessages.AboutMe);
                keywords.put("Responsibility", SearchMessages.Responsibilities);
                keywords.put("Skills", SearchMessages.Skills);
                keywords.put("Memberships", SearchMessages.Memberships);
                keywords.put("Interests", SearchMessages.Interests);
                return keywords;
            }

            public virtual string getString(SocialProvider prop)
            {
                // Social features, micro-blogging and the activity stream are always on.
                if (prop == SocialProvider.Enabled || prop == SocialProvider.EnableMicroBlogging || prop == SocialProvider.SupportsActivityStream)
                {
                    return "true";
                }
                if (prop == SocialProvider.EnableNewsFeed)
                {
                    // The news feed is read from the global sites configuration and is off when
                    // unset.
                    return JTextUtil.valOrDefault(com.daltedor.sharepoint.sidebar.GlobalSitesConfiguration.getGlobalSitesConfiguration().getValue(prop.toString()), "false");
                }
                if (prop == SocialProvider.FollowingTitle)
                {
                    // When the social site supports following people, the title and action use the
                    // following wording; otherwise they use the colleague wording.
                    return !SiteHelper.isSocialSiteSupportFollowingPeople() ? SideBarMessages.SocialNetworkTitle : com.daltedor.sharepoint.social.profile.Messages.IamFollowing;
                }
                if (prop == SocialProvider.FollowActionTitle)
                {
                    return !SiteHelper.isSocialSiteSupportFollowingPeople() ? com.daltedor.sharepoint.social.profile.Messages.AddColleague : com.daltedor.sharepoint.social.profile.Messages.Follow;
                }
                return null;
            }

            public virtual ISearchOperator[] getPeopleSearchOperators()
            {
                // People search uses colon-separated operators, as in a "name:value" pair.
                return SearchEditorParser.COLON_OPERATOR;
            }

            public virtual CardOperation getAddColleagueOperation(BaseProfileCard bizCard, Point location, Shell shell)
            {
                // Creates a new add-colleague operation for the given card, location and shell.
                return new com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations.AddColleagueOperation(bizCard, location, shell);
            }

            public virtual InputStream getBizcardLayout()
            {
                // Loaded from the classpath root next to SideBarViewPart; getResourceAsStream
                // returns null when the file is absent.
                return ikvm.@internal.ClassLiteral<SideBarViewPart>.Value.getResourceAsStream("/BizcardLayout.properties");
            }

            public virtual Image getImage(string imageKey)
            {
                // Uses the same sidebar-then-social lookup as the branding provider.
                return getSPImage(imageKey);
            }

            public virtual string getActivityParamsControlIconTooltip(string imageKey)
            {
                // Activity filters get no icon tooltip and do not use a selected-icon variant.
                return null;
            }

            public virtual bool shouldUseSelectedIconInActivityFilters()
            {
                return false;
            }

            public virtual Image getBreadcrumbsFilesImage()
            {
                // The files, communities, updates and profiles breadcrumbs all use the same
                // generic site image.
                return FabricImages.Site.getImage();
            }

            public virtual Image getBreadcrumbsCommunitiesImage()
            {
                return FabricImages.Site.getImage();
            }

            public virtual Image getBreadcrumbsUpdatesImage()
            {
                return FabricImages.Site.getImage();
            }

            public virtual Image getBreadcrumbsProfilesImage()
            {
                return FabricImages.Site.getImage();
            }

            public virtual void handleBizcardLinkClick(string url, object servicesKey)
            {
                // Card links open in the browser, and the services key is not used.
                UserProfileHelper.openInBrowser(url);
            }

            public virtual string getJobTitleAndDepartment(UserSelectionInfo userInfo)
            {
                // Job title and department are taken as already combined in the user info.
                return userInfo.getJobTitleAndDepartment();
            }

            public virtual StyledText getMicroBloggerStyledText(Composite parent, int style)
            {
                // Each call creates a new styled text control with a popup menu in the given
                // parent.
                return new StyledTextWithPopupMenu(parent, style);
            }

            public virtual Image getExternalUserImageIfNeeded(UserProfile2 profile)
            {
                // No external-user image or integrated title image is supplied.
                return null;
            }

            public virtual Image getIntegratedTitleImage(UserProfile2 profile)
            {
                return null;
            }
        }

        #endregion
    }
}
