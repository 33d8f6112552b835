/*
 * Records one sidebar navigation location as a history entry: the view item, its base library
 * view, any tag filter, and flags for the home, default-view and search states, plus an Office 365
 * group or team channel when present. The constructor reads all of this from the navigation data
 * once, including the display title, so later changes to that data do not affect the entry.
 * getImage picks an icon by a fixed priority over these fields. Two entries are equal when their
 * view items match by content node and their view and tags match. navigate hands the entry back to
 * the view part's navigation content.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar
{
    public class DocumentsHistoryItem : IHistoryItem.Adapter
    {
        
        internal bool _isHomeLocation;
        
        internal BaseViewItem _viewItem;
        
        internal LibraryView _libraryView;
        
        internal ITerm[] _libraryTags;
        
        internal bool _isDefaultView;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private bool _isSearchQuery;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _title;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _crumb;
        
        private global::com.daltedor.social.IOffice365Group _office365Group;
        
        private global::com.daltedor.social.IOffice365TeamChannel _teamChannel;
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 
            159, 129, 66, 137, 123, 104, 105, 121, 111, 110, 141, 
            109, 125, 178, 105, 105, 105, 159, 11, 109, 127, 7, 
            63, 13, 134, 124, 109
        })]
        public DocumentsHistoryItem(BaseViewItem item, INavigationData ctx)
        {
            // A null item always yields a home entry; a non-null item is a home entry only when
            // the context flag says so.
            _isHomeLocation = item == null || ctx.isTrue("IsHomeLocation");
            _viewItem = item;
            // When the context has a group, the item must be a non-null ViewItem, because it is
            // cast and its content node read. A team channel is kept when the channel folder is
            // the same object as that node; otherwise a group is kept only for a LibraryItem.
            if (ctx.getOffice365Group() != null)
                if ((object)ctx.getChannelFolder() == (object)((ViewItem)_viewItem).getContentNode())
                {
                    this._teamChannel = ctx.getTeamChannel();
                }
                else
                    if (_viewItem is LibraryItem)
                    {
                        this._office365Group = ctx.getOffice365Group();
                    }
            _libraryView = ctx.getBaseView();
            // The tag filter is kept only when JColl.hasElements accepts it; otherwise null is
            // stored, so getImage and equals treat it as "no tags".
            _libraryTags = !JColl.hasElements((object[])ctx.getTagsFilter()) ? null : ctx.getTagsFilter();
            _isDefaultView = ctx.isTrue("IsDefaultViewLocation");
            string title;
            // Home entries use the all-sites title, ViewItems use their breadcrumb path, and any
            // other item uses its own title.
            if (_isHomeLocation)
                title = SideBarMessages.AllSitesHome;
            else
                if (item is ViewItem)
                    title = Favorite.computeBreadCrumb(NavigationContent.getBreadCrumbs((IFavorite)null, (ViewItem)_viewItem), BrandingProvider.IsBranded.isFalse(new object[0]));
                else
                    title = _viewItem.getTitle();
            // When the resource flag holds for a ViewItem, the formatted view and tag names are
            // appended to the title.
            _title = _viewItem is ViewItem && ResourceProvider.ShowViewNameInTitle.isTrueFor((ViewItem)_viewItem) ? title + SideBarViewPart.FormatUtils.formatViewAndTags(ctx.getBaseView(), ctx.getTagsFilter(), false, true) : title;
            // An entry without a view item gets an empty crumb instead of a name.
            _crumb = (object)_viewItem == null ? string.Empty : item.getName();
            _isSearchQuery = ctx.isQuery();
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 122, 98, 105, 116, 105, 115, 115, 115, 105, 116, 105, 127, 8, 105, 120, 115, 159, 13 })]
        virtual public global::org.eclipse.swt.graphics.Image getImage()
        {
            // Icons are chosen in a fixed order: search, home, tags, team channel, group, library
            // view, and finally the item's own image; the first matching case wins.
            if (_isSearchQuery)
                return _viewItem.getImage(global::com.daltedor.common.ImgType.General);
            if (_isHomeLocation)
                return global::com.daltedor.common.FabricImages.IconViewHome.getImage(global::com.daltedor.common.ImgType.General);
            if (_libraryTags != null && _libraryTags.Length > 0)
                return global::com.daltedor.common.FabricImages.IconsViewMetadata.getImage(global::com.daltedor.common.ImgType.General);
            if (_teamChannel != null)
                return global::com.daltedor.sharepoint.view.Office365TeamChannelViewItem.getChannelImage(_teamChannel, global::com.daltedor.common.ImgType.General);
            if (_office365Group != null)
                return (!_office365Group.isTeam() ? global::com.daltedor.common.FabricImages.PeopleFollow : global::com.daltedor.common.FabricImages.IconTeamAddins).getImage(global::com.daltedor.common.ImgType.General);
            // The enterprise search view gets its own icon; any other view uses IconDefaultView,
            // whether it is virtual or not.
            if (_libraryView != null)
                return global::java.lang.String.instancehelper_equals(_libraryView.getId(), (object)SideBarMessages_DoNotTranslate.EnterpriseSearchViewId) ? global::com.daltedor.common.FabricImages.EnterpriseSearch.getImage(global::com.daltedor.common.ImgType.General) : (!((IPropertiesBase)_libraryView).isTrue("library.view.IsVirtualView") ? global::com.daltedor.common.FabricImages.IconDefaultView : global::com.daltedor.common.FabricImages.IconDefaultView).getImage(global::com.daltedor.common.ImgType.General);
            return _viewItem.getImage(global::com.daltedor.common.ImgType.General);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 130, 98, 112 })]
        public DocumentsHistoryItem(INavigationData ctx) : this((BaseViewItem)ctx.getLocation(), ctx)
        {
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 117, 98, 105, 99, 104, 116, 99 })]
        override public bool equals(object other)
        {
            // Title, crumb and flags are not compared; only the view items and the view-plus-tags
            // pair decide equality.
            if (!(other is DocumentsHistoryItem))
                return false;
            DocumentsHistoryItem otherItem = (DocumentsHistoryItem)other;
            if (!DocumentsHistoryItem.equals(_viewItem, otherItem._viewItem))
                return false;
            return SidebarModel.LibraryViewComparer.sameViewAndTags(_libraryView, _libraryTags, otherItem._libraryView, otherItem._libraryTags);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(111)]
        override public int hashCode()
        {
            // Every home entry hashes to 17. Any other entry has a non-null view item, because a
            // null item forces home, so its hash comes from that item.
            return !_isHomeLocation ? _viewItem.hashCode() : 17;
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 
            159, 113, 66, 103, 105, 113, 139, 109, 109, 101, 99, 
            103, 99, 116, 99, 124, 99, 113, 117
        })]
        private static bool equals(BaseViewItem itm, BaseViewItem otherItm)
        {
            // Two null items are equal; one null item never matches a non-null one.
            if (itm == null || otherItm == null)
                return itm == otherItm;
            // Items that are not both ViewItems fall back to Java equality.
            if (!(itm is ViewItem) || !(otherItm is ViewItem))
                return java.lang.Object.instancehelper_equals((object)itm, (object)otherItm);
            ContentNode node = ((global::com.daltedor.sharepoint.view.ViewItem)itm).getContentNode();
            ContentNode otherNode = ((global::com.daltedor.sharepoint.view.ViewItem)otherItm).getContentNode();
            // The same node object, including both being null, counts as a match before any id or
            // name check.
            if (object.ReferenceEquals(node, otherNode))
                return true;
            if (node == null || otherNode == null)
                return false;
            // Node ids must match.
            if (!java.lang.Object.instancehelper_equals((object)node.getId(), (object)otherNode.getId()))
                return false;
            // Names are compared only when both items have one; a nameless item matches on name
            // whatever the other name is.
            if (otherItm.getName() != null && itm.getName() != null && !java.lang.Object.instancehelper_equals((object)otherItm.getName(), (object)itm.getName()))
                return false;
            // Two query nodes are compared by their own equals; otherwise the URLs decide.
            // Example: two plain nodes with the same id and URL, where one item has no name,
            // compare equal.
            if (node is ContentQueryNode && otherNode is ContentQueryNode)
                return ((ContentQueryNode)node).equals((ContentQueryNode)otherNode);
            return java.lang.Object.instancehelper_equals((object)node.getUrl(), (object)otherNode.getUrl());
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
        })]
        [LineNumberTable(new byte[] { 
            159, 108, 130, 105, 127, 19, 152, 105, 104, 112
        })]
        override public void navigate(SideBarViewPart viewPart, IProgressMonitor monitor)
        {
            // The base navigation runs first. If branding is on and this entry's social server
            // differs from the configured one, the flag is stored on the view part before
            // changeSocialIfNeeded is called.
            base.navigate(viewPart, monitor);
            if (BrandingProvider.IsBranded.isTrue(new object[0]) && socialServer != null && !global::java.lang.String.instancehelper_equals(socialServer, (object)ExtensionsHelper.getConfigurationProvider().getSocialServer()))
                viewPart.getProperties().setProperty("ALREADY_NAVIGATED_TO_NEW_SOCIAL_SERVER", (object)global::java.lang.Boolean.valueOf(true));
            changeSocialIfNeeded(viewPart, null);
            // Switches away from the document tab, then asks the navigation content to restore
            // this entry.
            viewPart.selectDocumentTab(false);
            viewPart.getNavigationContent().gotoHistory((IHistoryItem)this, monitor);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(149)]
        public override Image getIcon()
        {
            // The history icon is the same image that getImage picks.
            return getImage();
        }
        
        [LineNumberTable(154)]
        public override string getTitle()
        {
            return _title;
        }
        
        [LineNumberTable(159)]
        public override string getCrumbTitle()
        {
            return _crumb;
        }
        
        [LineNumberTable(164)]
        public override bool isSocialServerRelated()
        {
            // Document locations never count as tied to the social server.
            return false;
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
        /// <summary>
        /// Whether the entry is a search (its results stay within the search scope).
        /// </summary>
        public bool isSearchScope
        {
            get { return _isSearchQuery; }
        }

        /// <summary>
        /// The properties below expose the constructor's snapshot; their setters are private, so
        /// the values cannot change from outside.
        /// </summary>
        public bool isHomeLocation
        {
            [HideFromJava]
            get { return _isHomeLocation; }
            [HideFromJava]
            private set { _isHomeLocation = value; }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
        public global::com.daltedor.sharepoint.view.BaseViewItem viewItem
        {
            [HideFromJava]
            get { return _viewItem; }
            [HideFromJava]
            private set { _viewItem = value; }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
        public LibraryView libraryView
        {
            [HideFromJava]
            get { return _libraryView; }
            [HideFromJava]
            private set { _libraryView = value; }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
        public global::com.daltedor.contentlibrary.metadata.ITerm[] libraryTags
        {
            [HideFromJava]
            get { return _libraryTags; }
            [HideFromJava]
            private set { _libraryTags = value; }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
        public bool isDefaultView
        {
            [HideFromJava]
            get { return _isDefaultView; }
            [HideFromJava]
            private set { _isDefaultView = value; }
        }
    }
}
