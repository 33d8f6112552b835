/*
 * Defines a fixed set of public string constants naming the header and property columns of a mail
 * entry; the class has no state and no methods, so callers use these values directly as column
 * keys.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.daltedor.common.win32.mapi
{
    /// <summary>
    /// This class produces token strings that represent standard descriptions of the message headers and message
    /// properties of a MailEntry.
    /// </summary>
    public class MailHeaders : object
    {
        #region Constants
        /// <summary>
        /// These are const fields, so the compiler copies each string into every assembly that
        /// references it, and changing a value here requires rebuilding those callers too.
        /// </summary>
        public const string FROM_COLUMN = "From";

        public const string TO_COLUMN = "To";

        public const string SUBJECT_COLUMN = "Subject";

        public const string ORIGINAL_SUBJECT_COLUMN = "OriginalSubject";

        public const string CC_COLUMN = "CC";

        public const string DATE_COLUMN = "Date";

        public const string BCC_COLUMN = "Bcc";

        public const string RECEIVED_COLUMN = "Received";

        /// <summary>
        /// Columns named after message headers, like this one, keep hyphenated spellings, while
        /// property columns use single words.
        /// </summary>
        public const string REPLYTO_COLUMN = "Reply-To";

        public const string REFERENCES_COLUMN = "References";

        public const string INREPLYTO_COLUMN = "In-Reply-To";

        /// <summary>
        /// The key is "Attachments" rather than a name matching the constant, so any lookup by
        /// string must use this value.
        /// </summary>
        public const string HASATTACHMENT_COLUMN = "Attachments";

        public const string FROMTYPE_COLUMN = "FromType";

        public const string IMPORTANCE_COLUMN = "Importance";

        public const string PRIORITY_COLUMN = "Priority";

        public const string SENSITIVITY_COLUMN = "Sensitivity";

        /// <summary>
        /// Body, RTF and HTML are three separate column keys rather than one shared body column.
        /// </summary>
        public const string BODY_COLUMN = "Body";

        public const string RTF_COLUMN = "RTF";

        public const string HTML_COLUMN = "HTML";

        public const string LASTMODIFICATIONTIME_COLUMN = "Last-Modification-Time";

        public const string CATEGORIES_COLUMN = "Categories";

        public const string CONVERSATION_ID_COLUMN = "Conversation-Id";

        public const string CONVERSATION_INDEX_COLUMN = "Conversation-Index";

        public const string CONVERSATION_TOPIC_COLUMN = "Conversation-Topic";

        public const string MESSAGEID_COLUMN = "Message-ID";

        public const string SAVED_SHAREPOINT_LOCATION_COLUMN = "Saved-SharePoint-Location";

        public const string MAIL_PREVIEW_DATA_COLUMN = "MailPreviewData";

        public const string MESSAGE_CLASS_COLUMN = "MessageClass";

        public const string EVAULT_DOWNLOAD_URL_COLUMN = "EvaultDownloadUrl";
        #endregion
    }
}
