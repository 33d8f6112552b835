/*
 * String constants naming the mail header columns that mappings and views use as keys. They hold
 * only names and have no behaviour. Because header lookups in MailHeaderMappingList trim and
 * ignore case, the spelling of each value matters but its letter case does not.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.mail
{
    public class MailHeaders : java.lang.Object
    {
        [LineNumberTable(5)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailHeaders()
        {
        }

        public const string FROM_COLUMN = "From";

        public const string TO_COLUMN = "To";

        public const string SUBJECT_COLUMN = "Subject";

        /// <summary>
        /// This key is kept separate from SUBJECT_COLUMN, so the two are looked up independently.
        /// </summary>
        public const string ORIGINAL_SUBJECT_COLUMN = "OriginalSubject";

        public const string CC_COLUMN = "CC";

        public const string DATE_COLUMN = "Date";

        public const string BCC_COLUMN = "Bcc";

        public const string RECEIVED_COLUMN = "Received";

        /// <summary>
        /// Several names contain hyphens, so code that builds identifiers from these values must
        /// handle that character.
        /// </summary>
        public const string REPLYTO_COLUMN = "Reply-To";

        public const string REFERENCES_COLUMN = "References";

        public const string INREPLYTO_COLUMN = "In-Reply-To";

        /// <summary>
        /// MailHeaderMappingList.getAttachmentsMapping passes this same text as a literal, so
        /// changing it here alone would break the attachment lookup.
        /// </summary>
        public const string HASATTACHMENT_COLUMN = "Attachments";

        public const string FROMTYPE_COLUMN = "FromType";

        public const string IMPORTANCE_COLUMN = "Importance";

        public const string PRIORITY_COLUMN = "Priority";

        public const string SENSITIVITY_COLUMN = "Sensitivity";

        public const string BODY_COLUMN = "Body";

        public const string RTF_COLUMN = "RTF";

        public const string HTML_COLUMN = "HTML";

        /// <summary>
        /// Matching this key needs the exact hyphen placement, although case is ignored.
        /// </summary>
        public const string LASTMODIFICATIONTIME_COLUMN = "Last-Modification-Time";

        public const string CATEGORIES_COLUMN = "Categories";

        public const string CONVERSATION_ID_COLUMN = "Conversation-Id";

        public const string CONVERSATION_INDEX_COLUMN = "Conversation-Index";

        public const string CONVERSATION_TOPIC_COLUMN = "Conversation-Topic";

        public const string MESSAGEID_COLUMN = "Message-ID";

        /// <summary>
        /// Same hyphenated form as the other multi-word keys here.
        /// </summary>
        public const string SAVED_SHAREPOINT_LOCATION_COLUMN = "Saved-SharePoint-Location";

        public const string MAIL_PREVIEW_DATA_COLUMN = "MailPreviewData";

        public const string MESSAGE_CLASS_COLUMN = "MessageClass";

        public const string SENT_ON_COLUMN = "Sent";

        /// <summary>
        /// Used as a key like the others; the name is kept as it stands.
        /// </summary>
        public const string EVAULT_DOWNLOAD_URL_COLUMN = "EvaultDownloadUrl";
    }
}
