/*
 * Document capability and flag keys, each built from the document. prefix plus the constant's own
 * name, so NoEdit becomes document.NoEdit. The class derives from NodeProperties, so any keys
 * declared there are reachable through it as well.
 */
namespace com.daltedor.contentlibrary
{
    public class DocumentProperties : NodeProperties
    {
        /// <summary>
        /// Every key below is concatenated from this prefix at compile time, so changing it changes
        /// all of them and any stored key values.
        /// </summary>
        public const string Prefix = "document.";
        public const string NoEdit = Prefix + "NoEdit";
        public const string NoCheckInOut = Prefix + "NoCheckInOut";
        public const string SupportsCheckInComments = Prefix + "SupportsCheckInComments";
        public const string OpenDocumentUrl = Prefix + "OpenDocumentUrl";
        public const string ForceOpenDocumentUrl = Prefix + "ForceOpenDocumentUrl";
        public const string OpenDocumentInBrowserUrl = Prefix + "OpenDocumentInBrowserUrl";
        public const string DeleteSingeVersionNotSupported = Prefix + "DeleteSingeVersionNotSupported";
        public const string DeleteAllEarlierVersionsSupported = Prefix + "DeleteAllEarlierVersionsSupported";
        public const string RestoreVersionNotSupported = Prefix + "RestoreVersionNotSupported";
        public const string NoPublish = Prefix + "NoPublish";
        public const string NoFileUpdate = Prefix + "NoFileUpdate";
        public const string IsDocumentLink = Prefix + "IsDocumentLink";
		public const string PreviousRenamedExtension = Prefix + "PreviousRenamedExtension";
		public const string IsUploadConflict = Prefix + "IsUploadConflict";
        public const string UnqiueId = Prefix + "UnqiueId";
        public const string IsLockedVirtually = Prefix + "IsLockedVirtually";
        public const string IsMailBoxItem = Prefix + "IsMailBoxItem";
    }
}
