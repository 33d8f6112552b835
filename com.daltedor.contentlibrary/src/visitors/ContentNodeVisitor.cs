/*
 * Base of a double-dispatch visitor over content nodes: each node's accept calls the visit method
 * for its own kind. Every default here forwards to a more general method until the chain ends in
 * visitContentNode, which does nothing. Subclasses override only the level they need; for example,
 * visitMailboxDocument goes to visitCustomListItem, then visitDocument, then visitContentNode, and
 * visitCalendarLibrary goes to visitLibrary, visitFolder, visitContentNode. An override that does
 * not call the base stops the chain there.
 */
namespace com.daltedor.contentlibrary.visitors
{
    /// <summary>
    /// The base class for all visitors of ContentNode trees.
    /// </summary>
    public class ContentNodeVisitor
    {
        /// <summary>
        /// Visits each array element in order; a null array is ignored and a null element throws.
        /// Nothing here descends into children, so any recursion must come from accept or an
        /// override.
        /// </summary>
        public virtual void visit(ContentNode[] cnodes)
        {
            if (cnodes == null)
                return;
            for (int i = 0; i < cnodes.Length; i++)
            {
                cnodes[i].accept(this);
            }
        }

        /// <summary>
        /// Visits the given Folder object.
        /// </summary>
        public virtual void visitFolder(Folder fldr)
        {            
            visitContentNode(fldr);
        }

        /// <summary>
        /// Visits the given Document object.
        /// </summary>
        public virtual void visitDocument(Document doc)
        {            
            visitContentNode(doc);
        }

        /// <summary>
        /// Visits the given ContentSite object.
        /// </summary>
        public virtual void visitContentSite(ContentSite site)
        {
            visitContentNode(site);
        }

        /// <summary>
        /// Custom list items are treated as documents.
        /// </summary>
        public virtual void visitCustomListItem(Document doc)
        {
            visitDocument(doc);
        }

        /// <summary>
        /// Document sets are handled as folders unless overridden.
        /// </summary>
        public virtual void visitDocumentSet(DocumentSet fldr)
        {
            visitFolder(fldr);
        }

        public virtual void visitMailboxDocument(Document fldr)
        {
            visitCustomListItem(fldr);
        }

        /// <inheritdoc />
        public virtual void visitLibrary(ContentLibrary lib)
        {
            // Libraries fall back to folder handling.
            visitFolder(lib);
        }

        /// <inheritdoc />
        public virtual void visitVirtualLibrary(ContentLibrary lib)
        {
            visitLibrary(lib);
        }

        /// <inheritdoc />
        public virtual void visitOfflineLibrary(com.daltedor.contentlibrary.fileSystem.FsLibrary lib)
        {
            visitLibrary(lib);
        }

        /// <inheritdoc />
        public virtual void visitCalendarLibrary(CalendarLibrary lib)
        {
            visitLibrary(lib);
        }

        /// <inheritdoc />
        public virtual void visitSearchFolder(search.SearchFolder fldr)
        {
            // Search and query variants fall back to their plain counterparts: folder, document
            // set, document, library or site.
            visitFolder(fldr);
        }

        /// <inheritdoc />
        public virtual void visitSearchDocumentSet(search.SearchDocumentSet documentSet)
        {
            visitDocumentSet(documentSet);
        }

        /// <inheritdoc />
        public virtual void visitSearchDocument(search.SearchDocument doc)
        {
            visitDocument(doc);
        }

        /// <inheritdoc />
        public virtual void visitSearchLibrary(search.SearchLibrary lib)
        {
            visitLibrary(lib);
        }

        /// <inheritdoc />
        public virtual void visitSearchSite(search.SearchSite site)
        {
            visitContentSite(site);
        }

        public virtual void visitQueryLibrary(search.QueryLibrary lib)
        {
            visitLibrary(lib);
        }

        public virtual void visitQueryFolder(search.QueryFolder folder)
        {
            visitFolder(folder);
        }

        public virtual void visitQuerySite(search.QuerySite site)
        {
            visitContentSite(site);
        }

        /// <inheritdoc/>
        public virtual void visitFolderProxy(proxy.FolderProxy fldrProxy)
        {
            // Proxy variants likewise fall back to the kind they wrap.
            visitFolder(fldrProxy);
        }

        /// <inheritdoc/>
        public virtual void visitDocumentProxy(proxy.DocumentProxy docProxy)
        {
            visitDocument(docProxy);
        }

        /// <inheritdoc/>
        public virtual void visitLibraryProxy(proxy.LibraryProxy libProxy)
        {
            visitLibrary(libProxy);
        }

        /// <inheritdoc/>
        public virtual void visitSiteProxy(proxy.SiteProxy siteProxy)
        {
            visitContentSite(siteProxy);
        }

		/// <summary>
		/// Visits the given ContentNode object.
		/// </summary>
		public virtual void visitContentNode(ContentNode node)
		{
		}
	}
}
