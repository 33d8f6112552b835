/*
 * Translates integer field codes into SharePoint field internal names for the metadata layer
 * through a single switch.
 */
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SpFieldMap : IFieldMapper
    {
        public string Map(int field)
        {
            // Codes 0 through 18 each map to exactly one name and are listed out of numeric order.
            // Any other code, negative or larger, returns null, so a caller gets no name for an
            // unmapped code.
            switch (field)
            {
                case 14:
                    return "LinkFilename";
                case 0:
                    return "Title";
                case 7:
                    return "CheckoutUser";
                case 2:
                    return "Created";
                case 3:
                    return "Author";
                case 5:
                    return "Modified";
                case 6:
                    return "Editor";
                case 1:
                    return "FileSizeDisplay";
                case 8:
                    return "DocIcon";
                case 4:
                    return "_UIVersionString";
                case 9:
                    return "_CheckinComment";
                case 10:
                    return "ContentType";
                case 12:
                    return "_ModerationStatus";
                case 11:
                    return "_ModerationComments";
                case 13:
                    return "AverageRating";
                case 15:
                    return "TaxKeyword";
                case 16:
                    return "_dlc_DocId";
                case 17:
                    return "_dlc_DocIdUrl";
                case 18:
                    return "Attachments";

                default:
                    return null;
            }
        }
    }
}
