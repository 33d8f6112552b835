/*
 * Holds the mail feature's user-visible texts as public static string fields, which the Eclipse
 * NLS loader fills from a properties bundle when the class is first used. Callers either read a
 * field directly or look one up by name through getMailMessagesString. That method reflects over
 * this class's fields and takes a default value for when no text is found.
 * getVisibleColumnDisplayName builds on that lookup to turn a mail header key into a localized
 * column caption, so a new header caption needs both a field here and a matching bundle key.
 */
using System;
using java.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.mail
{
    /// <summary>
    /// Extends NLS only to use its initializeMessages loader; every message is static, and the
    /// private constructor keeps the class from being instantiated.
    /// </summary>
    public class MailMessages : NLS
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.mail.mail";

        /// <summary>
        /// Each field name must equal a key in the bundle, since NLS matches them by name; these
        /// null initializers run before the static constructor, which then overwrites them.
        /// </summary>
        public static string AttachmentNotFound2 = null;

        public static string ConfigureLocation = null;

        public static string InaccessibleMailLocation = null;

        public static string InaccessibleAttachmentLocationEmbedded = null;

        public static string InaccessibleMessageLocationEmbedded = null;

        /// <summary>
        /// Fields marked Obsolete are still filled by NLS like the rest; the attributes only make
        /// compilers warn at each use.
        /// </summary>
        [Obsolete]
        [Deprecated]
        public static string InternalError = null;

        [Obsolete]
        [Deprecated]
        public static string Attachments1 = null;

        [Obsolete]
        [Deprecated]
        public static string Attachments2 = null;

        [Obsolete]
        [Deprecated]
        public static string ProductName = null;

        [Obsolete]
        [Deprecated]
        public static string SentNotSavedEmail = null;

        [Obsolete]
        [Deprecated]
        public static string EmailProcessingFailed = null;

        public static string SavingEmailToSharePoint = null;

        public static string SavingAttachmentsToSharePoint = null;

        public static string AskToContinueOnFailedAttachements = null;

        public static string WarnFailedLastAttachements = null;

        public static string ReplaceAttachmentTitle = null;

        public static string StartUploadAttachmentsTask = null;

        public static string SubjectNoSubject = null;

        public static string WarnFailedAttachements = null;

        public static string ErrorSavingEmailTitle = null;

        public static string ErrorSavingEmailReason = null;

        public static string GenericTargetLocation = null;

        public static string ProcessingLinks = null;

        public static string MailPreviewDataNotFound = null;

        public static string CreateMailPreview = null;

        public static string CannotCreatePreviewMessage = null;

        public static string UploadOfflineMsgError = null;

        /// <summary>
        /// The ColumnDisplayName fields are also read by name through getVisibleColumnDisplayName,
        /// so each suffix must be a header key with its hyphens removed.
        /// </summary>
        public static string ColumnDisplayNameSent = null;

        public static string ColumnDisplayNameFrom = null;

        public static string ColumnDisplayNameTo = null;

        public static string ColumnDisplayNameSubject = null;

        public static string ColumnDisplayNameCC = null;

        public static string ColumnDisplayNameDate = null;

        public static string ColumnDisplayNameBcc = null;

        public static string ColumnDisplayNameReceived = null;

        public static string ColumnDisplayNameReplyTo = null;

        public static string ColumnDisplayNameInReplyTo = null;

        public static string ColumnDisplayNameReferences = null;

        public static string ColumnDisplayNameAttachments = null;

        public static string ColumnDisplayNameFromType = null;

        public static string ColumnDisplayNameImportance = null;

        public static string ColumnDisplayNamePriority = null;

        public static string ColumnDisplayNameSensitivity = null;

        public static string ColumnDisplayNameBody = null;

        public static string ColumnDisplayNameRTF = null;

        public static string ColumnDisplayNameHTML = null;

        public static string ColumnDisplayNameLastModificationTime = null;

        public static string ColumnDisplayNameCategories = null;

        public static string ColumnDisplayNameConversationId = null;

        public static string ColumnDisplayNameConversationIndex = null;

        public static string ColumnDisplayNameConversationTopic = null;

        public static string ColumnDisplayNameMessageID = null;

        public static string ColumnDisplayNameMessageClass = null;

        public static string ColumnDisplayNameSavedSharePointLocation = null;

        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [LineNumberTable(22)]
        public static string getVisibleColumnDisplayName(string key)
        {
            // Every hyphen is removed before the prefix is added: key "In-Reply-To" becomes field
            // name "ColumnDisplayNameInReplyTo". The unchanged key is passed as the default value
            // for when no such field is found.
            return MailMessages.getMailMessagesString(new StringBuilder("ColumnDisplayName").append(java.lang.String.instancehelper_replace(key, "-", "")).toString(), key);
        }

        [LineNumberTable(27)]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        public static string getMailMessagesString(string fieldName, string defVal)
        {
            // Looks the field up by name on this class through a reflection helper. Because this
            // is a static method of the class, the static constructor has already loaded the
            // bundle by the time the field is read.
            return JTextUtil.getPublicStaticFieldStringValue((Class)ikvm.@internal.ClassLiteral<MailMessages>.Value, fieldName, defVal);
        }

        [LineNumberTable(new byte[]
        {
            159, 138, 103, 242, 56
        })]
        static MailMessages()
        {
            // Runs once before the first use of the class; C# runs it after the field
            // initializers, so the null assignments cannot erase the loaded texts.
            NLS.initializeMessages(BUNDLE_NAME, (Class)ikvm.@internal.ClassLiteral<MailMessages>.Value);
        }

        [Modifiers(Modifiers.Private)]
        [LineNumberTable(13)]
        private MailMessages()
        {
        }

        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [LineNumberTable(new byte[]
        {
            159, 134, 66, 106, 105, 105, 105, 105,
            105, 105, 137, 105, 106, 106, 106, 106,
            106, 106, 106, 106, 106, 106, 106, 106,
            106, 106, 106, 106, 106, 106, 106, 106,
            106, 106, 106, 106, 106, 136
        })]
        private static void fakeUse()
        {
            object unused = new string[]
            {
                MailMessages.ErrorSavingEmailTitle,
                MailMessages.InternalError,
                MailMessages.Attachments1,
                MailMessages.Attachments2,
                MailMessages.ProductName,
                MailMessages.SentNotSavedEmail,
                MailMessages.EmailProcessingFailed,
                MailMessages.ColumnDisplayNameSent,
                MailMessages.ColumnDisplayNameFrom,
                MailMessages.ColumnDisplayNameTo,
                MailMessages.ColumnDisplayNameSubject,
                MailMessages.ColumnDisplayNameCC,
                MailMessages.ColumnDisplayNameDate,
                MailMessages.ColumnDisplayNameBcc,
                MailMessages.ColumnDisplayNameReceived,
                MailMessages.ColumnDisplayNameReplyTo,
                MailMessages.ColumnDisplayNameInReplyTo,
                MailMessages.ColumnDisplayNameReferences,
                MailMessages.ColumnDisplayNameAttachments,
                MailMessages.ColumnDisplayNameFromType,
                MailMessages.ColumnDisplayNameImportance,
                MailMessages.ColumnDisplayNamePriority,
                MailMessages.ColumnDisplayNameSensitivity,
                MailMessages.ColumnDisplayNameBody,
                MailMessages.ColumnDisplayNameRTF,
                MailMessages.ColumnDisplayNameHTML,
                MailMessages.ColumnDisplayNameLastModificationTime,
                MailMessages.ColumnDisplayNameCategories,
                MailMessages.ColumnDisplayNameConversationId,
                MailMessages.ColumnDisplayNameConversationIndex,
                MailMessages.ColumnDisplayNameConversationTopic,
                MailMessages.ColumnDisplayNameMessageID,
                MailMessages.ColumnDisplayNameMessageClass,
                MailMessages.ColumnDisplayNameSavedSharePointLocation
            };
        }
    }
}
