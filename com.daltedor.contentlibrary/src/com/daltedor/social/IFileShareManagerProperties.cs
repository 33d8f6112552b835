/*
 * Only string constants: a key prefix and three full keys, each spelled out as Prefix followed by
 * the property name.
 */
using com.daltedor.utils;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;


namespace com.daltedor.social
{
    public class IFileShareManagerProperties
    {
        public const string Prefix = "file.share.manager.";
        public const string CanSendInvitation = "file.share.manager.CanSendInvitation";
        public const string CanDisableSendInvitation = "file.share.manager.CanDisableSendInvitation";
        public const string SupportsPermissionsUrl = "file.share.manager.SupportsPermissionsUrl";
    }
}
