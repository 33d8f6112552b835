/*
 * Turns Microsoft Graph JSON into immutable drive item records and serves a cached list of the
 * user's recent items. MSDriveItem accepts two JSON shapes: a driveItem object, or a list item
 * whose column values sit under "fields" plus a separate shared-info object.
 * RecentLocationsManager reads the recent-items feed and hands each entry's "remoteItem" object to
 * the first constructor. It keeps the parsed array in a field shared across calls, so the network
 * is hit only on the first call or when refresh is requested.
 */
using System;
using System.Collections.Generic;
using com.daltedor.utils;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.contentlibrary;

namespace com.daltedor.social {
	/// <summary>
	/// Every field is readonly and set once in a constructor, so an instance never changes after
	/// parsing.
	/// </summary>
	public class MSDriveItem : IRecentLocation, IOData {
		private readonly string
			_id;
		private readonly string _uniqueId;
		private readonly string
			_name;
		private readonly long _size;
		private readonly string
			_libId;
		private readonly string
			_url;
		private readonly DateTime _lastModified;
		private readonly string
			_modifiedBy;
		private readonly DateTime _created;
		private readonly string
			_createdBy;
		private readonly DateTime _sharedDate;
		private readonly string
			_sharedBy;
		private readonly string
			_siteUrl;
		private readonly string
			_webUrl;
		private readonly string
			_webDavUrl;
		private readonly bool _isFile;

		/// <summary>
		/// Reads a Graph driveItem object; nested values are requested with dotted keys such as
		/// "createdBy.user.displayName" passed to ExtJson.getString, and dates go through
		/// CultureUtils.ParseJsonDate.
		/// </summary>
		public MSDriveItem(IDictionary<string, object> jo) {
			_id =
				ExtJson.getString(jo, "id");
			_name =
				ExtJson.getString(jo, "name");
			_size =
				ExtJson.getLong(jo, "size");
			_created =
				CultureUtils.ParseJsonDate(ExtJson.getString(
					jo, "createdDateTime"));
			_createdBy =
				ExtJson.getString(
					jo, "createdBy.user.displayName"
				);
			_lastModified =
				CultureUtils.ParseJsonDate(ExtJson.getString(
					jo, "lastModifiedDateTime"
				));
			_modifiedBy =
				ExtJson.getString(
					jo,
					"lastModifiedBy.user.displayName"
				);
			_sharedDate =
				CultureUtils.ParseJsonDate(ExtJson.getString(
					jo, "shared.sharedDateTime"));
			_sharedBy =
				ExtJson.getString(jo,
					"shared.sharedBy.user.displayName"
				);
			_webUrl =
				ExtJson.getString(jo, "webUrl");
			_webDavUrl =
				ExtJson.getString(jo, "webDavUrl");
			// Prefers the WebDAV URL and falls back to webUrl when CultureUtils.NotEmpty rejects
			// it; for example, an empty webDavUrl with a set webUrl gives _url equal to webUrl.
			_url = CultureUtils.NotEmpty(_webDavUrl)
				? _webDavUrl
				: _webUrl;
			_siteUrl =
				ExtJson.getString(jo,
					"sharepointIds.siteUrl");
			_libId =
				ExtJson.getString(jo,
					"sharepointIds.listId");
			_uniqueId =
				ExtJson.getString(jo,
					"sharepointIds.listItemUniqueId"
				);
			// True only when the JSON carries a "file" object, so a folder entry without one
			// yields false.
			_isFile = ExtJson.getJsonObj(jo, "file") != null;
		}

