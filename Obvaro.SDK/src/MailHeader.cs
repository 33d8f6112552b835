namespace Obvaro.SDK
{
    /// <summary>
    /// This class contain keys for addtional headers for the mail type
    /// </summary>
    public class MailHeader
    {
        /// <summary>
        /// Email sender
        /// </summary>
        public const string FROM = "From";

        /// <summary>
        /// Email recipients
        /// </summary>
        public const string TO = "To";

        /// <summary>
        /// Email subject (no headers for historical reasons)
        /// </summary>
        public const string SUBJECT = "Subject";

        /// <summary>
        /// Email original subject
        /// </summary>
        public const string ORIGINAL_SUBJECT = "OriginalSubject";

        /// <summary>
        /// Email recipients (carbon copies)
        /// </summary>
        public const string CC = "CC";

        /// <summary>
        /// Date associated with the message (no headers for historical
        /// reasons)
        /// </summary>
        public const string DATE = "Date";

        /// <summary>
        /// Email recipients (blind carbon copies)
        /// </summary>
        public const string BCC = "Bcc";

        /// <summary>
        /// Time a message is received (no headers for historical reasons)
        /// </summary>
        public const string RECEIVED = "Received";

        /// <summary>
        /// Reply to address for email
        /// </summary>
        public const string REPLY_TO = "Reply-To";

        /// <summary>
        /// Identifiers that identify references of the message
        /// </summary>
        public const string REFERENCES = "References";

        /// <summary>
        /// Identifies a chain of messages for which this message is a part
        /// of
        /// </summary>
        public const string IN_REPLY_TO = "In-Reply-To";
        
        /// <summary>
        /// If the message has attachments - Yes or No (or Unknown in case
        /// the status isn't determinatable)
        /// </summary>
        public const string HAS_ATTACHMENT = "Attachments";

        /// <summary>
        /// The type of the sender
        /// </summary>
        public const string FROM_TYPE = "FromType";

        /// <summary>
        /// The Importance of the message
        /// </summary>
        public const string IMPORTANCE = "Importance";

        /// <summary>
        /// The Priority of the message
        /// </summary>
        public const string PRIORITY = "Priority";
        
        /// <summary>
        /// The Sensitivity of the message
        /// </summary>
        public const string SENSITIVITY = "Sensitivity";
        
        /// <summary>
        /// The plain-text body of the message
        /// </summary>
        public const string BODY = "Body";
        
        /// <summary>
        /// The RTF body of the message
        /// </summary>
        public const string RTF = "RTF";
        
        /// <summary>
        /// The HTML body of the message
        /// </summary>
        public const string HTML = "HTML";

        /// <summary>
        /// The most recent time the information about this email has been
        /// added
        /// </summary>
        public const string LAST_MODIFICATION_TIME = "Last-Modification-Time";

        /// <summary>
        /// List of categories (separated by ';')
        /// </summary>
        public const string CATEGORIES = "Categories";

        /// <summary>
        /// This property is used to group the messages.
        /// for messages in the inbox folder: email address of the
        /// conversation originator + '/' + ConversationTopic.
        /// for messages in the other folders: conversation topic
        /// </summary>
        public const string CONVERSATION_ID = "Conversation-Id";

        /// <summary>
        /// For email in the inbox folder, Outlook retrieves a GUID hash stored
        /// in the message header (PR_CONVERSATION_INDEX). This hash value
        /// identifies each message in a conversation by the time line for
        /// when the message was created.
        /// For email in other folders, Outlook simply uses the subject line;
        /// this is why you have the problem of why conversations collate
        /// email in the Inbox, but not in other folders like Sent Items
        /// </summary>
        public const string CONVERSATION_INDEX = "Conversation-Index";

        /// <summary>
        /// Normalized subject of the message
        /// </summary>
        public const string CONVERSATION_TOPIC = "Conversation-Topic";

        /// <summary>
        /// The message identifier.
        /// Every message should have a unique identifier.
        /// The value of the message identifier depends on the server and
        /// client software involved in creating, sending, and receiving it.
        /// </summary>
        public const string MESSAGE_ID = "Message-ID";

        /// <summary>
        /// The file location the email body was saved in SP as.
        /// </summary>
        public const string SAVED_SHAREPOINT_LOCATION = "Saved-SharePoint-Location";

        /// <summary>
        /// The message preview data.
        /// </summary>
        public const string MAIL_PREVIEW_DATA = "MailPreviewData";

        /// <summary>
        /// The class name of the added interface this mail message implements.
        /// e.g. IPost, IMessage, ITask, IAppointment, IContact, IIntuitTransaction, IDistributionList
        /// </summary>
        public const string MESSAGE_CLASS = "MessageClass";
        
        /// <summary>
        /// This header exists if the client would like to perform topic collage action on this document.
        /// The value of the header must be an array of topics or a string of topics delimited by a ';'.
        /// </summary>
        public const string COLLAGE_TOPICS = "Topics";
    }
}
