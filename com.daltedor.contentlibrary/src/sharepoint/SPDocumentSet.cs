/*
 * Represents a SharePoint document set as a special folder. It sends visitors to their
 * document-set callback and reports itself as a document set through the string property lookup.
 * It narrows the library's content types to those named in the set's stored content type order.
 * Its access URL can prefer a document ID link over the plain folder URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using java.lang;
using SPUtils = com.daltedor.contentlibrary.sharepoint.SPUtils;



using com.daltedor.utils;
namespace com.daltedor.contentlibrary.sharepoint
{
    /**
     * Document set class
     */
    class SPDocumentSet : SPFolder, DocumentSet {

        internal SPDocumentSet(SPLibrary library, IDocumentReader reader, SPLazyFolderProvider parentProvider) : base(library, reader, parentProvider) {
    }

    /* (non-Javadoc)
     * @see com.daltedor.contentlibrary.ContentNode#accept(com.daltedor.contentlibrary.visitors.ContentNodeVisitor)
     */
    override public void accept(com.daltedor.contentlibrary.visitors.ContentNodeVisitor visitor){
        visitor.visitDocumentSet(this);
    }

    /* (non-Javadoc)
     * @see com.daltedor.contentlibrary.sharepoint.SPFolder#getAllowedContentTypes(com.daltedor.contentlibrary.ContentTaskProgress)
     */
    override public ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
    {
        // The order is a comma-separated list of content type IDs; an empty value means no
        // restriction, so the whole library list is returned below.
        string ctorder = VFMetadataItemExt.getStringValue((VFMetadataItem)getMetadata(), "vti_contenttypeorder");
        List<string> orderedTypesIds;
        if (ctorder == string.Empty)
            orderedTypesIds = new List<string>();
        else {
            orderedTypesIds = new List<string>(ctorder.Split(','));
        }

        if (orderedTypesIds.Count > 0)
        {
            List<ContentType> result = new List<ContentType>();
            bool found;
            // The result follows the library's order, not the stored order; IDs match without
            // regard to case.
            foreach (ContentType type in getLibrary().getContentTypes(null))
            {
                found = false;
                foreach (string typeId in orderedTypesIds)
                {
                    if (CultureUtils.EqualsIgnoreCase(type.getID(), typeId))
                    {
                        result.Add(type);
                        // Removing the matched ID is safe only because the loop breaks right
                        // after; a later type with the same ID will not match again.
                        orderedTypesIds.Remove(typeId);
                        found = true;
                        break;
                    }
                }
                // Types missing from the list but flagged as root-folder types are still kept.
                if (!found && type.isTrue("com.daltedor.contentlibrary.ContentType.IsRootFolder"))
                    result.Add(type);
            }
            return SPUtils.completeAndFilterAllowed(_library, (result.ToArray()), string.Empty);
        }
        else
            return getLibrary().getContentTypes( null);
    }

    #region Properties

    /* (non-Javadoc)
     * @see com.daltedor.contentlibrary.sharepoint.SPContentNode#getString(java.lang.string)
     */
    override public string getString(string propName) {
        if (propName == "folder.IsDocumentSet")
            return bool.TrueString;       
        return base.getString(propName);
    }

    #endregion

    #region accessURL
      public string getAccessUrl( bool useDocumentId)
    {
        string res = string.Empty;
        if (useDocumentId)
            res = SPUtils.EscapeUriString(SPUtils.getDocumentIdURL(this));
        // Falls back to the plain URL when no document ID URL was asked for or it came back empty.
        if(string.IsNullOrEmpty(res))
            res = getAccessUrl();
        return res;
    }
    #endregion
    }
}