		/// <summary>
		/// Builds from a list item plus a separate shared object, where name, size and dates come
		/// from the item's "fields" map while people, URLs and SharePoint IDs come from the item
		/// itself.
		/// </summary>
		public MSDriveItem(IDictionary<string, object> listItem, IDictionary<string, object> shared) {
			IDictionary<string, object> fields =
				ExtJson.getJsonObj(listItem, "fields");
			// Takes the item's own "id" first and falls back to the one under "fields" when the
			// first lookup returns null.
			_id =
				ExtJson.getString(listItem, "id") ??
				ExtJson.getString(fields, "id");
			_name =
				ExtJson.getString(fields,
					"FileLeafRef");
			// Size comes from the FileSizeDisplay text parsed as a long, not from a numeric JSON
			// value.
			_size =
				CultureUtils.InvParseLong(
					ExtJson.getString(fields,
						"FileSizeDisplay"));
			_created =
				CultureUtils.ParseJsonDate(ExtJson.getString(
					fields, "Created"));
			_createdBy =
				ExtJson.getString(
					listItem,
					"createdBy.user.displayName");
			_lastModified =
				CultureUtils.ParseJsonDate(ExtJson.getString(
					fields, "Modified"));
			_modifiedBy =
				ExtJson.getString(
					listItem,
					"lastModifiedBy.user.displayName"
				);
			// Share details are read from the separate shared object with paths relative to it,
			// unlike the first constructor's "shared."-prefixed paths.
			_sharedBy =
				ExtJson.getString(shared,
					"sharedBy.displayName");
			_sharedDate =
				CultureUtils.ParseJsonDate(ExtJson.getString(
					shared, "sharedDateTime"));
			_webUrl =
				ExtJson.getString(listItem,
					"webUrl");
			_webDavUrl =
				ExtJson.getString(listItem,
					"webDavUrl");
			_url = CultureUtils.NotEmpty(_webDavUrl)
				? _webDavUrl
				: _webUrl;
			_siteUrl =
				ExtJson.getString(listItem,
					"sharepointIds.siteUrl");
			_libId =
				ExtJson.getString(listItem,
					"sharepointIds.listId");
			_uniqueId =
				ExtJson.getString(listItem,
					"sharepointIds.listItemUniqueId"
				);
			// This shape has no "file" marker to test, so it is always treated as a file.
			_isFile = true;
		}

		#region IRecentLocation Members

		public string getId() {
			return _id;
		}

		public string getUniqueId() {
			return _uniqueId;
		}

		public string getName() {
			return _name;
		}

		public long getSize() {
			return _size;
		}

		public string getUrl() {
			return _url;
		}

		/// <summary>
		/// Returns the DateTime boxed as object, so callers must cast it back.
		/// </summary>
		public object getLastModified() {
			return _lastModified;
		}

		public string getWebUrl() {
			return _webUrl;
		}

		public string getWebDavUrl() {
			return _webDavUrl;
		}

		public string getSiteUrl() {
			return _siteUrl;
		}

		public string getLibraryId() {
			return _libId;
		}

		#endregion IRecentLocation Members

		public override string ToString() {
			return _name;
		}

		public string getModifiedBy() {
			return _modifiedBy;
		}

		public object getCretaed() {
			return _created;
		}

		public string getCretaedBy() {
			return _createdBy;
		}

		public object getSharedDate() {
			return _sharedDate;
		}

		public string getSharedBy() {
			return _sharedBy;
		}

		public bool isFile() {
			return _isFile;
		}
	}

	/// <summary>
	/// Caches the parsed recent items per manager instance.
	/// </summary>
	internal class RecentLocationsManager
		: GraphODataManager, IRecentLocationsManager {
		/// <summary>
		/// Volatile so that an array published by one thread is visible to the others; nothing
		/// locks the fetch, so concurrent first calls may each read the feed.
		/// </summary>
		private volatile IRecentLocation[]
			_recentLocations;
		private const string OdataTypeDriveItem =
			"#microsoft.graph.driveItem";

		internal RecentLocationsManager(contentlibrary.sharepoint.SPSite site) : base(site) {
		}

		/// <summary>
		/// Fetches on the first call or when refresh is true, otherwise returns the cached array;
		/// each feed entry is parsed from its "remoteItem" object, then the results are
		/// materialized into an array.
		/// </summary>
		public IRecentLocation[]
			getRecentLocations(bool refresh) {
			if (_recentLocations ==
				null || refresh) {
				_recentLocations =
					MicrosoftGraphServices
						.ParseFeed(
							MicrosoftGraphServices
								.ReadFeed(
									MicrosoftGraphServices
										.getRecentItems(
											ClientId
										),
									"application/json, text/plain, */*"
								),
							new Functor<IDictionary<string, object>, MSDriveItem>((jo) =>
								new MSDriveItem(
									(IDictionary<
										string, object>)
									ExtJson
										.getJsonObj(
											jo,
											"remoteItem"
										)
								))).ToArray();
			}
			return _recentLocations;
		}
	}
}
