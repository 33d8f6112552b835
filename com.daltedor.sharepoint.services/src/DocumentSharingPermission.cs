using System;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// One principal a document is shared with, with its access level.
    /// </summary>
    public class DocumentSharingPermission
    {
        /// <summary>
        /// Values stay below 8, since callers group permissions by access in 8 slots.
        /// </summary>
        public enum AccessEnum
        {
            None = 0,
            Read = 1,
            Edit = 2,
            Owner = 3,
            Contribute = Edit,
            Full = 5,
            Custom = 6
        }

        public enum IdTypeEnum
        {
            FormsRole,
            SamlProvider,
            Manager,
            AzureAd,
            ActiveDirectoryId,
            SystemAccountId
        }

        public DocumentSharingPermission(string id, IdTypeEnum idType, AccessEnum access, bool isExternal)
        {
            Id = id;
            IdType = idType;
            Access = access;
            IsExternal = isExternal;
        }

        public string Id { get; private set; }

        public IdTypeEnum IdType { get; private set; }

        public AccessEnum Access { get; private set; }

        public bool IsExternal { get; private set; }

        public string DisplayName { get; set; }

        public string CustomAccessLevel { get; set; }

        /// <summary>
        /// The DocumentSharing role for an access level; levels the service has no role for
        /// (Custom) map to None.
        /// </summary>
        public static SharingRole GetRole(AccessEnum access)
        {
            switch (access)
            {
                case AccessEnum.Read:
                    return SharingRole.View;
                case AccessEnum.Edit:
                    return SharingRole.Edit;
                case AccessEnum.Owner:
                case AccessEnum.Full:
                    return SharingRole.Owner;
                default:
                    return SharingRole.None;
            }
        }

        public static AccessEnum GetAccess(SharingRole role)
        {
            switch (role)
            {
                case SharingRole.View:
                    return AccessEnum.Read;
                case SharingRole.Edit:
                    return AccessEnum.Edit;
                case SharingRole.Owner:
                    return AccessEnum.Owner;
                default:
                    return AccessEnum.None;
            }
        }

        public static SharingIdentityType GetIdentityType(IdTypeEnum idType)
        {
            return (SharingIdentityType)Enum.Parse(typeof(SharingIdentityType), idType.ToString());
        }

        public static IdTypeEnum GetIdType(SharingIdentityType identityType)
        {
            return (IdTypeEnum)Enum.Parse(typeof(IdTypeEnum), identityType.ToString());
        }
    }
}
