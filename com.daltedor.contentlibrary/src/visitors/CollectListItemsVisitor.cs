/*
 * Gathers nodes by type while a ContentNodeVisitor walk dispatches them. The base class keeps
 * documents and folders in dictionaries keyed by id, and the subclass adds lists of libraries,
 * calendar libraries and sites. Only the nodes passed to visit are collected, since none of the
 * overrides descend into children.
 */
using System.Collections;

using com.daltedor.utils;



namespace com.daltedor.contentlibrary.visitors
{
    /// <summary>
    /// A visitor that collects all of the documents and folders (not included in the documents array).
    /// </summary>
    public class CollectListItemsVisitor : ContentNodeVisitor
    {
        /// <summary>
        /// Keyed by getId, so a node whose id was already seen replaces the earlier entry and each
        /// id appears once.
        /// </summary>
        private System.Collections.Generic.IDictionary<string,Document> _documents;
        private System.Collections.Generic.IDictionary<string,Folder> _folders;

        public Document[] Documents
        {
            get { return Coll.toArray(_documents.Values); }
        }

        public CollectListItemsVisitor()
        {
            _folders = new System.Collections.Generic.Dictionary<string, Folder>();
            _documents = new System.Collections.Generic.Dictionary<string, Document>();
        }

        /// <inheritdoc />
        public Folder[] Folders
        {
            get { return Coll.toArray(_folders.Values); }
        }

        public override void visitDocument(Document doc)
        {
            _documents[doc.getId()] = doc;
        }

        public override void visitFolder(Folder fldr)
        {
            _folders[fldr.getId()] = fldr;
        }
    }

    /// <summary>
    /// Lists rather than dictionaries, so a node visited twice is collected twice.
    /// </summary>
    public class CollectItemsVisitor : CollectListItemsVisitor
    {
        private ArrayList _libraries;
        private ArrayList _calendarLibraries;
        private ArrayList _sites;

        /// <inheritdoc />
        public ContentLibrary[] Libraries
        {
            get { return (ContentLibrary[]) _libraries.ToArray(typeof (ContentLibrary)); }
        }

        /// <inheritdoc />
        public CalendarLibrary[] CalendarLibraries
        {
            get { return (CalendarLibrary[])_calendarLibraries.ToArray(typeof(CalendarLibrary)); }
        }

        /// <inheritdoc />
        public ContentSite[] Sites
        {
            get { return (ContentSite[]) _sites.ToArray(typeof (ContentSite)); }
        }

        public CollectItemsVisitor()
        {
            _sites = new ArrayList(); 
            _libraries = new ArrayList();
            _calendarLibraries = new ArrayList();
        }

        /// <summary>
        /// Not calling the base here means a library never reaches visitFolder and so never appears
        /// in Folders.
        /// </summary>
        public override void visitLibrary(ContentLibrary lib)
        {
            _libraries.Add(lib);
        }

        public override void visitCalendarLibrary(CalendarLibrary lib)
        {
            // Calendar libraries go only to CalendarLibraries, not Libraries, because this
            // override does not call visitLibrary.
            _calendarLibraries.Add(lib);
        }

        /// <inheritdoc />
        public override void visitContentSite(ContentSite site)
        {
            _sites.Add(site);
        }
    }
}
