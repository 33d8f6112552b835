/*
 * Collects the names used when reading mail properties: MAPI property URIs, keys that begin with
 * ObvaroPrefix, an error marker, and bit flags that choose which groups of fields to fetch.
 */
namespace com.daltedor.obvaro.data
{
    public static class MessageFields
    {
        public const string PR_HTML = "http://schemas.microsoft.com/mapi/proptag/0x10130102";

        public const string PR_NAME_CONTENT_TYPE =
            "http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/content-type/0x0000001F";

        public const string PR_CATEGORY = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/cetegory/0x0000001F";
        public const string PR_SMART_NO_ATTACH = "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B";

        public const string ERROR_MESSAGE = "--error-message--";
        public const string ObvaroPrefix = "harmon.ie.";
        /// <summary>
        /// These two keys repeat the prefix literally, so changing ObvaroPrefix does not update
        /// them.
        /// </summary>
        public const string SavedSharePointLocation = "harmon.ie.saved-location";
        public const string SmartNoAttachment = "harmon.ie.smart-no-attachments";

        /// <summary>
        /// The three archive keys share one property-set GUID and differ only in the name at the
        /// end.
        /// </summary>
        public const string EvaultArchiveId = "http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Archive ID";
        public const string EvaultSaveSetId = "http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Saveset ID";
        public const string EvaultOriginalMessageClass = "http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Original Message Class";
        /// <summary>
        /// ObvaroPrefix is joined at compile time, so this key is the prefix followed by
        /// "evault.url".
        /// </summary>
        public const string EVaultDownloadUrl = ObvaroPrefix + "evault.url";

        public const string IsSMimeEncrypted = ObvaroPrefix + "IsSMimeEncrypted";

        /// <summary>
        /// Each flag is a different power of two, so groups are combined with bitwise OR and tested
        /// with AND; for example, Addresses | Categories is 3.
        /// </summary>
        public const int None = 0;
        public const int Addresses = 1;
        public const int Categories = 2;
        public const int SavedLocation = 4;
        public const int PreviewData = 8;
        public const int EvaultData = 16;
        public const int HtmlBody = 32;
        public const int TextBody = 64;
        public const int BodyFormat = 128;
        public const int EntryId = 256;
        public const int IsMailItem = 512;
        public const int SMimeContentType = 1024;

        /// <summary>
        /// Combines all eleven flags into 2047; None, which is 0, selects nothing.
        /// </summary>
        public const int All = PreviewData | EvaultData | HtmlBody | TextBody | BodyFormat | EntryId | Categories |
                               SavedLocation | Addresses | IsMailItem | SMimeContentType;
    }
}
