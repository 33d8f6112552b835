using com.daltedor.utils;
using Daltedor.Harmony.SpinMoudle.Bridge;
using Redemption;

namespace Daltedor.Harmony.SpinMoudle.OutlookRules
{
    public partial class FolderTracker
    {
        public partial class FollowedFolder
        {
            /// <summary>
            /// Follows a mailbox folder bound (by its web view URL) to a SharePoint location. A
            /// "NoFavorite" mark left on the URL by an earlier run is kept as the current state.
            /// </summary>
            public FollowedFolder(FolderTracker owner, RDOFolder folder)
            {
                _owner = owner;
                _folder = folder;
                _folderItems = folder.Items;
                _itemAdd = OnItemAdd;
                TargetAddress = folder.WebViewURL;
                FullName = OutlookFoldersBridge.GetFullName(folder);
                EntryId = folder.EntryID;
                StoreId = folder.Store.EntryID;
                _noFavorite = UriQueryBuilder.getParamValue(TargetAddress, NoFavoriteKey).IsTrue();
            }
        }
    }
}
