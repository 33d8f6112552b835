/*
 * Works out which sidebar context-menu actions apply to the current selection and builds a command
 * object for each one that does. The constructor takes the view part, the selected items and an
 * optional JFace selection, then derives a single item (or the current location when nothing is
 * selected), a single document item, a resource provider and configuration. Fields are set only in
 * the constructor, so an instance reflects the selection it was created with. The can* predicates
 * read that state, and getCommands calls them in a fixed order. Each nested command keeps its
 * owner and forwards the owner's items or single item to the view part or its user operations.
 */
using System;
using System.Collections.Generic;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using e = com.daltedor.sharepoint.sidebar.SideBarMessages;
using c = com.daltedor.common.FabricImages;
using ic = com.daltedor.common.ImgType;
using cc = com.daltedor.contentlibrary.ContentLibrary;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.sharepoint.view;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.actions;
using SidebarResources = com.daltedor.sharepoint.sidebar.extensions.IResourceProvider;

namespace com.daltedor.sharepoint.sidebar
{
    public class ActionCapability : java.lang.Object
    {

        #region consts

        /// <summary>
        /// Identifiers passed as the id argument of the commands built in getCommands.
        /// </summary>
        public const string MENU_PREVIEW = @"com.daltedor.sidebar.preview";
        public const string MENU_OPEN = @"com.daltedor.sidebar.open";
        public const string MENU_OPEN_CONTAINING_ITEM = @"com.daltedor.sidebar.openContainingItem";
        public const string MENU_EDIT = @"com.daltedor.sidebar.edit";
        public const string MENU_OPEN_IN_BROWSER = @"com.daltedor.sidebar.openInBrower";
        public const string MENU_SYNC_TO_OFFLINE = @"com.daltedor.sidebar.syncToOffline";
        public const string MENU_SAVE_AS = @"com.daltedor.sidebar.saveAs";
        public const string MENU_UPLOAD_NEW_VERSION = @"com.daltedor.sidebar.uploadNewVersion";
        public const string MENU_SHARE = @"com.daltedor.sidebar.share";
        public const string MENU_STOP_SHARING = @"com.daltedor.sidebar.stopSharing";
        public const string MENU_STOP_EXTERNAL_SHARING = @"com.daltedor.sidebar.stopExternalSharing";
        public const string MENU_SHARING_DETAILS = @"com.daltedor.sidebar.sharingDetails";
        public const string MENU_DELETE = @"com.daltedor.sidebar.delete";

        public const string MENU_VERSION_HISTORY = @"com.daltedor.sidebar.versionHistory";
        public const string MENU_OPEN_APP_PAGE = @"com.daltedor.sidebar.openApplicationPage";

        #endregion

        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(com.daltedor.sharepoint.sidebar.ActionCapability).FullName);
        
        /// <summary>
        /// The selection exactly as passed in; it must not be null because the constructor reads
        /// its Length.
        /// </summary>
        ViewItem[] _items;
        IStructuredSelection _selection;
        /// <summary>
        /// Set when exactly one non-container item is selected, or set to the view's current
        /// location when the selection is empty; otherwise null, which turns off every single-item
        /// action.
        /// </summary>
        ViewItem _singleItem;
        /// <summary>
        /// The same object as _singleItem when that item is a DocumentItem, else null; preview and
        /// the application page depend on it.
        /// </summary>
        DocumentItem _singleDocItem;
        /// <summary>
        /// View part whose operations every nested command calls when executed.
        /// </summary>
        SideBarViewPart _executer;
        readonly extensions.BrandingConfigurationProvisioned _brandingConfig;
        readonly GlobalSitesConfiguration _globalSitesConfig;
        /// <summary>
        /// Supplies the sharing provider and the localized sharing menu labels.
        /// </summary>
        private extensions.IResourceProvider _resourceProvider;


        public ActionCapability(SideBarViewPart executer, ViewItem[] selectedItems)
            :this(executer, selectedItems, null)
        {
        }
        
