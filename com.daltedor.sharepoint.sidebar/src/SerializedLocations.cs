/*
 * Keeps, for each folder that recently used locations point to, a Base64 string describing that
 * folder plus whether its library allows uploads, and persists the list through the configuration
 * provider under this class's full name. The singleton loads the saved list at start-up and
 * indexes it by folder URL. setSerializedLocations resolves each location's parent folder via
 * getSerializedLocation, rebuilds the ordered list and saves it only when it changed.
 * getSerializedLocations hands that list back as an ordered URL-to-string map. URLs that threw
 * while resolving are skipped until a daily timer task clears them; one lock object guards both
 * the cache map and that failed set.
 */
namespace com.daltedor.sharepoint.sidebar {
	using global::com.daltedor.common;
	using global::com.daltedor.common.collections;
	using global::com.daltedor.contentlibrary;
	using global::com.daltedor.sharepoint.sidebar.extensions;
	using global::com.daltedor.sharepoint.sidebar.favorites;
	using global::com.daltedor.sharepoint.sidebar.social;
	using global::com.daltedor.sharepoint.view;
	using global::com.daltedor.social;
	using global::java.util.logging;
	
	
	public class SerializedLocations : global::java.lang.Object
	{
		
		private static global::java.util.logging.Logger Log;
		
		private static global::com.daltedor.sharepoint.sidebar.SerializedLocations _singleton;
		
		/// <summary>
		/// Guards both _serializedLocations and _urlsFailedToResolve, including from
		/// ClearFailedUrlsTask on the timer thread.
		/// </summary>
		private object _serializedLocationsLock;
		
		/// <summary>
		/// Ordered list that is persisted and read by getSerializedLocations; replaced as a whole
		/// array rather than edited in place.
		/// </summary>
		private global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[] _storedLocations;
		
		/// <summary>
		/// Cache from folder URL to entry; it only grows, so entries from earlier lists stay cached
		/// even after they leave _storedLocations.
		/// </summary>
		private global::java.util.Map _serializedLocations;
		
		/// <summary>
		/// Folder URLs whose resolution threw; they return null at once until the next daily clear.
		/// </summary>
		private global::java.util.Set _urlsFailedToResolve;
		
		private SerializedLocations() {
			// Loads the previously saved array under the class name key, with an empty array as
			// the default.
			this._storedLocations = (global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[])global::com.daltedor.common.JTextUtil.valOrDefault((global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[])global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().loadObject(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.SerializedLocations>.Value.getName()), (object)(new global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[0]));
			this._serializedLocationsLock = new global::java.lang.Object();
			this._serializedLocations = new global::java.util.HashMap(100);
			this._urlsFailedToResolve = new global::java.util.HashSet(100);
			global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[] array = this._storedLocations;
			global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[] array2 = array;
			int num = array.Length;
			// Seeds the cache so that previously stored folders are not resolved again over the
			// network.
			for (int i = 0; i < num; i++)
			{
				global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry locationEntry = array2[i];
				this._serializedLocations.put(locationEntry.folderUrl, (object)locationEntry);
			}
			// First run after 86,400,000 ms (24 hours), then every 24 hours, giving failed URLs
			// another chance.
			new global::java.util.Timer().schedule(new global::com.daltedor.sharepoint.sidebar.SerializedLocations.ClearFailedUrlsTask(this), 86400000L, 86400000L);
		}
		
