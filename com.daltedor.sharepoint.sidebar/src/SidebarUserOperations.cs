/*
 * Turns sidebar user commands (open, navigate, share, upload, delete, search, refresh) into
 * operation objects bound to the one SideBarViewPart given to the constructor, then starts them.
 * Most public methods build an operation and return the boolean from its start(). The getX methods
 * return the operation unstarted, and the matching command methods are thin wrappers that start
 * what those getters build. Several commands record a TrackableAction before doing any work. open
 * is the central dispatcher: it tests the runtime type of the item in a fixed order and routes it
 * to the navigateTo overloads, drill-down tab selection, document operations or list-item link
 * handling.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;
using Obvaro.SDK;
using ikvm.@internal;
using org.eclipse.core.runtime.jobs;
using org.eclipse.jface.window;

namespace com.daltedor.sharepoint.sidebar
{
    /// <summary>
    /// Apart from the sidebar reference there is no instance state, and each command creates a
    /// fresh operation object, so separate calls share no progress or results.
    /// </summary>
    public class SidebarUserOperations : java.lang.Object
	{
        /// <summary>
        /// Class-wide logger, set once in the static constructor from this class's name.
        /// </summary>
        private static java.util.logging.Logger Log;

	    /// <summary>
	    /// The sidebar that every operation created here is bound to. The constructor sets it once,
	    /// and the nested link job reaches it through its outer-instance reference.
	    /// </summary>
	    private SideBarViewPart _sidebar;

        /// <summary>
        /// Records the action for tracking, then calls the two-argument overload with openSelected
        /// set to false, so the items are selected in their parent but not opened.
        /// </summary>
        public virtual bool navigateToParentAndSelect(ViewItem[] items)
        {
            TrackableAction.register(ActionInformation.ActionNames.cko, ActionInformation.ActionType.clo, true, items);
            return this.navigateToParentAndSelect(items, false);
        }

        public virtual bool showPreview(DocumentItem item)
        {
            // A null item returns false and opens nothing.
            if (item == null)
            {
                return false;
            }
            // Passes the native handle of the sidebar's dialogs shell control, wrapped in ExtLONG,
            // along with the item's own preview type and a false flag.
            com.daltedor.sharepoint.sidebar.@internal.actions.DocumentPreview.open(_sidebar, item, false,
                item.getPreviewType(),
                new ExtLONG(((org.eclipse.swt.widgets.Control) _sidebar.getDialogsShell()).handle));

            return true;
        }

        public virtual void share(ViewItem[] items)
        {
            // A null or empty selection does nothing, and because the check comes first, nothing
            // is recorded either.
            if (JColl.isNullOrEmpty(items))
            {
                return;
            }
            TrackableAction.register(ActionInformation.ActionNames.clc, ActionInformation.ActionType.clq, true, items);
			// Only the first item's site decides the route. If that site has the PropIsOffice365
			// flag, only items[0] is passed to the online share call and the method returns.
			if (items[0].getSite().isTrue("PropIsOffice365"))
            {
                ShareOperation.shareUsingSharePointOnline(this._sidebar.getParentHandle(), items[0]);
                return;
            }
			// Otherwise the sharing provider resolved from the first item supplies the operation
			// name for the whole selection and the flag for syncing the UI during the share.
			var provider = ResourceProvider.instance(items[0]).getSharingProvider();
			var operName = provider.getShareItemsOperationName(items);
			var syncUIOnShareOperations = provider.getSyncUIOnShareOperations();

            new ShareOperation(operName, this._sidebar, items, syncUIOnShareOperations).start();
        }

        public virtual void stopSharing(ViewItem[] items)
        {
            // The tracking record and the operation both happen only when the array has elements.
            if (JColl.hasElements(items))
            {
                TrackableAction.register(ActionInformation.ActionNames.cld, ActionInformation.ActionType.clq, items);
                var provider = ResourceProvider.instance(items[0]).getSharingProvider();
                var operName = provider.getStopSharingOperationName(items);
                var syncUIOnShareOperations = provider.getSyncUIOnShareOperations();
                new StopSharingOperation(operName, this._sidebar, items, syncUIOnShareOperations).start();
            }
        }

        public virtual void stopExternalSharing(ViewItem[] items)
        {
            // Uses the same guard and tracking record as stopSharing, but starts
            // RemoveExternalShareOperation directly with a true flag and does not consult the
            // sharing provider.
            if (JColl.hasElements(items))
            {
                TrackableAction.register(ActionInformation.ActionNames.cld, ActionInformation.ActionType.clq, items);
                new RemoveExternalShareOperation(this._sidebar, items, true).start();
            }
        }

        public virtual void  sharingDetails(ViewItem item)
        {
            TrackableAction.register(ActionInformation.ActionNames.cle, ActionInformation.ActionType.clo, new BaseViewItem[]{item});
			var resourceProvider = ResourceProvider.instance(item);
			var sharingProvider = resourceProvider.getSharingProvider(); 
			// The sharing provider builds the view model, and the dialog edits it. The dialog's
			// result then decides between applying the edits and refreshing.
			var dlg = sharingProvider.createSharingDetailsViewModel(item);
			var txtDlg = new SharingDetailsDialog(this._sidebar, dlg);
			// On OK, the added, modified and removed shares from the view model go to
			// ApplySharingChanges. Which form is used depends on whether the provider supports
			// link permission editing for the item's configuration.
			if (txtDlg.open() == Window.OK)
            {
                if (resourceProvider.supportLinksSharePermissionEditing(item.getConfiguration()))
                {
                    // With permission editing, the modified shares are passed as their own
                    // argument.
                    new ApplySharingChanges(this._sidebar, item, dlg.getListEntry(), dlg.getAddedShares(), dlg.getModifiedShares(), dlg.getRemovedShares()).start();
                }
                else
                {
                    // Without it, JColl.addAll merges the added and modified shares into one
                    // array, the modified slot receives null, and the dialog's send-email flag and
                    // message are passed as well.
                    new ApplySharingChanges(this._sidebar, item, dlg.getListEntry(),
						(com.daltedor.social.ISharingAssignment[]) JColl.addAll(dlg.getAddedShares(), dlg.getModifiedShares()), null, dlg.getRemovedShares(),
						dlg.getSendEmail(), dlg.getShareMessage()).start();
                }
            }
            else
            {
				// When the dialog is not confirmed, a refresh still runs if sharing details
				// changed or the item needs invalidation. Invalidation raises the level to
				// ItemsAndTempViewRefresh; otherwise ItemsRefresh is used.
				if (dlg.isSharingDetailsChanged() || dlg.isItemInvalidationRequired())
				{
					new RefreshOperation(this._sidebar, !dlg.isItemInvalidationRequired() ? RefreshLevel.ItemsRefresh : RefreshLevel.ItemsAndTempViewRefresh).start();
				}
			} 
		}

        public virtual void  refresh(RefreshLevel refreshLevel)
        {
            // With allLocations true the getter always returns an operation. Its action runs
            // through createAction().run() rather than start().
            RefreshOperation refreshOper = this.getRefreshOperation(refreshLevel, true);
            if (refreshOper != null) refreshOper.createAction().run();
        }

        public virtual void  navigateForward()
        {
            // History moves are relative to the current cursor: +1 goes forward, -1 goes back and
            // 0 re-navigates to the current entry.
            this.navigateHistory(1, false);
        }

        public virtual bool uploadDocument(ViewItem target)
        {
            // Uploads only into targets whose content node is a Folder. A null or non-folder
            // target returns false and creates no operation.
            if (target == null || !(target.getContentNode() is Folder))
                return false;
            return getDocumentUploadOperation(target).start();
        }

        public virtual bool uploadNewVersion(ViewItem target, DocumentItem doc)
        {
            return new DocumentUploadOperation.NewVersion(_sidebar, target, doc).start();
        }

        public virtual bool rename(BaseViewItem item)
        {
            return new RenameOperation(this._sidebar, item).start();
        }

        public virtual void navigateUp()
        {
            // The back link comes from the current navigation content. getNavigateUpOperation
            // returns null only for a null back link, and then nothing is tracked or started.
            BrowseUpItem upLocation = _sidebar.getNavigationContent().getBackLink();
            BaseNavigateOperation oper = this.getNavigateUpOperation(upLocation);
            if (oper != null)
            {
                TrackableAction.register(ActionInformation.ActionNames.ckn, ActionInformation.ActionType.clo, true, new BaseViewItem[] {upLocation});
                oper.start();
            }
        }

        public virtual RefreshOperation getRefreshOperation(RefreshLevel refreshLevel)
        {
            // Same as passing allLocations true, so it never returns null.
            return getRefreshOperation(refreshLevel, true);
        }

        /// <summary>
        /// These factory getters return operations without starting them. The command methods below
        /// start the same objects, so a change to how an operation is built here affects both
        /// paths.
        /// </summary>
        public virtual NavigateToView getChangeViewOperation(LibraryView view)
        {
            return new NavigateToView(this._sidebar, view);
        }

        public virtual CreateFolderOperation getCreateFolderOperation(ViewItem targetLocation,
            ContentType contentType, string folderName)
        {
            return new CreateFolderOperation(this._sidebar, targetLocation, contentType, folderName);
        }

        public virtual DeleteItemsOperation getDeleteOperation(ViewItem[] items, bool askUser)
        {
            return new DeleteItemsOperation(this._sidebar, items, askUser);
        }

        public virtual DocumentUploadOperation getDocumentUploadOperation(ViewItem target)
        {
            return new DocumentUploadOperation(this._sidebar, target);
        }

        public virtual bool viewProperties(CustomListItemViewItem item)
        {
            // Opens the full properties view in PropertiesItemView mode for this single list item.
            return new OpenItemFullPropertiesOperation(this._sidebar, PropertiesTabContainer.PropertiesMode.PropertiesItemView,
                new ViewItem[] {item}).start();
        }

        public virtual bool navigateToParentAndSelect(ViewItem[] items, bool openSelected)
        {
            // An empty array returns false. Only the first item decides the route.
            if (items.Length == 0)
            {
                return false;
            }
            // Nodes flagged node.UrlBasedBreadCrumb go to the first item's parent URL through
            // addConfigIfNeededAndGotoLocation, passing openSelected along. All other nodes use an
            // operation over the whole array.
            if (items[0].getContentNode().isTrue("node.UrlBasedBreadCrumb"))
            {
                string parentUrl = items[0].getParentUrl();
                return this._sidebar.addConfigIfNeededAndGotoLocation(items[0], parentUrl, openSelected);
            }
            // openSelected picks OpenSelectedOperation, which opens the first selected item after
            // selecting. Otherwise only NavigateAndSelectOperation runs.
            return (openSelected ? new OpenSelectedOperation(this._sidebar, items) : new NavigateAndSelectOperation(this._sidebar, items)).start();
        }

        /// <summary>
        /// Selects the items in their real parent, then opens the first one selected there.
        /// </summary>
        sealed class OpenSelectedOperation : NavigateAndSelectOperation
        {
            internal OpenSelectedOperation(SideBarViewPart sidebar, ViewItem[] items) : base(sidebar, items)
            {
            }

            /// <summary>
            /// Runs the base completion first, then reads the explorer's current selection and
            /// opens its first element through the sidebar's user operations. A null or empty
            /// selection opens nothing.
            /// </summary>
            protected internal override void onUISuccess()
            {
                base.onUISuccess();
                ViewItem[] selectedItems = base._sidebar.getSharepointExplorer().getSelectedItems();
                if (selectedItems != null && selectedItems.Length > 0)
                {
                    base._sidebar.getUserOperations().open(selectedItems[0]);
                }
            }
        }

        public virtual bool navigateTo(IFavorite fav)
        {
            // Navigates to the favorite with no explicit site configuration.
            return this.navigateTo(fav, (ISiteConfiguration) null);
        }

        public virtual RefreshOperation getRefreshOperation(RefreshLevel refreshLevel, bool allLocations)
        {
            // A SchemaRefresh with a current site configuration first tells every registered
            // cookie handler about a user refresh of that site URL. This happens even if the
            // method later returns null.
            if (refreshLevel == RefreshLevel.SchemaRefresh && _sidebar.getCurrentSiteConfiguration() != null)
            {
                ContentSiteCookieHandler[] handlers = ContentSiteConnection.getCookieHandlers();
                for (int i = 0; i < handlers.Length; i++)
                {
                    handlers[i].onUserRefresh(_sidebar.getCurrentSiteConfiguration().getSiteUrl());
                }
            }
            // An operation is returned if allLocations is true, if the level is anything but
            // ItemsRefresh, or if the navigation content is flagged LocationHasRefresh. For
            // example, (ItemsRefresh, false) at an unflagged location gives null, while
            // (SchemaRefresh, false) still gives an operation.
            if (allLocations || refreshLevel != RefreshLevel.ItemsRefresh ||
                JTextUtil.isTrue(_sidebar.getNavigationContent(), "LocationHasRefresh"))
            {
                return new RefreshOperation(this._sidebar, refreshLevel);
            }
            return null;
        }

        public virtual FilesUploadOperation getUploadFilesOperation(ViewItem targetLocation, java.util.List list)
        {
            // The final false is passed to FilesUploadOperation as given.
            return new FilesUploadOperation(this._sidebar, targetLocation, list, false);
        }

        public virtual SidebarOperation getMoveFilesOperation(ViewItem target, java.util.List list)
        {
            // Expects a non-empty list whose first element is an UploadFileData. That first
            // element's drag-and-drop data alone decides the route for the whole list.
            InternalDnDData dndData = ((UploadFileData) list.get(0)).getProviderInternalData();
            // If the target and the source share the same site URL (exact string equality), the
            // files move locally with the negation of isCutOperation, so a cut passes false and a
            // copy passes true. Any other site falls back to a plain upload of the list.
            if (java.lang.String.instancehelper_equals(target.getSiteUrl(), dndData.getSiteUrl()))
            {
                return new LocallyMoveFilesOperation(this._sidebar, target, list, !dndData.isCutOperation());
            }
            return this.getUploadFilesOperation(target, list);
        }

        static SidebarUserOperations()
        {
            // Runs once before first use of the class and names the logger after the class.
            Log = java.util.logging.Logger.getLogger(ClassLiteral<SidebarUserOperations>.Value.getName());
        }

        public SidebarUserOperations(SideBarViewPart sidebar)
        {
            this._sidebar = sidebar;
        }

        public virtual bool navigateTo(IHistoryItem item)
        {
            if (item == null)
                return false;
            // A null entry returns false. Otherwise the entry is passed with -1 as the cursor
            // argument.
            return new NavigateToHistory(this._sidebar, -1, item).start();
        }

        public virtual bool saveAs(ViewItem[] items)
        {
            // Tracked with ItemType.cmg whatever the selection holds.
            TrackableAction.register(ActionInformation.ActionNames.cks, ActionInformation.ActionType.clo,
                ActionInformation.ItemType.cmg, true);
            SidebarOperation oper;
            // If ViewItem.singleDocItem returns a document, that document goes to SaveAsOperation.
            // Otherwise the whole array goes to SaveAsMultipleOperation.
            if (ViewItem.singleDocItem(items) != null)
            {
                oper = new SaveAsOperation(this._sidebar, ViewItem.singleDocItem(items));
            }
            else
            {
                oper = new SaveAsMultipleOperation(this._sidebar, items);
            }
            SidebarOperation sidebarOperation = oper;
            return sidebarOperation.start();
        }

        public virtual bool open(BaseViewItem baseItem)
        {
            // The checks run in a fixed order. Specific subtypes are tested before the generic
            // ViewItem branch, and a drill-down tab, when present, handles team and channel items
            // before the favorite-based navigation below.
            if (baseItem is SiteConfigViewItem)
            {
                // Site configuration items pass usePrevStoredLocation false and
                // openMySiteDocuments true. Configurations where isAnyOneDriveSite holds therefore
                // go through navigateToSomeoneDocuments.
                return this.navigateTo(((SiteConfigViewItem) baseItem).getConfiguration(), false, true);
            }
            if (baseItem is ContentLinkViewItem)
            {
                return this.navigateTo(((ContentLinkViewItem) baseItem).getLink());
            }
            if (this._sidebar.getDrillDownTab() != null)
            {
                if (baseItem is Office365TeamChannelViewItem)
                {
                    return this._sidebar.getDrillDownTab().selectChannel((Office365TeamChannelViewItem) baseItem);
                }
                if (baseItem is Office365TeamViewItem)
                {
                    return this._sidebar.getDrillDownTab().selectTeam(((Office365TeamViewItem) baseItem).getGroup());
                }
            }
            // This is reached for a channel only when there is no drill-down tab. The channel is
            // counted in usage statistics and then opened through its favorite.
            if (baseItem is Office365TeamChannelViewItem)
            {
                UsageConfiguration.Increment(UsageInfo.NavigateToChannel);
                return this.navigateTo(((Office365TeamChannelViewItem) baseItem).getFavorite());
            }
            else if (baseItem is FavoriteViewItem)
            {
                return this.navigateTo((FavoriteViewItem) baseItem);
            }
            else if (baseItem is BrowseUpItem)
            {
                return this.getNavigateUpOperation((BrowseUpItem) baseItem).start();
            }

            // The empty teams placeholder opens the favorites picker and always returns true.
            if (baseItem is AllFavoritesSidebarTableProvider.EmptyTeamsEntryViewItem)
            {
                new FavoriteItemsPicker(this._sidebar.getDialogsShell()).open();
                return true;
            }

            else if (baseItem is BaseViewItem.VirtualBaseViewItem)
            {
                // Virtual items navigate through the VirtualBaseViewItem overload. Anything else
                // that is not a ViewItem returns false.
                return this.navigateTo((BaseViewItem.VirtualBaseViewItem) baseItem);
            }
            else if (!(baseItem is ViewItem))
                return false;

            var viewItem = (ViewItem) baseItem;
            // Plain documents open through OpenDocumentOperation, while custom list items take the
            // list-specific path.
            if (viewItem is DocumentItem)
            {
                if (viewItem is CustomListItemViewItem)
                {
                    CustomListItemViewItem listItemViewItem = (CustomListItemViewItem) viewItem;
                    var library = viewItem.getLibrary();
                    // In a library flagged library.IsVirtualLibrary, the list item is selected in
                    // its parent and then opened, because openSelected is true.
                    if (library.isTrue("library.IsVirtualLibrary"))
                    {
                        return this.navigateToParentAndSelect(viewItem.asArray(), true);
                    }
                    // For libraries whose template is links, the URL is read from the item's
                    // metadata. A known link, or a content type listed in NavigationConfiguration,
                    // stays in the sidebar; any other URL opens in the browser.
                    if (CustomLinkViewPropertiesAction.isTemplateTypeLinks(library))
                    {
                        string url = this.getUrl(viewItem.getMetadata());
                        if ((object) url != null)
                        {
                            if (SiteHelper.isKnownLink(url) ||
                                this.shouldNavigateToListItem(listItemViewItem.getContentTypeName()))
                            {
                                return this._sidebar.gotoLocation(url);
                            }
                            else
                            {
                                WebUtils.browseTo(url, null);
                            }
                        }
                        else
                        {
                            // If the metadata has no URL, a background job reloads the item and
                            // routes it later, and true is returned without waiting for the job.
                            new OpenListItemLinkJob(this, listItemViewItem).schedule();
                        }
                        return true;
                    }
                    // Any other list item shows its properties view.
                    return this.viewProperties(listItemViewItem);
                }
                return new OpenDocumentOperation(this._sidebar, (DocumentItem) viewItem).start();
            }
            // Non-document items flagged node.UseGoToLocation go through
            // addConfigIfNeededAndGotoLocation. The rest use NavigateOperation.
            if (viewItem.isTrue("node.UseGoToLocation"))
            {
                return this._sidebar.addConfigIfNeededAndGotoLocation(viewItem);
            }
            else
            {
                return new NavigateOperation(this._sidebar, viewItem).start();
            }
        }

        public virtual bool edit(DocumentItem item)
        {
            // A null item returns false without creating an operation.
            if (item == null)
                return false;
            return new EditDocumentOperation(this._sidebar, item).start();
        }

        public virtual bool delete(ViewItem[] items, bool askUser)
        {
            return this.getDeleteOperation(items, askUser).start();
        }

        public virtual bool navigateBack()
        {
            return this.navigateHistory(-1, false);
        }

        public virtual bool navigateCurrent()
        {
            return this.navigateHistory(0, false);
        }

        public virtual bool navigateToOffline(IFavorite fav, ISiteConfiguration config)
        {
            // Builds the same operation as navigateTo(IFavorite, ISiteConfiguration).
            return new NavigateToFavorite(this._sidebar, fav, config).start();
        }

        public virtual bool navigateTo(string url)
        {
            return new NavigateToUrl(this._sidebar, url).start();
        }

        public virtual bool navigateToDeepLink(string url)
        {
            // The start result is turned into 1 or 0. The deep-link tracking record is written
            // only on success, and the value returned matches the start result.
            var result = new NavigateToDeepLink(this._sidebar, url).start() ? 1 : 0;
            if (result != 0)
            {
                TrackableAction.register(ActionInformation.ActionNames.ckn, ActionInformation.ActionType.clo,
                    ActionInformation.ItemType.cmn,
                    ActionInformation.ActionAttribute.ckd);
            }
            return result != 0;
        }

        public virtual bool navigateTo(string url, ISiteConfiguration conf)
        {
            // Navigates with no item to select.
            return this.navigateToUrlAndSelect(url, conf, null);
        }

        public virtual bool offlineRefresh()
        {
            return new OfflineRefreshOperation(this._sidebar).start();
        }

        public virtual bool offlineSync(ViewItem curLocation)
        {
            return new OfflineSyncOperation(this._sidebar, curLocation).start();
        }

        public virtual bool refresh(ViewItem[] items)
        {
            return new ItemsRefreshOperation(this._sidebar, items).start();
        }

        public virtual bool searchLibrary(ContentLibrary library, string query, string scope)
        {
            return new SearchNavigateOperation(this._sidebar, library, query, scope).start();
        }

        public virtual bool searchFolder(Folder folder, string query, string scope)
        {
            return new SearchNavigateOperation(this._sidebar, folder, query, scope).start();
        }

        public virtual bool connectAndSearchSite(ISiteConfiguration config, ContentSite site, string query, IProperties scope,
            bool useEnterpriseSearch)
        {
            // config is passed both as the base configuration and as the site configuration that
            // the nested operation may replace.
            return new ConnectAndSearchSiteOperation(config, _sidebar, site, config, query, scope, useEnterpriseSearch).start();
        }

        public virtual bool uploadFiles(ViewItem targetLocation, java.util.List list)
        {
            return this.getUploadFilesOperation(targetLocation, list).start();
        }

        public virtual bool createDocument(ViewItem targetLocation, ContentType contentType)
        {
            return CreateDocumentOperation.create(_sidebar, targetLocation, contentType).start();
        }

        public virtual bool createFolder(ViewItem targetLocation, ContentType contentType, string folderName)
        {
            return this.getCreateFolderOperation(targetLocation, contentType, folderName).start();
        }

        public virtual bool moveFiles(ViewItem target, java.util.List list)
        {
            return this.getMoveFilesOperation(target, list).start();
        }

        public virtual bool changeView(LibraryView view)
        {
            return this.getChangeViewOperation(view).start();
        }

        public virtual bool navigateHome()
        {
            // Traced through the overloads, this ends as NavigateToSiteOperation with a null
            // configuration and usePrevStoredLocation true.
            return this.navigateTo((ISiteConfiguration) null);
        }

        public virtual bool navigateTo(ISiteConfiguration siteConfig)
        {
            return this.navigateTo(siteConfig, true);
        }

        public virtual bool navigateTo(ISiteConfiguration siteConfig, bool usePrevStoredLocation,
            bool openMySiteDocuments)
        {
            // Only when openMySiteDocuments is true and the configuration is non-null with
            // isAnyOneDriveSite does it switch to SomeoneDocuments with changeTab false. Otherwise
            // the configuration, possibly null, goes to NavigateToSiteOperation.
            if (openMySiteDocuments && siteConfig != null && siteConfig.isAnyOneDriveSite())
            {
                return this.navigateToSomeoneDocuments(siteConfig, false);
            }
            return new NavigateToSiteOperation(this._sidebar, siteConfig, usePrevStoredLocation).start();
        }

        public virtual bool navigateTo(ContentLink link)
        {
            return new NavigateToLinkOperation(this._sidebar, link).start();
        }

        public virtual bool navigateTo(IFavorite fav, ISiteConfiguration config)
        {
            return new NavigateToFavorite(this._sidebar, fav, config).start();
        }

        public virtual bool navigateToUrlAndSelect(string url, ISiteConfiguration conf, ViewItem item)
        {
            return this.navigateToUrlAndSelect(url, conf, item, false);
        }

        public virtual bool navigateToUrlAndSelect(string url, ISiteConfiguration conf, ViewItem item,
            bool openSelected)
        {
            // A null item becomes an empty array, so NavigateToUrl always receives a non-null
            // selection.
            return new NavigateToUrl(this._sidebar, url, conf, item != null ? item.asArray() : new ViewItem[0],
                openSelected).start();
        }

        public virtual bool navigateTo(FavoriteViewItem item)
        {
            return this.navigateTo(item.getFavorite());
        }

        private BaseNavigateOperation getNavigateUpOperation(BrowseUpItem item)
        {
            // A null browse-up item gives null, the only case in which no operation is returned.
            if (item == null)
                return null;
            // The up target is tried as a real view item first, then as a virtual item, and
            // finally falls back to site navigation with a null configuration.
            ViewItem viewItem = item.toViewItem();
            if (viewItem != null)
            {
                return new NavigateOperation(this._sidebar, viewItem);
            }
            BaseViewItem.VirtualBaseViewItem virtItem = item.toVirtualBaseViewItem();
            if (virtItem != null)
            {
                return new NavigateToVirtualItem(this._sidebar, virtItem);
            }
            return new NavigateToSiteOperation(this._sidebar, (ISiteConfiguration) null);
        }

        public virtual bool navigateTo(BaseViewItem.VirtualBaseViewItem item)
        {
            // A null virtual item means navigating home.
            return null == item ? this.navigateHome() : new NavigateToVirtualItem(this._sidebar, item).start();
        }

        private string getUrl(MetadataItem metaDataItem)
        {
            if (metaDataItem != null)
            {
                try
                {
                    // Fields are checked in this order, and the first one holding a non-empty
                    // string value wins.
                    string[] array = new string[]
                    {
                        "URL",
                        "URLNoMenu",
                        "URLwMenu"
                    };
                    int num = array.Length;
                    for (int i = 0; i < num; i++)
                    {
                        string fieldName = array[i];
                        FieldValue fieldValue = metaDataItem.getFieldValue(fieldName);
                        if (fieldValue is StringValue)
                        {
                            string value = ((StringValue) fieldValue).getValue();
                            if (JTextUtil.notEmpty(value))
                            {
                                // Only the text before the first comma is kept, so a stored value
                                // "a,b" yields "a".
                                string url = java.lang.String.instancehelper_split(value, ",")[0];
                                return url;
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            return null;
        }

        private bool shouldNavigateToListItem(string selectedContentType)
        {
            bool result;
            // Returns true only if the configured content type list exists and some entry equals
            // the given name ignoring case. A missing list gives false.
            if (NavigationConfiguration.ContentTypeList.getMultiProperty() != null && JColl.isAny(
                NavigationConfiguration.ContentTypeList.getMultiProperty(),
                new ContentTypeNameMatcher(selectedContentType)))
            {
                result = true;
                return result;
            }
            result = false;
            return result;
        }

        public virtual bool navigateHistory(int cursorChange, bool isAbsolute)
        {
            if (!isAbsolute)
            {
                // For a relative move the current cursor is added first, so cursor 3 with -1
                // targets entry 2. With isAbsolute the value is used directly as the target. No
                // bounds check is made here.
                cursorChange += _sidebar.getModel().getNavigationHistory().getCursor();
            }
            TrackableAction.register(ActionInformation.ActionNames.ckn, ActionInformation.ActionType.clo,
                ActionInformation.ItemType.cnc);
            return new NavigateToHistory(this._sidebar, cursorChange).start();
        }

        public virtual bool navigateTo(ISiteConfiguration siteConfig, bool usePrevStoredLocation)
        {
            return this.navigateTo(siteConfig, usePrevStoredLocation, false);
        }

        public virtual bool navigateToSomeoneDocuments(ISiteConfiguration siteConfig, bool changeTab)
        {
            return new NavigateToSiteOperation.SomeoneDocuments(this._sidebar, siteConfig, changeTab).start();
        }

        /// <summary>
        /// Predicate for shouldNavigateToListItem that compares each list entry with one stored
        /// name, ignoring case.
        /// </summary>
        sealed class ContentTypeNameMatcher : java.lang.Object, Predicate
        {
            private string str;

            public ContentTypeNameMatcher(string str)
            {
		        this.str = str;
            }

            public bool evaluate(string contentTypeName)
            {
                return java.lang.String.instancehelper_equalsIgnoreCase(contentTypeName, str);
            }

            public bool evaluate(object obj)
            {
                // The untyped overload casts to string, so an element that is not a string throws
                // InvalidCastException instead of returning false.
                return evaluate((string) obj);
            }
        }

        /// <summary>
        /// Background job for list items whose URL was missing from the cached metadata. It reads a
        /// refreshed document and repeats the routing.
        /// </summary>
        sealed class OpenListItemLinkJob : SecondJob
        {
            internal SidebarUserOperations suo;

            private CustomListItemViewItem clivi;

            public OpenListItemLinkJob(SidebarUserOperations suo, CustomListItemViewItem clivi)
            {
            	this.suo = suo;
		        this.clivi = clivi;
            }

            protected internal override void run()
            {
                // Unlike the inline path in open, only SiteHelper.isKnownLink decides whether to
                // stay in the sidebar, with no content-type check. A still-missing URL falls back
                // to the properties view.
                string text =
                    suo.getUrl(clivi.getRefreshedDocument().getMetadata());
                if (text != null)
                {
                    if (SiteHelper.isKnownLink(text))
                    {
                        this.suo._sidebar.gotoLocation(text);
                    }
                    else
                    {
                        WebUtils.browseTo(text, null);
                    }
                }
                else
                {
                    suo.viewProperties(clivi);
                }
            }
        }

        /// <summary>
        /// Connects to a site if one is needed, then hands over to a search. onUIStart may edit the
        /// configuration when no site is given, run looks up the site for it, and
        /// onGetNextOperation returns the search only once a site is known.
        /// </summary>
        sealed class ConnectAndSearchSiteOperation : BaseNavigateOperation
        {
            private ContentSite _site;

            private ISiteConfiguration _cfg;

            private string _query;

            private IProperties _scope;

            private bool _useEnterpriseSearch;

            public ConnectAndSearchSiteOperation(ISiteConfiguration config, SideBarViewPart sidebar, ContentSite site,
                ISiteConfiguration siteConfig, string query, IProperties scope, bool useEnterpriseSearch)
                : base(config, sidebar)
            {
                this._query = query;
                this._scope = scope;
                this._useEnterpriseSearch = useEnterpriseSearch;
                this._site = site;
                this._cfg = siteConfig;
            }

            protected internal override bool onUIStart()
            {
                // If the query itself is a location the sidebar can go to, it goes there and this search
                // is cancelled.
                if (_sidebar.gotoLocation(_query))
                {
                    return false;
                }
                // With no site given, the configuration may be swapped for an edited provisioned
                // one, and that result can be null.
                if (_site == null)
                {
                    _cfg = SiteHelper.editProvisionedSiteIfNeeded(_cfg, getDialogsShell(), true);
                }
                // Continues only if a site or a configuration exists and the base start also
                // returns true.
                return (_site != null || _cfg != null) && base.onUIStart();
            }

            protected internal override void run()
            {
                if (_site == null)
                {
                    // The site is looked up from the configuration only when none was supplied,
                    // and the next step checks for a null result.
                    _site = UserProfileHelper.getSiteForConfig(_cfg, UserProfileHelper.CacheRefreshLevel.iui, true);
                }
            }

            protected internal override OperationBase onGetNextOperation()
            {
                // Without a site there is no follow-up search.
                if (_site == null)
                {
                    return null;
                }
                // The search receives the resolved site, the possibly edited configuration and the
                // original query, scope and enterprise-search flag.
                return new SearchNavigateOperation(_sidebar, _site, _cfg, _query, _scope, _useEnterpriseSearch);
            }
        }
    }
}
