/*
 * Shows a query site as a view item whose label comes from the site's search context and whose
 * icon is the search image. getName fills a crumb format with the query text, and getQueryTitle
 * returns the base name. fetchChildren passes the site's node straight to the navigation layer,
 * giving it 90 units of the caller's progress, and returns the children as a mutable list of view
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
    /// IQueryItem lets callers read the query text and the plain title separately from the
    /// formatted name.
    /// </summary>
    [ImplementsAttribute(new string[] {
        "com.daltedor.sharepoint.view.IQueryItem"})]
    public class QuerySiteItem : SiteItem, IQueryItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 135, 162, 107
        })]
        public QuerySiteItem(QuerySite site, ISiteConfiguration config) : base((ContentSite) site, config)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(48)]
        public virtual QuerySite getQuerySite()
        {
            // The cast works only while the content node is the QuerySite passed to the
            // constructor; any other node fails with a cast exception.
            return (QuerySite) getContentNode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 133, 66, 104, 115
        })]
        public override string getName()
        {
            QuerySite cnt = getQuerySite();
            // Unlike the folder and library items, this looks up the search resources from the
            // configuration and not from the item.
            string format = ResourceProvider.searchInstance(this.getConfiguration()).getCrumbFormat(cnt);
            object[] objArray1 = new object[1]
            {
                (object) cnt.getQueryContext()
            };
            // The query context is the single format argument, so the crumb shows the query text
            // in the format's first placeholder.
            return JTextUtil.format(format, objArray1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(43)]
        public override Image getImage(ImgType type)
        {
            // Every query site gets the same search image for the requested type, whatever site it
            // covers.
            return FabricImages.SEARCH.getImage(type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(53)]
        public virtual string getQueryText()
        {
            // This is the same context that getName inserts into the crumb.
            return getQuerySite().getQueryContext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(58)]
        public virtual string getQueryTitle()
        {
            // The base name is used so the title does not include the query text.
            return base.getName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(ZLcom/daltedor/social/QueryArguments;Lcom/daltedor/contentlibrary/LibraryView;Lo" +
            "rg/eclipse/core/runtime/IProgressMonitor;)Ljava/util/List<Lcom/daltedor/sharepoint" +
            "/view/ViewItem;>;")]
        [LineNumberTable(new byte[] {
            159, 126, 66, 104, 127, 2, 116
        })]
        [Throws(new string[] {
            "com.daltedor.sharepoint.sidebar.model.NavigationFailedException"})]
        public override List fetchChildren(bool refresh, QueryArguments extraArgs, LibraryView view, IProgressMonitor monitor)
        {
            ContentNode node = getContentNode();
            // The node is used without a SearchNode check. The SubProgressMonitor lets the fetch
            // use 90 units of the caller's monitor, so the caller's total must allow for them. A
            // NavigationFailedException propagates.
            ContentChanges changes = NavigationContent.getChildren(getConfiguration(), node, 0, view, null, null, RefreshLevel.ItemsRefresh, extraArgs, (IProgressMonitor) new SubProgressMonitor((IProgressMonitor) monitor, 90));
            // The results are copied out of the fixed-size Arrays.asList view into an ArrayList so
            // that callers can change the list.
            return (List) new ArrayList((Collection) java.util.Arrays.asList((object[]) new ViewItemsList(getConfiguration(), changes, (ContentDataKey) null).getItems()));
        }
    }
}
