/*
 * Wraps a search result that represents a custom list item and derives its icon and display name
 * from the result's content class. getServerTemplate changes the list-item content class into the
 * matching list class name, parses that name as a member of SPContentClassSupportedLists and
 * returns the member's integer value as a string, or null if any step fails. getIcon and the
 * "listitem.DisplayName" property both use that value, and visitors are sent to
 * visitCustomListItem.
 */
using System;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.contentlibrary.sharepoint.Utils;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    ///<summary>
    ///</summary>
    internal class SPEnterpriseSearchCustomListItem: SPEnterpriseSearchDocument, CustomListItem
    {
        private const String ListItemIconPrefix = "ListItemIcon";

        ///<summary>
        ///</summary>
        ///<param name="lib"></param>
        ///<param name="item"></param>
        public SPEnterpriseSearchCustomListItem(SPEnterpriseSearchResultsLibrary lib, SearchItem item)
            : base(lib, item)
        {
            
        }

        #region Private Methods

        /// <summary>
        /// Any exception in the conversion gives null, such as a null ContentClass or a name that
        /// is not a member of the enum, so callers must handle null.
        /// </summary>
        private String getServerTemplate()
        {
            String supportedFile;
            Int32 enumRepresentationIdent;
            String enumRepresentationString;

            try
            {
                // Replaces the list-item token with the list token so the result can match a
                // member name of SPContentClassSupportedLists.
                supportedFile = this.Item.ContentClass.Replace(SPContentClassTemplate.STS_ListItem_.ToString(),
                                                               SPContentClassTemplate.STS_List_.ToString());
                enumRepresentationIdent =
                    (Int32) Enum.Parse(typeof (SPContentClassSupportedLists), supportedFile);
                // The enum's numeric value is returned, not the member name.
                enumRepresentationString = enumRepresentationIdent.ToString();
            }
            catch (Exception)
            {
                enumRepresentationString = null;
            }
            return enumRepresentationString;
        }

        #endregion

        #region CustomListItem Members

        /// <summary>
        /// Reports no attachments for every item, whatever the result holds.
        /// </summary>
        public bool hasAttachments()
        {
            return false;
        }
        
        #endregion

        #region Document Members

        ///<summary>
        ///</summary>
        ///<returns></returns>
        public override string getIcon()
        {
            String serverTemplate = this.getServerTemplate();
            // Prefixes the template value, so a value of 100 gives "ListItemIcon100"; with no
            // template the document's own DocIcon is used.
            return serverTemplate != null ? ListItemIconPrefix + serverTemplate : base.getIcon();
        }

        #endregion

        #region ContentNode Members

        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitCustomListItem(this);
        }

        #endregion

        #region IPropertiesBase Members

        public override String getString(String propName)
        {
            switch (propName)
            {
                // Opening in the browser uses the plain access URL.
                case "document.OpenDocumentInBrowserUrl":
                    return this.getAccessUrl();
                // Combines the handler's name for the template with a space and the localized
                // "Item" string; the template may be null here.
                case "listitem.DisplayName":
                    return
                        SPListTemplateTypeHandler.toDisplayName(this.getServerTemplate()) + " " +
                        Properties.DisplayStrings.Item;
            }
            return base.getString(propName);
        }

        #endregion
    }
}
