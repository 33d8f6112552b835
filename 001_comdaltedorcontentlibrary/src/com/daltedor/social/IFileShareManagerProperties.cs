using com.daltedor.utils;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.api.file;
using com.daltedor.contentlibrary.configuration;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.parameters.clientparams;
using com.daltedor.contentlibrary.utils.async;
using com.daltedor.contentlibrary.client;


namespace com.daltedor.social
{
    public class IFileShareManagerProperties
    {
        /// <summary>
        /// Every key starts with Prefix; keep that the case for any key added here.
        /// </summary>
        public const string Prefix = "file.share.manager.";
        public const string CanSendInvitation = "file.share.manager.CanSendInvitation";
        public const string CanDisableSendInvitation = "file.share.manager.CanDisableSendInvitation";
        public const string SupportsPermissionsUrl = "file.share.manager.SupportsPermissionsUrl";
    }
}
