/*
 * Tracks which SharePoint folders are followed as sidebar favorites so that Outlook rules folders
 * can be created for them, connected to them and released. On the first sidebar start the manager
 * registers three direct-message handlers and builds a tracker. The tracker loads the current
 * favorite list, listens for changes and keeps two case-insensitive maps from favorite name and
 * from normalized URL to a shared FolderInfo, so several favorites can share one folder entry. A
 * connected folder location is stored on its entry as a Base64 serialized favorite, which the
 * connect handler returns. The handlers reach the manager through the static instance, so
 * onFirstSidebarStart must run before any message is handled.
 */
namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
	using SiteHelper = com.daltedor.sharepoint.sidebar.SiteHelper;
	using Favorite = com.daltedor.sharepoint.sidebar.favorites.Favorite;
	using IFavorite = com.daltedor.sharepoint.sidebar.favorites.IFavorite;
	using Adapter = com.daltedor.sharepoint.sidebar.favorites.IFavoritesEventListener.Adapter;
	using ProvisionedFavorite = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite;
	using ProvisionedFavoriteFolder = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder;
	using ProvisionedFavoriteList = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using BaseLocationsManager = com.daltedor.sharepoint.sidebar.providers.BaseLocationsManager;
	using WindowsMessageListener = com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener;
	using DirectMessage = com.daltedor.sharepoint.sidebar.messaging.DirectMessage;
	using Void = com.daltedor.sharepoint.sidebar.messaging.DirectMessage.Void;

	using CaseInsensitiveHashMap = com.daltedor.common.collections.CaseInsensitiveHashMap;
	using JColl = com.daltedor.common.collections.JColl;

	using JTextUtil = com.daltedor.common.JTextUtil;

	using Map = java.util.Map;
	using List = java.util.List;
	using ArrayList = java.util.ArrayList;
	using Iterator = java.util.Iterator;
	using IOException = java.io.IOException;

	using Logger = java.util.logging.Logger;
	using Level = java.util.logging.Level;
	using CallerID = ikvm.@internal.CallerID;

	/// <summary>
	/// Location manager whose scans are delegated to the Outlook connector and whose connected
	/// folders are recorded in the favorites tracker.
	/// </summary>
	public class OutlookRulesLocationManager : BaseLocationsManager
	{
		private sealed class LoggerCallerID : CallerID
		{
			internal LoggerCallerID()
			{
			}
		}

		private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<OutlookRulesLocationManager>.Value.getName(), getCallerID());

		/// <summary>
		/// Null until onFirstSidebarStart assigns it; getInstance and every message handler depend
		/// on it.
		/// </summary>
		private static OutlookRulesLocationManager _instance;

		/// <summary>
		/// Built in onFirstSidebarStart, not in the constructor, so it stays null until that call.
		/// </summary>
		private OutlookRulesLocationManager.FavoritesFoldersTracker _followedFolders;

		/// <summary>
		/// Created on first use by getCallerID and reused afterwards.
		/// </summary>
		private static CallerID _callerID;

		public OutlookRulesLocationManager()
		{
		}

		public static OutlookRulesLocationManager getInstance()
		{
			return _instance;
		}

		protected internal override Logger getLogger()
		{
			return Log;
		}

		/// <summary>
		/// The base start runs first, and the instance is published before handlers are registered.
		/// If no application listener exists, no handlers are registered but the tracker is still
		/// built. Building the tracker reads the whole favorite list and may create Outlook
		/// folders.
		/// </summary>
		public override void onFirstSidebarStart()
		{
			base.onFirstSidebarStart();
			_instance = this;
			WindowsMessageListener appListener = (WindowsMessageListener)com.daltedor.sharepoint.sidebar.SideBarViewPart.getApplicationListener();
			if (appListener != null)
			{
				appListener.registerDirectHandler("CONNECTRULESTOFOLDER", ikvm.@internal.ClassLiteral<OutlookRulesLocationManager.ConnectToFolder>.Value);
				appListener.registerDirectHandler("DISCONNECTRULESFOLDER", ikvm.@internal.ClassLiteral<OutlookRulesLocationManager.DisconnectFolder>.Value);
				appListener.registerDirectHandler("HASFAVORITEFORURL", ikvm.@internal.ClassLiteral<OutlookRulesLocationManager.HasFavoriteForUrl>.Value);
			}
			_followedFolders = new OutlookRulesLocationManager.NotifyingFoldersTracker(this);
		}

		/// <summary>
		/// Needs no setup, so it reports success at once.
		/// </summary>
		protected internal override bool initManager()
		{
			return true;
		}

		/// <summary>
		/// isFirst is not used; only refreshOnError is passed on to the connector.
		/// </summary>
		protected internal override void scheduleFullScan(bool isFirst, bool refreshOnError)
		{
			ExtensionsHelper.getOutlookConnector().connectOutlookRulesFolders(refreshOnError);
		}

		/// <summary>
		/// Scans the URL and then returns the serialized favorite stored for it, which
		/// onConnectedLocation writes. Returns null when the URL has no entry or nothing is
		/// serialized.
		/// </summary>
		public virtual string getFavoriteForNewLocation(string url, bool refreshOnError)
		{
			scan(url, refreshOnError, false);
			return _followedFolders.getSerialized(url);
		}

		/// <summary>
		/// Only the serialized string is cleared; the entry and its favorite names stay, so
		/// hasFavoriteForUrl with checkSerialized true then returns false.
		/// </summary>
		public virtual void clearFavoriteForLocation(string url)
		{
			_followedFolders.clearSerialized(url);
		}

		/// <summary>
		/// Accepts only locations whose content node is a Folder. A null or non-folder location
		/// returns false and stores nothing. Otherwise an entry is created for the URL even if no
		/// favorite points to it yet.
		/// </summary>
		protected internal override bool onConnectedLocation(string url, com.daltedor.sharepoint.view.ViewItem loc)
		{
			Log.fine(new java.lang.StringBuilder().append("SyncMgr: start recurring sync for URL ").append(url).toString());
			if (loc != null && loc.getContentNode() is com.daltedor.contentlibrary.Folder)
			{
				_followedFolders.addSerializized(url, Favorite.create(loc));
				return true;
			}
			return false;
		}

		internal static CallerID getCallerID()
		{
			if (_callerID == null)
			{
				_callerID = new OutlookRulesLocationManager.LoggerCallerID();
			}
			return _callerID;
		}

		/// <summary>
		/// Tracker variant that tells the Outlook connector when the last favorite for a folder URL
		/// goes away.
		/// </summary>
		internal class NotifyingFoldersTracker : OutlookRulesLocationManager.FavoritesFoldersTracker
		{
			internal OutlookRulesLocationManager _manager;

			internal NotifyingFoldersTracker(OutlookRulesLocationManager orlm)
			{
				_manager = orlm;
			}

			protected internal override string onRemoved(IFavorite fav)
			{
				// A non-empty result means the entry for that URL was dropped entirely.
				string fullUrl = base.onRemoved(fav);
				if (JTextUtil.notEmpty(fullUrl))
				{
					if (OutlookRulesLocationManager.Log.isLoggable(Level.FINE))
					{
						OutlookRulesLocationManager.Log.fine(JTextUtil.format("Notify Outlook Folder Tracker about favorite \'{0}\' removal.", new object[]{fullUrl}));
					}
					ExtensionsHelper.getOutlookConnector().notifyOutlookRulesONoFavorites(fullUrl);
				}
				return fullUrl;
			}
		}

		public class ConnectToFolder : DirectMessage
		{
			public ConnectToFolder()
			{
			}

			/// <summary>
			/// msgParams[0] is the URL and msgParams[1] the refreshOnError flag, so two parameters
			/// are required.
			/// </summary>
			protected internal override string handle(string[] msgParams)
			{
				return getInstance().getFavoriteForNewLocation(msgParams[0], JTextUtil.isTrue(msgParams[1]));
			}
		}

		public class DisconnectFolder : Void
		{
			public DisconnectFolder()
			{
			}

			public override void vHandle(string[] msgParams)
			{
				getInstance().clearFavoriteForLocation(msgParams[0]);
			}
		}

		/// <summary>
		/// The two maps point to the same FolderInfo objects, so an update made through one lookup
		/// is seen through the other.
		/// </summary>
		public class FavoritesFoldersTracker : Adapter
		{
			private Map _name2Info;

			private Map _url2Info;

			/// <summary>
			/// The favorite is assumed to be a ProvisionedFavorite. For example, favorites "A" and
			/// "B" whose URLs normalize to the same value share one FolderInfo with FavoriteNames
			/// [A, B].
			/// </summary>
			public override void added(ProvisionedFavoriteFolder parent, IFavorite fav)
			{
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = createIfNeeded(fav.getFullUrl());
				updateMeatadataFromFavorite(fav);
				string favName = ((ProvisionedFavorite)fav).getFavName();
				fi.FavoriteNames.add(favName);
				_name2Info.put(favName, fi);
				provisionFolder((ProvisionedFavorite)fav);
			}

			private OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo createIfNeeded(string url)
			{
				// Normalizing before lookup makes URL variants of one folder share a single entry.
				url = SiteHelper.normalizeSPUrl(url);
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = (OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo)_url2Info.get(url);
				if (fi == null)
				{
					_url2Info.put(url, fi = new OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo());
					fi.FullUrl = url;
				}
				return fi;
			}

			/// <summary>
			/// Does nothing when the URL has no entry. When a serialized favorite exists, it is
			/// decoded, given the new metadata and re-encoded, so getSerialized returns the updated
			/// metadata.
			/// </summary>
			public virtual void updateMeatadataFromFavorite(IFavorite fav)
			{
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = (OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo)_url2Info.get(SiteHelper.normalizeSPUrl(fav.getFullUrl()));
				if (fi == null)
				{
					return;
				}
				lock (fi)
				{
					fi.metaFieldName = fav.getSyncMetadataFieldName();
					fi.metaFieldValue = fav.getSyncMetadataFieldValue();
					if (JTextUtil.notEmpty(fi.SerializedFavorite))
					{
						IFavorite serFav = SiteHelper.fromBase64(fi.SerializedFavorite);
						if (serFav != null)
						{
							serFav.setSyncMetadataFieldName(fav.getSyncMetadataFieldName());
							serFav.setSyncMetadataFieldValue(fav.getSyncMetadataFieldValue());
							try
							{
								fi.SerializedFavorite = SiteHelper.toBase64(serFav);
							}
							catch (IOException)
							{
							}
						}
					}
				}
			}

			/// <summary>
			/// Acts only for favorites synced with Outlook, not yet handled, and having short
			/// breadcrumbs. A folder is created only when the connector finds no existing rules
			/// folder for the URL.
			/// </summary>
			private void provisionFolder(ProvisionedFavorite fav)
			{
				string shortBreadCrumbs = fav.getShortBreadCrumbs();
				if (fav.getSyncWithOutlook() && !fav.getSyncOutlookFolderHandled() && JTextUtil.notEmpty(shortBreadCrumbs))
				{
					string[] fullPath = ExtensionsHelper.getOutlookConnector().getOutlookRuleFolderNameByUrl(fav.getFullUrl());
					if (com.daltedor.common.collections.JColl.isNullOrEmpty(fullPath))
					{
						ISiteConfiguration siteConfiguration = SiteHelper.resolveFullUrlConfiguration(fav.getFullUrl(), false);
						// Set to 1 when the site configuration exists and this property is true;
						// it selects the normalizeSPUrl variant used for the new folder's URL.
						int checkIsWebServerChild = siteConfiguration != null && ISiteConfiguration.Properties.__n7d29ba537b145b07fbf5cccd.isTrue(siteConfiguration) ? 1 : 0;
						ExtensionsHelper.getOutlookConnector().createOutlookRulesFolder(shortBreadCrumbs, SiteHelper.normalizeSPUrl(fav.getFullUrl(), checkIsWebServerChild != 0), fav.getTitle(), true);
					}
					// The handled flag is set even when an existing folder was found, so later
					// modified events skip the lookup.
					fav.setSyncOutlookFolderHandled(true);
				}
			}

			/// <summary>
			/// Returns the URL only when the last name is removed. With names [A, B], removing A
			/// leaves [B] and returns null; then removing B drops the entry and returns its URL. An
			/// unknown name returns null.
			/// </summary>
			protected internal virtual string onRemoved(IFavorite fav)
			{
				string favName = ((ProvisionedFavorite)fav).getFavName();
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = (OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo)_name2Info.get(favName);
				if (fi == null)
				{
					return null;
				}
				fi.FavoriteNames.remove(favName);
				if (com.daltedor.common.collections.JColl.isNullOrEmpty(fi.FavoriteNames))
				{
					_name2Info.remove(favName);
					_url2Info.remove(fi.FullUrl);
					return fi.FullUrl;
				}
				return null;
			}

			/// <summary>
			/// Existing favorites are replayed through added with a null parent before the listener
			/// is attached, so each one is counted and provisioned once at startup.
			/// </summary>
			public FavoritesFoldersTracker()
			{
				_name2Info = new CaseInsensitiveHashMap();
				_url2Info = new CaseInsensitiveHashMap();
				ProvisionedFavoriteList favList = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
				Iterator favorites = favList.getFavorites().iterator();
				while (favorites.hasNext())
				{
					IFavorite fav = (IFavorite)favorites.next();
					added(null, fav);
				}
				favList.addListener(this);
			}

			/// <summary>
			/// Creates the entry if needed and copies its tracked metadata into the favorite before
			/// encoding, so the serialized form carries the metadata of the tracked favorites.
			/// </summary>
			public virtual void addSerializized(string url, IFavorite loc)
			{
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = createIfNeeded(url);
				lock (fi)
				{
					loc.setSyncMetadataFieldName(fi.metaFieldName);
					loc.setSyncMetadataFieldValue(fi.metaFieldValue);
					fi.SerializedFavorite = SiteHelper.toBase64(loc);
				}
			}

			/// <summary>
			/// Provisioning runs before the metadata refresh, so an update turning on Outlook sync
			/// can create the folder.
			/// </summary>
			public override void modified(ProvisionedFavoriteFolder parent, IFavorite fav, string changeType)
			{
				provisionFolder((ProvisionedFavorite)fav);
				updateMeatadataFromFavorite(fav);
			}

			/// <summary>
			/// isLast is ignored; the tracker relies on its own name count in onRemoved.
			/// </summary>
			public override void removed(ProvisionedFavoriteFolder parent, IFavorite fav, bool isLast)
			{
				onRemoved(fav);
			}

			/// <summary>
			/// Returns null for an unknown URL.
			/// </summary>
			public virtual string getSerialized(string url)
			{
				url = SiteHelper.normalizeSPUrl(url);
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = (OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo)_url2Info.get(url);
				if (fi != null)
				{
					lock (fi)
					{
						string serialized = fi.SerializedFavorite;
						return serialized;
					}
				}
				return null;
			}

			public virtual void clearSerialized(string url)
			{
				url = SiteHelper.normalizeSPUrl(url);
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = (OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo)_url2Info.get(url);
				if (fi != null)
				{
					lock (fi)
					{
						fi.SerializedFavorite = null;
					}
				}
			}

			/// <summary>
			/// With checkSerialized false, any entry counts; with true, the entry must also hold a
			/// non-empty serialized favorite.
			/// </summary>
			public virtual bool hasFavoriteForUrl(string fullUrl, bool checkSerialized)
			{
				OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo fi = (OutlookRulesLocationManager.FavoritesFoldersTracker.FolderInfo)_url2Info.get(SiteHelper.normalizeSPUrl(fullUrl));
				if (fi != null)
				{
					if (!checkSerialized || JTextUtil.notEmpty(fi.SerializedFavorite))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// One entry per normalized folder URL. Metadata and serialized updates lock this
			/// instance.
			/// </summary>
			public class FolderInfo : java.lang.Object
			{
				internal string FullUrl;

				internal string metaFieldName;

				internal string metaFieldValue;

				/// <summary>
				/// Names of the favorites pointing at this URL; the entry is removed once this list
				/// becomes empty.
				/// </summary>
				internal List FavoriteNames;

				/// <summary>
				/// Base64 form of the connected location, or null until onConnectedLocation stores
				/// one or after clearSerialized.
				/// </summary>
				internal string SerializedFavorite;

				public FolderInfo()
				{
					FavoriteNames = new ArrayList();
				}
			}
		}

		public class HasFavoriteForUrl : DirectMessage.Bool
		{
			public HasFavoriteForUrl()
			{
			}

			/// <summary>
			/// The second parameter is optional and is treated as false when it is absent.
			/// </summary>
			public override bool bHandle(string[] msgParams)
			{
				return OutlookRulesLocationManager.getInstance()._followedFolders.hasFavoriteForUrl(msgParams[0], msgParams.Length > 1 && JTextUtil.isTrue(msgParams[1]));
			}
		}
	}
}