		/// <summary>
		/// Returns the cached entry if present, otherwise resolves the folder and caches the
		/// result; returns null on any failure.
		/// </summary>
		private global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry getSerializedLocation(global::com.daltedor.social.IRecentLocation loc, string folderUrl) {
			lock (this._serializedLocationsLock)
			{
				if (this._serializedLocations.containsKey(folderUrl))
				{
					return (global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry)this._serializedLocations.get(folderUrl);
				}
				// Locations without a library id cannot be looked up, so they give null without
				// being marked as failed.
				if (this._urlsFailedToResolve.contains(folderUrl) || global::com.daltedor.common.JTextUtil.IsNullOrEmpty(loc.getLibraryId()))
				{
					return null;
				}
			}
			// The lock is released during the lookup below, so two threads may resolve the same
			// URL at once; the later put simply replaces the earlier entry.
			global::System.Exception s;
			try
			{
				Log.log(Level.FINE, "SerializedLocations.getSerializedLocation for url: " + folderUrl);
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = SiteHelper.findSiteConfiguration(loc.getSiteUrl());
				// Falls back to resolving the full URL when no configuration is found for the site
				// URL directly.
				if (siteConfiguration == null)
				{
					siteConfiguration = SiteHelper.resolveFullUrlConfiguration(loc.getSiteUrl(), true);
				}
				if (siteConfiguration == null)
				{
					Log.info(JTextUtil.format("Failed rsolving '{0}'", new object[] { folderUrl }));
					return null;
				}
				// The same escaping flag is used for both URLs so that the prefix comparison below
				// compares like with like.
				bool escapeSpecialCharacters = global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbb.isTrue(siteConfiguration);
				string folderPath = JFileUtil.removeTrailingSlash(SiteHelper.normalizeSPUrl(folderUrl, false, escapeSpecialCharacters));
				string sitePath = JFileUtil.removeTrailingSlash(SiteHelper.normalizeSPUrl(loc.getSiteUrl(), false, escapeSpecialCharacters));
				if (!JFileUtil.urlStartsWith(folderPath, sitePath))
				{
					Log.severe(JTextUtil.format("Unexpected: folder url '{0}' doesn't start with site url '{1}'", new object[] { folderPath, sitePath }));
					return null;
				}
				string viewUrl = folderPath.Substring(sitePath.Length + 1);
				ViewItem folder = SiteHelper.getFolder(sitePath, loc.getLibraryId(), viewUrl, global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.iuh);
				if (folder == null)
				{
					// A missing folder returns null without being added to the failed set, so it
					// is tried again on the next call.
					return null;
				}
				bool canUpload = ((global::com.daltedor.utils.IPropertiesBase)folder.getLibrary()).isTrue("library.canUpload");
				string base2Str = SiteHelper.toBase64((global::com.daltedor.sharepoint.sidebar.favorites.IFavorite)global::com.daltedor.sharepoint.sidebar.favorites.Favorite.create(folder));
				global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry locationEntry3 = new global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry(folderUrl, base2Str, canUpload);
				lock (this._serializedLocationsLock)
				{
					this._serializedLocations.put(folderUrl, (object)locationEntry3);
				}
				return locationEntry3;
			}
			catch (global::System.Exception ex)
			{
				s = ex;
			}
			// Only exceptions reach here; every early return above skips this marking.
			lock (this._serializedLocationsLock)
			{
				this._urlsFailedToResolve.add(folderUrl);
			}
			Log.log(Level.SEVERE, JTextUtil.format("SerializedLocations.getSerialized failed for url: {0}", new object[] { folderUrl }), s);
			return null;
		}
		
		static SerializedLocations()
		{
			SerializedLocations.Log = Logger.getLogger(global::ikvm.@internal.ClassLiteral<SerializedLocations>.Value.getName());
			SerializedLocations._singleton = new global::com.daltedor.sharepoint.sidebar.SerializedLocations();
		}
		
		public static global::com.daltedor.sharepoint.sidebar.SerializedLocations instance() {
			return global::com.daltedor.sharepoint.sidebar.SerializedLocations._singleton;
		}
		
		/// <summary>
		/// Rebuilds the stored list from recent locations in the order given, one entry per
		/// distinct folder.
		/// </summary>
		public virtual void setSerializedLocations(global::com.daltedor.social.IRecentLocation[] locations) {
			global::java.util.LinkedHashMap linkedHashMap = new global::java.util.LinkedHashMap();
			global::com.daltedor.social.IRecentLocation[] array = locations;
			global::com.daltedor.social.IRecentLocation[] array2 = array;
			int num = array.Length;
			for (int num2 = 0; num2 < num; num2++)
			{
				global::com.daltedor.social.IRecentLocation iRecentLocation = array2[num2];
				string text = iRecentLocation.getUrl();
				if (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text))
				{
					if (text.LastIndexOf('/') == -1)
					{
						// URLs without any slash have no parent folder and are skipped.
						continue;
					}
					text = text.Substring(0, text.LastIndexOf('/'));
					global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry serializedLocation = this.getSerializedLocation(iRecentLocation, text);
					// The first location for a folder wins; later duplicates keep its original
					// position in the LinkedHashMap.
					if (serializedLocation != null && !((global::java.util.Map)linkedHashMap).containsKey(serializedLocation.folderUrl))
					{
						((global::java.util.Map)linkedHashMap).put(serializedLocation.folderUrl, (object)serializedLocation);
					}
				}
			}
			global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[] storedLocations = this._storedLocations;
			this._storedLocations = (global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[])(object)(object[])((global::java.util.Map)linkedHashMap).values().toArray((object[])(new global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[0]));
			// Writes to the configuration provider only when the new list differs in content or
			// order from the previous one.
			if (!global::com.daltedor.common.collections.JColl.equalsWithOrder((global::java.lang.Iterable)global::java.util.Arrays.asList((object[])storedLocations), (global::java.lang.Iterable)global::java.util.Arrays.asList((object[])this._storedLocations)))
			{
				global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().saveObject(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.SerializedLocations>.Value.getName(), (object)this._storedLocations);
			}
		}
		
