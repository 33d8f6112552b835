/*
 * Lists recently shared files from chats, mail attachments and Fluid components. It queries
 * Microsoft Graph shared insights, then fetches each file's SharePoint list item in one batch.
 * Results are cached as XML in a persistent preference keyed by the class name, so only insights
 * that are new or whose share time changed are fetched again. getChildren reads the cache, merges
 * fresh results, saves the newest 100 and returns one page as shared-with-me documents.
 * GraphInsightItem wraps one insight JSON object and supplies the id and share data the merge
 * compares.
 */
using com.daltedor.configurations;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.sharepoint.services.microsoftgraph;
using System;
using System.Collections;
using System.Collections.Generic;
using MServices = com.daltedor.sharepoint.services.microsoftgraph.MicrosoftGraphServices;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace com.daltedor.contentlibrary.sharepoint
{
	/// <summary>
	/// One cached entry, written and read by XmlSerializer through its public fields. ListItem and
	/// Shared hold raw JSON text. DriveId is the cache key, and SharedDate is the raw
	/// sharedDateTime string used both to detect changes and to sort.
	/// </summary>
	[Serializable]
	public class SavedInsightItem
	{
		public string ListItem;
		public string Shared;
		public string SharedDate;
		public string DriveId;
	}

	internal class ChatsAndMeetingLibrary : SharedWithMeLibrary, ManageableItemCount {
		private static readonly string Prefkey = typeof(ChatsAndMeetingLibrary).Name;
		private static readonly XmlSerializer CacheSerializer = new XmlSerializer(typeof(SavedInsightItem[]));
		private readonly IPersistentPreferenceProvider _prefProvider;
		private readonly Object _clientId;

		public ChatsAndMeetingLibrary(SPSite parentSite, object ClientId, IPersistentPreferenceProvider prefProvider) : base(parentSite)
		{
			_prefProvider = prefProvider;
			_clientId = ClientId;
		}

		public override string getAccessUrl()
		{
			return String.Empty;
		}

		/// <summary>
		/// Returns null when nothing is stored, when the stored value is not a byte array, or when
		/// the XML cannot be deserialized, so a broken cache just starts empty.
		/// </summary>
		private SavedInsightItem[] getCacheFromPref()
		{
			Byte[] pref = _prefProvider.getSavedPref(Prefkey) as Byte[];
			if (pref == null)
				return null;
			using (MemoryStream ms = new MemoryStream(pref))
			using (XmlReader reader = XmlReader.Create(ms, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
			{
				try
				{
					return CacheSerializer.Deserialize(reader) as SavedInsightItem[];
				}
				catch (InvalidOperationException)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Replaces the whole cached array under the same key; getChildren passes it at most 100
		/// entries.
		/// </summary>
		private void saveCacheInPref(SavedInsightItem[] val)
		{
			Byte[] data;
			using (MemoryStream ms = new MemoryStream())
			{
				CacheSerializer.Serialize(ms, val);
				data = ms.ToArray();
			}
			_prefProvider.savePref(Prefkey, data);
		}

		public override ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
		{
			// https://technet.microsoft.com/en-us/office/dn600514.aspx
			// https://dev.outlook.com/Graph/docs/concepts/delve-concepts
			// Drive : https://docs.microsoft.com/en-us/graph/api/resources/drive?view=graph-rest-beta
			const string filter = "(contains(resourceVisualization/containerWebUrl, '/Microsoft Teams Chat Files') OR (lastShared/sharingType eq 'Attachment') OR (resourceVisualization/type eq 'Fluid')) AND (resourceReference/type eq 'microsoft.graph.driveItem')";
			// Keyed by DriveId, so a later assignment for the same id replaces the cached entry
			// instead of adding a duplicate.
			Dictionary<string, SavedInsightItem> mappedItems = new Dictionary<string, SavedInsightItem>();
			SavedInsightItem[] cacheItems = getCacheFromPref();
			if (cacheItems != null)
				foreach (SavedInsightItem cItem in cacheItems)
					mappedItems[cItem.DriveId] = cItem;
			// The tree view asks for the configured count; other views take 100, the same limit
			// the cache keeps.
			int pageSize = (args != null && "folder.TreeViewId" == args.getViewId()) ? NavigationConfiguration.ChatAndMeetingsCount.getInt() : 100;
			IDictionary<string, object> results = ExtJson.readJson(MServices.getSharedInsights(_clientId, filter, pageSize));
			// Keeps only insights that need a refresh: those whose id is not cached, or whose
			// sharedDateTime string differs from the cached one. Unchanged insights reuse the
			// stored list item.
			List<GraphInsightItem> sInsights = new List<GraphInsightItem>(Coll.ConvertAll(ExtJson.getArray(results, "value"), (object s) => new GraphInsightItem(s as IDictionary<string, object>))).FindAll(item => !mappedItems.ContainsKey(item.getId()) || mappedItems[item.getId()].SharedDate != item.getSharedDate());
			Connectivity.runBatchRequests(_clientId, Coll.toArray(sInsights), sItem => sItem.getId() + "/listitem?$select=sharepointIds,createdBy,fields,lastModifiedBy,contentType,webUrl&$expand=fields", (sItem, resp) =>
			{
				string errorCode = ExtJson.getString(resp, "error.code");
				// An ItemNotFound response is cached too, so the missing item is not requested
				// again until it is shared anew; it is skipped later when nodes are built. Other
				// errors store nothing, leaving any older entry in place, and the item is retried
				// on the next call.
				if (errorCode == null || CultureUtils.EqualsIgnoreCase(errorCode, "ItemNotFound"))
					mappedItems[sItem.getId()] = new SavedInsightItem() { ListItem = ExtJson.toJsonString(resp), Shared = ExtJson.toJsonString(sItem.getShared()), SharedDate = sItem.getSharedDate(), DriveId = sItem.getId() };
			});
			SavedInsightItem[] cacheArr = Coll.toArray(mappedItems.Values);
			// Descending string order of SharedDate, which puts the newest first when all
			// timestamps share one format.
			Array.Sort(cacheArr, (a, b) => b.SharedDate.CompareTo(a.SharedDate)); //Most recent

			// Saving before trimming to pageSize keeps up to 100 entries cached even when fewer
			// are shown: 130 entries and a page of 10 save 100 and show at most 10.
			if (cacheArr.Length > 100)
				Array.Resize(ref cacheArr, 100);
			saveCacheInPref(cacheArr);
			if (pageSize < cacheArr.Length)
				Array.Resize(ref cacheArr, pageSize);

			List<MSDriveItem> pItems = new List<MSDriveItem>();
			foreach (SavedInsightItem cItem in cacheArr)
			{
				IDictionary<string, object> list = ExtJson.readJson(cItem.ListItem);
				// Entries whose stored list item is an error, such as ItemNotFound, stay cached
				// but produce no node, so a page can hold fewer items than pageSize.
				if (ExtJson.getJsonObj(list, "error") != null)
					continue;
				pItems.Add(new MSDriveItem(list, ExtJson.readJson(cItem.Shared)));
			}

			ExtSearchItem[] processedItems = Array.ConvertAll(pItems.ToArray(), (MSDriveItem driveItem) => new ExtSearchItem(driveItem));
			return new AllChildren(Array.ConvertAll(processedItems, (ExtSearchItem ExtSearchItem) => new SharedWithMeDocument(this, ExtSearchItem)));
		}

		public override string getString(string propertyName)
		{
			switch (propertyName)
			{
				case "library.LibraryIcon": return "Chat";
				case "folder.TreeViewUseDefaultView":
				case "folder.IsDocumentsOnly":
				case "node.UrlBasedBreadCrumb": return bool.TrueString;
				default: return base.getString(propertyName);
			}
		}

		public override string getName()
		{
			return Properties.DisplayStrings.ChatsAndMeetingsDisplayName;
		}

		public NavigationConfiguration getCountPref() {
			return NavigationConfiguration.ChatAndMeetingsCount;
		}

		public int getMaxCount() {
			return NavigationConfiguration.ChatAndMeetingsCountMax.getInt();
		}
	}

	internal class GraphInsightItem
	{
		private readonly string _id;
		private readonly string _name;
		private readonly string _mediaType;
		private readonly string _webUrl;
		private readonly string _itemType;
		private readonly string _containerWebUrl;
		private readonly DateTime? _insightDate;
		private readonly IDictionary<string, object> _shared;

		public GraphInsightItem(IDictionary<string, object> v)
		{
			IDictionary<string, object> resViz = ExtJson.getJsonObj(v, "resourceVisualization");
			IDictionary<string, object> resRef = ExtJson.getJsonObj(v, "resourceReference");
			IDictionary<string, object> lastShared = ExtJson.getJsonObj(v, "lastShared");
			// Prefers the referenced drive item id and falls back to the insight's own id. This
			// value keys the cache and forms the batch request path.
			_id = ExtJson.getString(resRef, "id") ?? ExtJson.getString(v, "id");
			_name = ExtJson.getString(resViz, "title");
			_itemType = ExtJson.getString(resRef, "type");
			_mediaType = ExtJson.getString(resViz, "type");
			_webUrl = ExtJson.getString(resRef, "webUrl");
			string sharedDate = ExtJson.getString(lastShared, "sharedDateTime");
			if (CultureUtils.NotEmpty(sharedDate)) _insightDate = CultureUtils.InvParseDate(sharedDate);
			_shared = ExtJson.getJsonObj(v, "lastShared");
		}

		public String getId()
		{
			return this._id;
		}

		public IDictionary<string, object> getShared()
		{
			return _shared;
		}

		/// <summary>
		/// Read from the raw lastShared object rather than the parsed date, so change checks and
		/// sorting use the exact string the service returned.
		/// </summary>
		public String getSharedDate()
		{
			return ExtJson.getString(_shared, "sharedDateTime");
		}
	}
}
