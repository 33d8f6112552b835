/*
 * Presents a query folder as a view item whose label, icon and children come from the folder's
 * search context. getName fills a crumb format with the query text, and getQueryTitle keeps the
 * plain name from the base item. fetchChildren first swaps a search node for a node rebuilt from
 * its URL, then asks the navigation layer for the children and wraps them as view items in a
 * mutable list.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.util;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.social;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
namespace com.daltedor.sharepoint.view
{
    /// <summary>
    /// The IQueryItem members getQueryText and getQueryTitle let callers get the raw query and the
    /// plain title apart from the formatted name.
    /// </summary>
    [ImplementsAttribute(new string[] {
        "com.daltedor.sharepoint.view.IQueryItem"})]
    public class QueryFolderItem : FolderItem, IQueryItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 135, 162, 107
        })]
        public QueryFolderItem(QueryFolder folder, ISiteConfiguration config) : base((Folder) folder, config)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(43)]
        public virtual QueryFolder getQueryFolder()
        {
            // The cast works only while the item's content node is a QueryFolder, as the
            // constructor supplies; any other node type makes it fail with a cast exception.
            return (QueryFolder) getContentNode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(74)]
        private ContentNode createContentNode(ContentNode node)
        {
            // The new node is built from the configuration and the old node's URL, so navigation
            // works on a real location and not on the search node.
            return SiteHelper.createContentNodeFromUrl(this.getConfiguration(), node.getUrl());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 133, 66, 104, 110
        })]
        public override string getName()
        {
            QueryFolder cnt = getQueryFolder();
            // The crumb format is chosen for this particular query folder by the search resource
            // provider for this item.
            string format = ResourceProvider.searchInstance((ViewItem) this).getCrumbFormat(cnt);
            object[] objArray1 = new object[1]
            {
                (object) cnt.getQueryContext()
            };
            // The single argument is the query context, so the format's first placeholder receives
            // the query text.
            return JTextUtil.format(format, objArray1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(48)]
        public override Image getImage(ImgType type)
        {
            // The icon comes from the library that holds this folder, so a query folder looks the
            // same as its library.
            return ResourceProvider.searchInstance(this.getConfiguration()).getLibraryIcon(getLibrary(), type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(53)]
        public virtual string getQueryText()
        {
            // This returns the same query context that getName puts into the crumb.
            return getQueryFolder().getQueryContext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(58)]
        public virtual string getQueryTitle()
        {
            // The base name is used here, not the crumb-formatted override, so the title is the
            // folder's own name without the query text.
            return base.getName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(ZLcom/daltedor/social/QueryArguments;Lcom/daltedor/contentlibrary/LibraryView;Lo" +
            "rg/eclipse/core/runtime/IProgressMonitor;)Ljava/util/List<Lcom/daltedor/sharepoint" +
            "/view/ViewItem;>;")]
        [LineNumberTable(new byte[] {
            159, 126, 66, 104, 110, 105, 122, 116
        })]
        [Throws(new string[] {
            "com.daltedor.sharepoint.sidebar.model.NavigationFailedException"})]
        public override List fetchChildren(bool refresh, QueryArguments extraArgs, LibraryView view, IProgressMonitor monitor)
        {
            ContentNode node = getContentNode();
            // Only a SearchNode is replaced; any other node is passed to navigation unchanged.
            if ((object) getContentNode() is SearchNode)
                node = createContentNode(node);
            // Children are fetched at depth 0 with items-level refresh, the caller's extra query
            // arguments and the monitor; a NavigationFailedException propagates to the caller.
            ContentChanges changes = NavigationContent.getChildren(getConfiguration(), node, 0, view, null, null, RefreshLevel.ItemsRefresh, extraArgs, monitor);
            // Arrays.asList gives a fixed-size view of the array, so it is copied into an
            // ArrayList to give callers a list they can change.
            return (List) new ArrayList((Collection) java.util.Arrays.asList((object[]) new ViewItemsList(getConfiguration(), changes, (ContentDataKey) null).getItems()));
        }
    }
}
