/*
 * Represents a SharePoint list item for sharing, identified by its URL, which is stored under the
 * shared-item, id and url keys. Library and item ids are kept in fields and used to build REST
 * endpoints for the item. The owner and permissions URL start unset and are filled in by the
 * sharing manager when it reads the item's permissions, which also caches its results under the
 * PROP_ keys.
 */
using com.daltedor.utils;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.social;
using com.daltedor.social;
using com.daltedor.sharepoint.services;

namespace com.daltedor.contentlibrary.social
{
    /// <summary>Wrapper for sharepoint items like documents.</summary>
    public class SPSharedListEntry : SharedListEntry
    {
        public const string PROP_SHARED_ITEM_ID = "PROP_SHARED_ITEM_ID";

		public const string PROP_SHARINGS = "PROP_SHARINGS";
		public const string PROP_EVERYONE = "PROP_EVERYONE";
		public const string PROP_OWNER = "PROP_OWNER";
		public const string PROP_CAN_SHARE = "PROP_CAN_SHARE";
		public const string PROP_CAN_REMOVE_SHARE = "PROP_CAN_REMOVE_SHARE";
		public const string PROP_PERM_URL = "PROP_PERM_URL";
		public const string PROP_CAN_SEND_INVITE = "PROP_CAN_SEND_INVITE";
		public const string PROP_CAN_ASSIGN_ROLES = "PROP_CAN_ASSIGN_ROLES";
		public const string PROP_ALLOW_EXTERNAL_EMAILS = "PROP_ALLOW_EXTERNAL_EMAILS";
        public const string PROP_MORETHANCANBESHOWN = "PROP_MORETHANCANBESHOWN";
		public const string PROP_ALLOW_ACCESS_REQUEST = "PROP_ALLOW_ACCESS_REQUEST";

		private string _permissionsUrl;
		private ISharingAssignment _owner;


		internal SPSharedListEntry(ContentNode node) : this(node.getUrl(), node.getLibrary().getId(), node.getId())
		{
		}

		internal SPSharedListEntry(string url, string libraryId, string itemId)
		{
			// The library id is stored in the form ExtJson.toJsonGuid gives and the item id as
			// passed; both feed getEndpoint and getItemEndpoint.
			_libraryId = ExtJson.toJsonGuid(libraryId);
			_itemId = itemId;

			addProperty(PROP_SHARED_ITEM_ID, url);
			// Using the URL as id makes Equals and GetHashCode treat entries with the same URL as
			// the same item.
			addProperty("id", url);
			addProperty("url", url);
		}

		public UriQueryBuilder getEndpoint() {
			// Formats the two ids into the Lists(...) and GetItemById(...) segments under
			// /_api/web.
			return new UriQueryBuilder("/_api/web").addPathSegment("Lists('{0}')", getLibraryId()).addPathSegment("GetItemById('{0}')", getItemId());
		}

		public string getLibraryId() { return _libraryId; }
		private string _libraryId;
		
		public string getItemId() { return _itemId; }
        private string _itemId;

		public override string getPermissionsUrl()
		{
			return _permissionsUrl;
		}

		public void setPermissionsUrl(string permUrl)
		{
			this._permissionsUrl = permUrl;
		}

		public override ISharingAssignment getOwner()
		{
			return _owner;
		}

		public void setOwner(ISharingAssignment owner) {
			this._owner = owner;
		}
		
		public UriQueryBuilder getItemEndpoint()
		{
			return LibraryRestExt.getItemEndpoint(_libraryId, _itemId);
		}
    }
}
