/*
 * Reads a person-or-group field from the item's stored column, splitting a separator-joined string
 * into account names and wrapping each as a user info tied to the item's site.
 */
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using VFMetadataItem = com.daltedor.contentlibrary.sharepoint.Metadata.VFMetadataItem;
using com.daltedor.contentlibrary.syncOffline.storage;

namespace com.daltedor.contentlibrary.fileSystem.Metadata
{
    class FsPersonOrGroupValue : SPPersonOrGroupValue
    {
        internal FsPersonOrGroupValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl) { }

        public override string[] getUserNames()
        {
            string dbValue = _impl.getStringValue(SchemaSQLHelper.getQueryColumnName(this.FieldDefinition));
            // A null column becomes one empty name, not an empty array, and empty entries between
            // separators are kept.
            return (dbValue ?? string.Empty).Split(new string[] { Separator }, System.StringSplitOptions.None);
        }

        public override UserInfo[] getPrincipals()
        {
            List<UserInfo> infos = new List<UserInfo>();
            string userName;
            // One FsUserInfo per name, in stored order.
            foreach (var sAccount in getUserNames())
            {
                userName = sAccount;
                infos.Add(new FsUserInfo(_impl.getContentNode().getSite(), userName));
            }

            return infos.ToArray();
        }
    }

}
