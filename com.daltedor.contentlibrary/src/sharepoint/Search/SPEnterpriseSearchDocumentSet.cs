/*
 * Presents a search result for a document set as a search folder that also implements DocumentSet.
 * Visitors are sent to visitDocumentSet, and the container and document-set properties report
 * true, while all other properties come from the folder base.
 */
using System;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    ///<summary>
    ///</summary>
    internal class SPEnterpriseSearchDocumentSet: SPEnterpriseSearchFolder, DocumentSet
    {
        ///<summary>
        ///</summary>
        ///<param name="lib"></param>
        ///<param name="item"></param>
        public SPEnterpriseSearchDocumentSet(SPEnterpriseSearchResultsLibrary lib, SearchItem item)
            : base(lib, item)
        {
            
        }

        #region DocumentSet

        /// <summary>
        /// useDocumentId is ignored, and the result is always the plain access URL.
        /// </summary>
        public String getAccessUrl(Boolean useDocumentId)
        {
            return this.getAccessUrl();
        }
        #endregion

        #region ContentNode Members

        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitDocumentSet(this);
        }

        #endregion
        /// <summary>
        /// Throws on every call, so the allowed content types of a document set cannot be listed
        /// from search results.
        /// </summary>
        public override ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
        {
                 throw new NotImplementedException();
        }

        #region IPropertiesBase Members

        public override String getString(String propertyName)
        {
            switch (propertyName)
            {
                // Both flags are always "True"; this is how consumers tell this node apart from a
                // plain folder.
                case "searchnode.IsContainer":
                case "folder.IsDocumentSet":
                    return Boolean.TrueString;
            }
            return base.getString(propertyName);
        }

        #endregion
    }
}
