/*
 * Marks a search result as a document link: it behaves exactly like SPEnterpriseSearchDocument
 * except that "document.IsDocumentLink" reports "True".
 */
using System;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    ///<summary>
    /// Optimized representation of Document.
    ///</summary>
    internal class SPEnterpriseSearchDocumentLink : SPEnterpriseSearchDocument
    {
        ///<summary>
        ///</summary>
        ///<param name="lib"></param>
        ///<param name="item"></param>
        public SPEnterpriseSearchDocumentLink(SPEnterpriseSearchResultsLibrary lib, SearchItem item)
            : base(lib, item)
        {
            
        }

        #region IPropertiesBase

        public override String getString(String propertyName)
        {
            switch (propertyName)
            {
                // Every other key, including the read-only document flags, is answered by the base
                // document.
                case "document.IsDocumentLink":
                    return Boolean.TrueString;
            }

            return base.getString(propertyName);
        }

        #endregion
    }
}
