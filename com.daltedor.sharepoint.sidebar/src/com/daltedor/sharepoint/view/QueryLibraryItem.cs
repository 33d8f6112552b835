/*
 * Shows a query library as a view item whose label, icon and children come from its search
 * context. getName puts the query text into a crumb format chosen for the library, and
 * getQueryTitle keeps the base name. fetchChildren turns a search node into a node built from its
 * URL, loads the children through the navigation layer and returns them as a mutable list of view
 * items.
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
    /// Through IQueryItem, this class reports the query text and the unformatted title separately
    /// from the display name.
    /// </summary>
    [ImplementsAttribute(new string[] {
        "com.daltedor.sharepoint.view.IQueryItem"})]
    public class QueryLibraryItem : LibraryItem, IQueryItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 134, 66, 107
        })]
        public QueryLibraryItem(QueryLibrary lib, ISiteConfiguration config) : base((ContentLibrary) lib, config)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(44)]
        public virtual QueryLibrary getQueryLibrary()
        {
            // The cast works only while the content node is the QueryLibrary passed to the
            // constructor; any other node fails with a cast exception.
            return (QueryLibrary) getContentNode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(75)]
        private ContentNode createContentNode(ContentNode node)
        {
            // The replacement node comes from the configuration and the node's URL, so children
            // are read from the library's real location.
            return SiteHelper.createContentNodeFromUrl(this.getConfiguration(), node.getUrl());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 133, 98, 104, 110
        })]
        public override string getName()
        {
            QueryLibrary cnt = getQueryLibrary();
            // The search resource provider for this item supplies a crumb format chosen for this
            // query library.
            string format = ResourceProvider.searchInstance((ViewItem) this).getCrumbFormat(cnt);
            object[] objArray1 = new object[1]
            {
                (object) cnt.getQueryContext()
            };
            // The query context is the only argument, so the first placeholder of the format holds
            // the query text.
            return JTextUtil.format(format, objArray1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(49)]
        public override Image getImage(ImgType type)
        {
            // The library's own icon is used, so query results look the same as the library they
            // search.
            return ResourceProvider.searchInstance(this.getConfiguration()).getLibraryIcon(getLibrary(), type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(54)]
        public virtual string getQueryText()
        {
            // This is the same query context that appears inside the formatted name.
            return getQueryLibrary().getQueryContext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(59)]
        public virtual string getQueryTitle()
        {
            // This calls the base getName so the title leaves out the crumb formatting and query
            // text.
            return base.getName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(ZLcom/daltedor/social/QueryArguments;Lcom/daltedor/contentlibrary/LibraryView;Lo" +
            "rg/eclipse/core/runtime/IProgressMonitor;)Ljava/util/List<Lcom/daltedor/sharepoint" +
            "/view/ViewItem;>;")]
        [LineNumberTable(new byte[] {
            159, 126, 98, 104, 110, 105, 122, 116
        })]
        [Throws(new string[] {
            "com.daltedor.sharepoint.sidebar.model.NavigationFailedException"})]
        public override List fetchChildren(bool refresh, QueryArguments extraArgs, LibraryView view, IProgressMonitor monitor)
        {
            ContentNode node = getContentNode();
            // The swap happens only for a SearchNode; other nodes go to navigation as they are.
            if ((object) getContentNode() is SearchNode)
                node = createContentNode(node);
            // This fetches at depth 0 with items-level refresh and passes on the extra arguments
            // and the monitor; a NavigationFailedException reaches the caller.
            ContentChanges changes = NavigationContent.getChildren(getConfiguration(), node, 0, view, null, null, RefreshLevel.ItemsRefresh, extraArgs, monitor);
            // The fixed-size list from Arrays.asList is copied into an ArrayList so that callers
            // can add or remove items.
            return (List) new ArrayList((Collection) java.util.Arrays.asList((object[]) new ViewItemsList(getConfiguration(), changes, (ContentDataKey) null).getItems()));
        }
    }
}