        public ActionCapability(SideBarViewPart executer, ViewItem[] selectedItems, IStructuredSelection selection)
        {
            this._executer = executer;
            this._items = selectedItems;
            this._selection = selection;

            // With the two-argument constructor the selection is null, so any single item
            // qualifies. If the selection's first element is a ContainerViewItem, _singleItem
            // stays null even for one selected item.
            if (_items.Length == 1
                && (_selection == null || !(_selection.getFirstElement() is ContainerViewItem)))
            {
                _singleItem = _items[0];
            }

            // For an empty selection the current location stands in as the single item. _items
            // stays empty, so the list-based checks still see no items.
            if (_items.Length == 0)
            {
                _singleItem = executer.getCurrentLocation();
            }

            if (_singleItem is DocumentItem)
            {
                _singleDocItem = (DocumentItem)_singleItem;
            }
            
            // Resolved from the single item when there is one, otherwise from the first selected
            // item.
            _resourceProvider = extensions.ResourceProvider.instance(_singleItem ?? (ViewItem)JColl.firstOrDefault(_items));

            this._brandingConfig = extensions.ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration();
            this._globalSitesConfig = extensions.ExtensionsHelper.getConfigurationProvider().getGlobalSitesConfiguration();
        }

        /// <summary>
        /// True only if every item can publish; an empty array passes, because the loop never runs.
        /// </summary>
        private static bool canPublish(ViewItem[] items)
        {
            foreach (var item in items)
            {
                if (!item.canPublish())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same all-items rule as canPublish, applied to sharing; an empty array passes.
        /// </summary>
        private static bool canShare(ViewItem[] items)
        {
            foreach (var item in items)
            {
                if (!item.canShare())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Needs a single item whose content node is a SearchNode with the
        /// "searchnode.NoContainingParent" flag reading false; items in any other kind of node
        /// never get this action.
        /// </summary>
        public virtual bool canOpenParentAndSelectItem()
        {
            if (_singleItem == null)
            {
                return false;
            }

            ContentNode parent = _singleItem.getContentNode();

            if (parent is com.daltedor.contentlibrary.search.SearchNode
                && JTextUtil.isFalse(parent, "searchnode.NoContainingParent"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs a single item with a non-empty access URL. With nothing selected this tests the
        /// current location.
        /// </summary>
        public virtual bool canOpen()
        {
            if (_singleItem != null && JTextUtil.notEmpty(_singleItem.getAccessUrl()))
            {
                return true;
            }
            return false;
        }

        public virtual bool canPreview()
        {
            if (_singleDocItem != null)
            {
                return _singleDocItem.canPreview();
            }
            return false;
        }

        /// <summary>
        /// canCheckInOut is checked first. The casts below assume the items that pass it are
        /// DocumentItems; any other type would throw InvalidCastException.
        /// </summary>
        public virtual bool canDiscardCheckOut()
        {
            if (!ViewItem.canCheckInOut(_items))
            {
                return false;
            }

            ViewItem[] docs = _items;

            // A single item that is not checked out rejects the whole selection.
            for (int i = 0; i < docs.Length; i++)
            {
                if (!((DocumentItem)docs[i]).isCheckedOut())
                {
                    return false;
                }
            }

            return true;
        }

        public virtual bool canCheckIn()
        {
            if (!ViewItem.canCheckInOut(_items))
            {
                return false;
            }

            var docs = _items;

            for (var i = 0; i < docs.Length; i++)
            {
                var item = (DocumentItem)docs[i];
                // Each document must be checked out and its underlying document must allow
                // check-in; for example, two checked-out documents where one disallows check-in
                // gives false.
                if (!item.isCheckedOut() || !item.getDocument().allowsCheckIn())
                {
                    return false;
                }
            }

            return true;
        }

        public virtual bool canCheckOut()
        {
            if (!ViewItem.canCheckInOut(_items))
            {
                return false;
            }

            var docs = _items;

            for (var i = 0; i < docs.Length; i++)
            {
                // Each document's own canCheckOut decides; one refusal rejects the whole
                // selection.
                if (!((DocumentItem)docs[i]).canCheckOut())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs three gates in order: every item can publish, every item is a document, then each
        /// document is in Draft approval and not checked out.
        /// </summary>
        public virtual bool canPublishMajor()
        {
            if (!canPublish(_items))
            {
                return false;
            }

            if (!DocumentItem.itemsAreDocuments(_items))
            {
                return false;
            }

            for (var i = 0; i < _items.Length; i++)
            {
                var item = (DocumentItem)_items[i];
                // Example: two drafts where one is checked out gives false at the second item.
                if (item.getApprovalStatus() != ApprovalStatus.Draft
                    || item.isCheckedOut())
                {
                    return false;
                }
            }

            return true;
        }

        public virtual bool canSaveAs()
        {
            // The && inside the parentheses binds tighter than ||. Every item needs an access URL,
            // and then either the first item's branding flag allows folders and the items are
            // documents and folders, or there is one document item that is not a
            // CustomListItemViewItem. A single plain document with a URL passes through the second
            // branch whatever the flag says.
            if (ViewItem.itemsHaveAccessUrl(_items)
                &&
                (
                    extensions.BrandingProvider.EnableSaveAsForFolders.isTrue(_items[0])
                    && ViewItem.itemsAreDocsAndFolders(_items)
                    ||
                    ViewItem.singleDocItem(_items) != null && !(ViewItem.singleDocItem(_items) is CustomListItemViewItem)
                ))
            {
                return true;
            }
            return false;
        }

        public virtual bool canShare()
        {
            // Needs a single item, every item shareable, and the sharing provider's agreement for
            // the whole array.
            if (_singleItem != null && ActionCapability.canShare(_items) && _resourceProvider.getSharingProvider().supportShare(_items))
            {
                return true;
            }
            return false;
        }

        public virtual bool canStopSharing()
        {
            // Unlike canShare this needs no single item, so a selection of several items can still
            // stop sharing if the provider supports it.
            if (JColl.hasElements(_items) && _resourceProvider.getSharingProvider().supportStopSharing(_items))
            {
                return true;
            }
            return false;
        }

        public virtual bool canStopExternalSharing()
        {
            if (JColl.hasElements(_items) && _resourceProvider.getSharingProvider().supportStopExternalSharing(_items))
            {
                return true;
            }
            return false;
        }

        public virtual bool canSharingDetails()
        {
            // Asks the provider about the single item only.
            if (_singleItem != null && _resourceProvider.getSharingProvider().supportsSharingDetails(_singleItem))
            {
                return true;
            }
            return false;
        }

        public virtual bool canOpenApplicationPage()
        {
            // Only a single document item on a site that is not offline qualifies.
            if (_singleDocItem == null || SiteHelper.isOffline(_singleDocItem.getConfiguration()))
            {
                return false;
            }

            // The site's own default application page wins; the global default fills in when it is
            // empty.
            string url = JTextUtil
                .valOrDefault(_singleDocItem.getConfiguration().getDefaultApplicationPage()
                , com.daltedor.configurations.GlobalSitesConfiguration.DefaultApplicationPage.getValue());

            // Also needs the global OpenApplicationPage flag, so a valid URL alone is not enough.
            if (com.daltedor.configurations.GlobalSitesConfiguration.OpenApplicationPage.isTrue() && JTextUtil.notEmpty(url))
            {
                return true;
            }

            return false;
        }

        public virtual bool canOpenProperties()
        {
            // The rule lives entirely in OpenItemFullPropertiesOperation.
            return operations.OpenItemFullPropertiesOperation.canFormViewProperties(_items);
        }

        /// <summary>
        /// The order of the checks below sets the order of the returned commands. Each command's
        /// last argument ("top", "open", "social") goes to the base constructor's image parameter.
        /// </summary>
        [Obsolete]
        public virtual java.util.List getCommands()
        {
            var result = new java.util.ArrayList();
            if (canOpenParentAndSelectItem())
            {
                // The label follows the parent node type. A library flagged
                // "library.IsVirtualLibrary" or a CustomList is called a location, other libraries
                // a library, then folder, site, and a generic item as the fallback.
                ContentNode parent = _singleItem.getParentNode();
                string goToParentName;
                // The CustomList test sits inside the ContentLibrary branch, so it only applies to
                // parents that are also ContentLibrary.
                if (parent is ContentLibrary)
                {
                    if (parent.isTrue("library.IsVirtualLibrary")
                        || parent is CustomList)
                    {
                        goToParentName = e.OpenContainingLocation;
                    }
                    else
                    {
                        goToParentName = e.OpenContainingLibrary;
                    }
                }
                else if (parent is Folder)
                {
                    goToParentName = e.OpenContainingFolder;
                }
                else if (parent is ContentSite)
                {
                    goToParentName = e.OpenContainingSite;
                }
                else
                {
                    goToParentName = e.OpenContainingItem;
                }

                result.add(new ActionCapability.OpenContainingItemCommand(this, MENU_OPEN_CONTAINING_ITEM, goToParentName, "top"));
            }

            if (canPreview())
            {
                result.add(new ActionCapability.PreviewCommand(this, MENU_PREVIEW, e.ShowPreview, "open"));
            }

            if (canOpenApplicationPage())
            {
                // A branding label, when set, replaces the default menu text.
                string applicationPageMenuItemName = JTextUtil
                    .valOrDefault(_brandingConfig.getOpenApplicationPageMenuItemLabel(), e.MenuOpenApplicationPage);

                result.add(new ActionCapability.OpenApplicationPageCommand(this, MENU_OPEN_APP_PAGE, applicationPageMenuItemName, "open"));
            }

            if (canSaveAs())
            {
                result.add(new ActionCapability.SaveAsCommand(this, MENU_SAVE_AS, e.SaveAs, "open"));
            }

            if (this.canShare())
            {
                // Sharing labels come from the resource provider chosen in the constructor, so
                // they follow the selected item's provider.
                result.add(new ActionCapability.ShareCommand(this, MENU_SHARE, SidebarResources.ISharingProvider.Resources.Share_Menu.getString(_resourceProvider), "social"));
            }

            if (canStopSharing())
            {
                result.add(new ActionCapability.StopSharingCommand(this, MENU_STOP_SHARING, SidebarResources.ISharingProvider.Resources.StopSharing_Menu.getString(_resourceProvider), "social"));
            }

            if (canStopExternalSharing())
            {
                result.add(new ActionCapability.StopExternalSharingCommand(this, MENU_STOP_EXTERNAL_SHARING, SidebarResources.ISharingProvider.Resources.StopExternalSharing_Menu.getString(_resourceProvider), "social"));
            }

            if (canSharingDetails())
            {
                result.add(new ActionCapability.SharingDetailsCommand(this, MENU_SHARING_DETAILS, SidebarResources.ISharingProvider.Resources.SharingDetails_Menu.getString(_resourceProvider), "social"));
            }

            return result;
        }

        /// <summary>
        /// Sends all selected items, not only the single one, to navigateToParentAndSelect.
        /// </summary>
        internal class OpenContainingItemCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal OpenContainingItemCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Uses the full item array even though the command is only offered when there is a
                // single item.
                _owner._executer.getUserOperations().navigateToParentAndSelect(_owner._items);
            }
        }

        internal class PreviewCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal PreviewCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Records the action for tracking before the preview opens.
                TrackableAction.register(ActionInformation.ActionNames.ShowPreview, ActionInformation.ActionType.ContextMenu, ActionInformation.ItemType.Document);
                // _singleDocItem is non-null here because canPreview required it before this
                // command was added.
                _owner._executer.getUserOperations().showPreview(_owner._singleDocItem);
            }

            public override ImageDescriptor getImageDescriptor()
            {
                return c.Preview.getDescriptor(ic.General);
            }
        }

        internal class OpenApplicationPageCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal OpenApplicationPageCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Passes _singleItem, which is the same object as _singleDocItem whenever
                // canOpenApplicationPage allowed this command.
                _owner._executer.openApplicationPage(_owner._singleItem);
            }

            public override ImageDescriptor getImageDescriptor()
            {
                return c.ApplicationPage.getDescriptor(ic.General);
            }
        }

        internal class SaveAsCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal SaveAsCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Passes the whole selection, so a mix of documents and folders passes through
                // together when canSaveAs allowed that.
                _owner._executer.saveAs(_owner._items);
            }

            public override ImageDescriptor getImageDescriptor()
            {
                return c.SaveAs.getDescriptor(ic.General);
            }
        }

        internal class ShareCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal ShareCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Shares all selected items, matching the array the provider approved in canShare.
                _owner._executer.getUserOperations().share(_owner._items);
            }

            public override ImageDescriptor getImageDescriptor()
            {
                return c.Share.getDescriptor(ic.General);
            }
        }

        internal class StopSharingCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal StopSharingCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Stops sharing on every selected item, matching the array the provider checked.
                _owner._executer.getUserOperations().stopSharing(_owner._items);
            }
        }

        internal class StopExternalSharingCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal StopExternalSharingCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Acts on every selected item, as checked by supportStopExternalSharing.
                _owner._executer.getUserOperations().stopExternalSharing(_owner._items);
            }
        }

        internal class SharingDetailsCommand : ICommand.Adapter
        {
            readonly ActionCapability _owner;

            internal SharingDetailsCommand(ActionCapability owner, string id, string name, string image)
                : base(id, name, image)
            {
                _owner = owner;
            }

            public override void execute()
            {
                // Shows details for the single item only, the same item canSharingDetails checked.
                _owner._executer.getUserOperations().sharingDetails(_owner._singleItem);
            }
        }

    }
}
