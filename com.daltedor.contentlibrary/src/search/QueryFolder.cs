/*
 * Presents a folder as a query node whose children are the results of running a ContentQuery
 * scoped to that folder. At construction it wraps the folder's library in a QueryLibrary with the
 * same query. It also captures the site's QueryManager, which getChildren later uses.
 */
using com.daltedor.contentlibrary.proxy;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.search
{
    public class QueryFolder : FolderProxy, ContentQueryNode
    {
        private readonly QueryLibrary _library;
        private readonly ContentQuery _query;
        private readonly QueryManager _queryManager;

        public QueryFolder(Folder location, ContentQuery query) : base(location)
        {
            _query = query;
            _library = new QueryLibrary(location.getLibrary(), query);
            _queryManager = RealFolder.getSite().getQueryManager();
        }

        public string getQueryContext()
        {
            return _query.getQueryContext();
        }

        public string getQueryUrl()
        {
            return RealFolder.getUrl();
        }

        public bool equals(ContentQueryNode that)
        {
            QueryFolder search = that as QueryFolder;

            // Equal only to another QueryFolder with an equal library wrapper, the same id and the
            // same query context.
            return search != null && _library.equals(search._library) && search.getId() == getId() && search.getQueryContext() == getQueryContext();
        }

        public override void accept(visitors.ContentNodeVisitor visitor)
        {
            visitor.visitQueryFolder(this);
        }

        public override ContentLibrary getLibrary()
        {
            return _library;
        }

        public override ContentNode getParent()
        {
            // The parent is the searched folder itself, so the query node sits beneath it.
            return RealFolder;
        }
       
        public override ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            return _queryManager.search(RealFolder, _query, refresh, monitor);
        }
    }
}
