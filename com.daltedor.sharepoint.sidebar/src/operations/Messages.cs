/*
 * Holds the user-facing strings for the sidebar operations as public static fields, which Eclipse
 * NLS fills from a properties bundle when the class is first used. Operations such as
 * NotifyingOperation read these fields directly, so no instance is ever created or needed.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using org.eclipse.core.runtime;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.operations
{
    [SourceFile("Messages.java")]
    public class Messages : NLS
    {
        /// <summary>
        /// Base name of the properties resource that NLS loads; the keys in that resource must
        /// match the field names below exactly, so renaming a field or a key without the other
        /// breaks that string.
        /// </summary>
        private const string BUNDLE_NAME =
            "com.daltedor.sharepoint.sidebar.operations.messages";

        public static string AttachOperationFailure;

        public static string NavigateAndSelectResolvingItems;

        /// <summary>
        /// Default failure dialog title, returned by NotifyingOperation.getFailureDialogTitle
        /// unless a subclass overrides that method.
        /// </summary>
        public static string NotifyingOperation_OperationFailed;

        public static string MicroBloggerManagerOperation_FailedToConnectToSocialServer;

        public static string UpdateStatusOperation_Failed;

        public static string PostCommentOperation_Failed;

        public static string PostCommentOperation_AddComment;

        public static string WriteMessageOperation_Failed;

        public static string PostToCommunityOperation_FailureReason;

        public static string PostToCommunityOperation_ServiceUnavailable;

        public static string Moderation;

        public static string CommentPending;

        public static string DeclareVirtualRecordName;

        public static string DeclareVirtualRecordOperationName;

        public static string DeclareVirtualRecordRunError;

        public static string DeclareVirtualRecordRunTitle;

        public static string DeleteViewAreYouSure;

        public static string DeleteViewCaption;

        public static string DeleteViewCurrent;

        public static string DeleteViewFailed;

        public static string DeleteViewSuccess;

        public static string ItemNotFoundMessage;

        public static string ProvideSitesFromSocialServerOperation;

        public static string SyncFavoritesWithMyLinksOperation;

        public static string SyncSitesWithMyLinksOperation;

        public static string SyncWithSocialServerOperation;

        [LineNumberTable(new byte[]
        {
            159,
            133,
            103,
            242,
            32
        })]
        static Messages()
        {
            // Runs once, before the first access to any field, so every string is filled by the
            // time an operation reads it; NLS matches fields to keys by reflection over this
            // class.
            NLS.initializeMessages(BUNDLE_NAME, ClassLiteral<Messages>.Value);
        }

        [LineNumberTable(new byte[]
        {
            159,
            132,
            66,
            137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Messages()
            : base()
        {
        }
    }
}
