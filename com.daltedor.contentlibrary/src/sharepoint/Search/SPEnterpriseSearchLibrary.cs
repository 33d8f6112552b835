/*
 * Represents a search result that is a document library. It inherits the read-only folder
 * behaviour and adds the ContentLibrary surface, mostly as stubs. Upload, update, download,
 * removal, move, copy and labelling throw NotImplementedException. Lookups return null and
 * refresh-style calls do nothing. Field definitions are passed to the results library that owns
 * the hit. It reports itself to visitors as a library, with the site URL as its parent.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.utils;
using com.daltedor.contentlibrary.feed;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    internal class SPEnterpriseSearchLibrary : SPEnterpriseSearchFolder, ContentLibrary
    {
        #region Methods

        /// <summary>
        /// Requires a SPEnterpriseSearchResultsLibrary, so the cast in getQueryUrl in the base
        /// always succeeds for this type.
        /// </summary>
        public SPEnterpriseSearchLibrary(SPEnterpriseSearchResultsLibrary lib, SearchItem item)
            : base(lib, item) { }

        #region ContentLibrary methods
        public Document uploadDocument(Folder folder, string docName, ContentType contentType, ContentInputStream inputStream, bool createNewName)
        {
            throw new NotImplementedException("SPEnterpriseSearchLibrary.uploadDocument");
        }

        public Document updateDocument(Document doc, ContentInputStream inputStream, string changeComment)
        {
            throw new NotImplementedException();
        }

        public ContentInputStream getDownloadStream(string file)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Silently does nothing, unlike removeItems, which throws.
        /// </summary>
        public void removeFiles(string[] urls)
        {
        }

        public BatchResult removeItems(ContentNode[] nodes, bool fromParentOnly, ContentTaskProgress prog)
        {
            throw new NotImplementedException("SPEnterpriseSearchLibrary.removeItems");
        }

        public void moveCopyItems(string sourceFolderUrl, string targetFolderUrl, string[] itemNames, string[] newItemNames, bool overwrite, bool copy)
        {
            // Throws for both moves and copies, whatever the copy flag is.
            throw new NotImplementedException("SPEnterpriseSearchLibrary.moveItems");
        }

        public Folder getFolder(string path)
        {
            return null;
        }
		#endregion
        public LibraryViewFactory getViewFactory()
        {
            return null;
        }

        public IFeedItem[] getLibraryFeed()
        {
            return null;
        }

        public void resolveUsersInfos(ContentNode[] nodes, LibraryView view)
        {
        }

        public string getFeedUrl()
        {
            return null;
        }

		#region ContentLibrary methods
		/// <summary>
		/// Forwards a null monitor to the overload below, which always returns null.
		/// </summary>
		public ContentType[] getContentTypes()
		{
			return getContentTypes(null);
		}

		public ContentType[] getContentTypes(ContentTaskProgress monitor)
		{
			return null;
		}
		#endregion

        public ContentLibrary[] getLibraries(QueryArguments args)
        {
            return null;
        }

        /// <summary>
        /// getLibrary() returns the owning results library, not this node, so all three
        /// field-definition calls reflect the search results' fields rather than this library's own
        /// columns.
        /// </summary>
        public FieldDefinition[] getFieldsDefinition()
        {
            return getLibrary().getFieldsDefinition();
        }

        public FieldDefinition[] getFieldsDefinition(bool resolve)
        {
            return getLibrary().getFieldsDefinition(resolve);
        }

        public FieldDefinition getFieldDefinition(string fieldName, bool resolve)
        {
            return getLibrary().getFieldDefinition(fieldName, resolve);
        }    

        public void refresh()
        {
        }

        public void refreshLookupValues()
        {
        }

        public string sendToRecordCenter(Document doc)
        {
            return null;
        }

        /// <summary>
        /// Reports no offset from UTC, since no regional settings are loaded for a search hit.
        /// </summary>
        public int getUtcOffset()
        {
            return 0;
        }

        public ContentNode[] getRefreshedContentNodes(ContentNode[] nodes)
        {
            return null;
        }

        public void resolveData()
        {
        }  

        public object getLastSync(bool refresh)
        {
            return null;
        }
		#region ContentLibrary methods
		public void setLabel(ContentNode node, ILabel label)
		{
			throw new NotImplementedException();
		}

        public ContentNode[] getContentNodesByIds(string[] ids)
        {
            return null;
        }
		#endregion
		#endregion

		#region ContentNode methods
		/// <summary>
		/// Replaces the folder's visitFolder call, so visitors handle this node as a library.
		/// </summary>
		public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitLibrary(this);
        }

        /// <summary>
        /// "node.ParentUrl" returns the site URL directly, skipping the base trimming of Forms
        /// pages, because a library sits straight under its site. The list template is the numeric
        /// value of DocumentLibrary, formatted with "d".
        /// </summary>
        public override string getString(string propName)
        {
            switch (propName)
            {
                case "library.ListTemplate":
                    return SPListTemplateType.DocumentLibrary.ToString("d");
                case "node.ParentUrl":
                    return getSiteUrl();
                case "searchnode.IsContainer":
                    return bool.TrueString;
            }
            // Unlisted names pass through SPEnterpriseSearchFolder.getString, so the no-upload
            // flags still apply, and then on to the base item.
            return base.getString(propName);
        }
        #endregion

    }
}