		/// <summary>
		/// Returns folder URL to Base64 string in stored order; with forUpload set, entries whose
		/// library did not allow uploads are left out.
		/// </summary>
		public virtual global::java.util.Map getSerializedLocations(bool forUpload) {
			global::java.util.LinkedHashMap linkedHashMap = new global::java.util.LinkedHashMap();
			// Reads the field once into a local so that a concurrent replacement by
			// setSerializedLocations does not change the array mid-loop.
			global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[] storedLocations = this._storedLocations;
			global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry[] array = storedLocations;
			int num = storedLocations.Length;
			for (int num2 = 0; num2 < num; num2++)
			{
				global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry locationEntry = array[num2];
				if (locationEntry != null && (!forUpload || locationEntry.allowsUpload))
				{
					((global::java.util.Map)linkedHashMap).put(locationEntry.folderUrl, (object)locationEntry.serializedLocation);
				}
			}
			return linkedHashMap;
		}
		
		/// <summary>
		/// Encodes a given folder directly, without using or filling the cache; the configuration
		/// is resolved from the folder's root site URL.
		/// </summary>
		public virtual string getSerializedLocation(global::com.daltedor.contentlibrary.Folder folder) {
			Log.log(Level.FINE, "SerializedLocations.getSerializedLocation for url: " + ((global::com.daltedor.contentlibrary.ContentNode)folder).getUrl());
			global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = SiteHelper.resolveFullUrlConfiguration(((global::com.daltedor.contentlibrary.ContentNode)((global::com.daltedor.contentlibrary.ContentNode)folder).getSite().getRootSite()).getUrl(), true);
			if (siteConfiguration != null)
			{
				global::com.daltedor.sharepoint.view.ViewItem viewItem = global::com.daltedor.sharepoint.view.ViewItem.createViewItem((global::com.daltedor.contentlibrary.ContentNode)folder, siteConfiguration);
				try
				{
					return SiteHelper.toBase64((global::com.daltedor.sharepoint.sidebar.favorites.IFavorite)global::com.daltedor.sharepoint.sidebar.favorites.Favorite.create(viewItem));
				}
				catch (global::java.io.IOException ex)
				{
					Log.log(Level.SEVERE, "Something went off.", ex);
				}
			}
			// An empty string is returned both when no configuration is found and when encoding
			// throws IOException.
			return "";
		}
		
		/// <summary>
		/// Timer task that empties the failed-URL set under the owner's lock so that those URLs are
		/// resolved again on later calls.
		/// </summary>
		internal class ClearFailedUrlsTask : global::java.util.TimerTask
		{
			internal global::com.daltedor.sharepoint.sidebar.SerializedLocations owner;
			
			internal ClearFailedUrlsTask(global::com.daltedor.sharepoint.sidebar.SerializedLocations sl) {
				this.owner = sl;
			}
			
			public override void run() {
				lock (this.owner._serializedLocationsLock)
				{
					if (this.owner._urlsFailedToResolve.size() > 0)
					{
						this.owner._urlsFailedToResolve.clear();
					}
				}
			}
		}
		
		/// <summary>
		/// Element of the persisted array; it must stay serializable because the configuration
		/// provider saves and loads whole arrays of it.
		/// </summary>
		[global::System.Serializable]
		internal class LocationEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			/// <summary>
			/// Version marker for Java serialization of saved arrays; changing it would affect
			/// reading arrays already saved under the class name key.
			/// </summary>
			private const long serialVersionUID = 1L;
			
			public string folderUrl;
			
			public string serializedLocation;
			
			public bool allowsUpload;
			
			public LocationEntry(string folderUrl, string loc, bool allowsUpload) {
				this.folderUrl = folderUrl;
				this.serializedLocation = loc;
				this.allowsUpload = allowsUpload;
			}
			
			/// <summary>
			/// Hashes only folderUrl; this stays consistent with equals, because entries that are
			/// equal always share the same folderUrl.
			/// </summary>
			public override int hashCode() {
				return global::java.lang.String.instancehelper_hashCode(this.folderUrl);
			}
			
			/// <summary>
			/// Compares all three fields, so a change in upload permission or in the encoded string
			/// also counts as a change when the list is compared before saving.
			/// </summary>
			public override bool equals(object obj) {
				if (obj is global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry)
				{
					global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry locationEntry = (global::com.daltedor.sharepoint.sidebar.SerializedLocations.LocationEntry)obj;
					if (global::java.lang.String.instancehelper_equals(locationEntry.folderUrl, (object)this.folderUrl) && global::java.lang.String.instancehelper_equals(locationEntry.serializedLocation, (object)this.serializedLocation) && locationEntry.allowsUpload == this.allowsUpload)
					{
						return true;
					}
					return false;
				}
				return false;
			}
			
			/// <summary>
			/// Forwards .NET serialization to the IKVM writer so that the Java field layout is what
			/// gets stored.
			/// </summary>
			[global::System.Security.SecurityCritical]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
				global::ikvm.@internal.Serialization.writeObject(this, info);
			}
			
			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
				this.GetObjectData(info, context);
			}
			
			/// <summary>
			/// Constructor used by .NET deserialization; it fills the fields through the matching
			/// IKVM reader.
			/// </summary>
			protected LocationEntry(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
				global::ikvm.@internal.Serialization.readObject(this, info);
			}
		}
	}
}
