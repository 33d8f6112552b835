/*
 * Keeps a whitelist of Microsoft Teams teams and their channels: in memory it is a map from team
 * id to an array of channel ids, and it is saved as a JSON string in the
 * Office365FavoriteTeamsAndChannels configuration value. Most public entry points first call
 * CacheInit.Instance.ensureInit, which loads the map from that setting on first use. Queries then
 * keep only the groups from Office365GroupsHelper whose id is a key in the map. Every map access
 * takes _cacheLock, and any change made with save set rewrites the whole setting through
 * saveCacheToJson. Added and removed events go out to listeners through one shared
 * ListenerContainer.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;
using ikvm.lang;
using java.lang;
using java.util;
using ikvm.@internal;
using IKVM.Attributes;
using Array = System.Array;
using ArrayStoreException = java.lang.ArrayStoreException;
using Character = java.lang.Character;
using Class = java.lang.Class;
using Collection = java.util.Collection;
using ExceptionInInitializerError = java.lang.ExceptionInInitializerError;
using IConfigurationElement = org.eclipse.core.runtime.IConfigurationElement;
using Integer = java.lang.Integer;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;
using Object = java.lang.Object;
using UnsupportedOperationException = java.lang.UnsupportedOperationException;
using static ikvm.runtime.Util;
using cli = System;
namespace com.daltedor.sharepoint.sidebar.social
{
	public class FavoriteTeamsAndChannelsHelper : Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		/// <summary>
		/// Sends added and removed notifications to registered ISpecialFavoritesEventListener
		/// instances. It is built in the static constructor with the UISyncInvoke invoker.
		/// </summary>
		[Signature("Lcom/daltedor/common/patterns/ListenerContainer<Lcom/daltedor/sharepoint/sidebar/favorites/ISpecialFavoritesEventListener;>;")]
		private static ListenerContainer _dispatcher;

		/// <summary>
		/// Maps each team id to its whitelisted channel ids. A team is a favorite when its id is a
		/// key, and a whole team shown without any listed channel is stored with an empty array.
		/// The field stays null until getCache creates it.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;[Ljava/lang/String;>;")]
		private static Map _whiteListCache;

		/// <summary>
		/// Guards _whiteListCache. C# locks are reentrant, so saveCacheToJson, addToCache and
		/// getCache can lock it again while a caller already holds it.
		/// </summary>
		private static Object _cacheLock;

		private const string HTTPS_TEAMS_MICROSOFT_COM = "https://teams.microsoft.com/";

		public const string DEEP_CHANNEL_LINK = "https://teams.microsoft.com/l/channel/";

		private static CallerID callerID;

		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<Lcom/daltedor/social/IOffice365TeamChannel;Ljava/lang/String;>;")]
		[EnclosingMethod(null, "getRefreshedChannels", "(Ljava.lang.String;)[Ljava.lang.String;")]
		internal class ChannelIdTransformer : Object, com.daltedor.common.collections.Transformer
		{
			/// <summary>
			/// Reduces a channel to its id, for use by getRefreshedChannels.
			/// </summary>
			[LineNumberTable(191)]
			public virtual string transform(IOffice365TeamChannel val)
			{
				return val.getId();
			}

			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public virtual object transform(object obj)
			{
                // This overload serves callers that use the untyped Transformer interface; any
                // argument that is not a channel throws InvalidCastException.
                return transform((IOffice365TeamChannel)obj);
			}

			[LineNumberTable(new byte[] { 159, 95, 130, 233, 159, 67 })]
			internal ChannelIdTransformer()
			{
			}
		}
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/social/IOffice365Group;>;")]
		[EnclosingMethod(null, "getFavoriteTeams", "(Z)[Lcom.daltedor.social.IOffice365Group;")]
		internal class FavoriteTeamPredicate : Object, com.daltedor.common.collections.Predicate
		{
			[LineNumberTable(new byte[] { 159, 80, 162, 233, 159, 6 })]
			internal FavoriteTeamPredicate()
			{
			}

			/// <summary>
			/// Accepts a non-null group only if its id is a cache key and the setting is non-empty.
			/// </summary>
			[LineNumberTable(252)]
			public virtual bool evaluate(IOffice365Group item)
			{
				if (item != null && cacheContainsKey(item.getId()))
				{
					return true;
				}
				return false;
			}

			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public virtual bool evaluate(object obj)
			{
                return evaluate((IOffice365Group)obj);
			}
		}

		/// <summary>
		/// A team counts as hidden unless it is a cache key and the setting is non-empty, so before
		/// anything is saved every team is reported hidden.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 82, 98, 107 })]
		public static bool isTeamHidden(string teamId)
		{
			CacheInit.Instance.ensureInit();
			return !cacheContainsKey(teamId);
		}

		/// <summary>
		/// Applies one hide or show toggle and saves the result. With no channelId it either
		/// removes the team or stores it with an empty channel array. For a channel of a cached
		/// team, an empty array is first expanded to the team's current channels; then the channel
		/// is removed or appended, and a list that ends up empty drops the team. Example: cache
		/// {T:[]}, T has channels a and b, hide b gives [a,b], then [a], saved as {"T":["a"]}.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 93, 97, 67, 107, 100, 100, 141, 147, 108,
			119, 105, 104, 132, 106, 162, 178, 100, 139, 137,
			106, 155, 138, 100, 116
		})]
		public static void updateFavoriteTeamsCache(SpecialFavoriteViewItem item, string teamId, string channelId, bool hide)
		{
			byte hide_01 = (hide ? (byte)1 : (byte)0);
			CacheInit.Instance.ensureInit();
			if (channelId == null)
			{
				if (hide_01 != 0)
				{
					removeFromCache(teamId, true);
				}
				else
				{
					addToCache(teamId, new string[0], true);
				}
			}
			else if (cacheContainsKey(teamId))
			{
				ArrayList arrayList = new ArrayList(Arrays.asList(getFromCache(teamId)));
				if (((List)arrayList).size() == 0)
				{
					// If the team can no longer be found it is dropped rather than left with an
					// empty array.
					string[] array = getRefreshedChannels(teamId);
					if (array == null)
					{
						removeFromCache(teamId, true);
						return;
					}
					arrayList = new ArrayList(Arrays.asList(array));
				}
				if (hide_01 != 0)
				{
					((List)arrayList).remove(channelId);
				}
				else
				{
					((List)arrayList).add(channelId);
				}
				if (((List)arrayList).size() > 0)
				{
					addToCache(teamId, (string[])((List)arrayList).toArray(new string[0]), true);
				}
				else
				{
					removeFromCache(teamId, true);
				}
			}
			else if (hide_01 == 0)
			{
				addToCache(teamId, new string[1] { channelId }, true);
			}
	    }

		/// <summary>
		/// Only notifies listeners through the container's publisher proxy; it never reads or
		/// changes the cache.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 84, 97, 67, 100, 153, 121 })]
		public static void sendFavoriteTeamssEvent(string[] teamIds, string[] channelIds, bool hide)
		{
			byte flag = (hide ? (byte)1 : (byte)0);
			if (flag != 0)
			{
				((ISpecialFavoritesEventListener)_dispatcher.getPublisher()).removed(teamIds, channelIds);
			}
			else
			{
				((ISpecialFavoritesEventListener)_dispatcher.getPublisher()).added(teamIds, channelIds);
			}
		}

		/// <summary>
		/// Returns false whenever channels cannot be shown, without looking at the cache; otherwise
		/// it filters the group list without forcing a refresh.
		/// </summary>
		[LineNumberTable(258)]
		public static bool hasFavoriteTeams()
		{
			if (Office365TeamChannelViewItem.canShowChannels() && JColl.hasElements((object[])getFavoriteTeams(false)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces the map with a JSON object whose keys are team ids and whose values are
		/// channel-id arrays, saving once at the end when asked rather than once per entry. An
		/// empty string, a null parse result or any exception falls through to
		/// createDefaultCache(true).
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 104, 129, 67, 115, 103, 109, 102, 119, 49,
			141, 100, 102, 255, 21, 58, 251, 74, 99, 159,
			18, 104
		})]
		public static void createCacheFromJson(string jsonStr, bool save)
		{
		    byte save_01 = (save ? (byte)1 : (byte)0);
			try
			{
				object obj = !JTextUtil.notEmpty(jsonStr) ? null : ExtJson.readJsonObject(jsonStr);
				if (obj != null)
				{
					// Clearing and refilling under one lock stops other threads from seeing a
					// half-built map.
					lock (_cacheLock)
					{
						clearCache();
						string[] keys = ExtJson.getKeys(obj);
						int count = keys.Length;
						for (int i = 0; i < count; i++)
						{
							string key = keys[i];
							addToCache(key, ExtJson.getArrayValue(obj, key), false);
						}
						if (save_01 != 0)
						{
							saveCacheToJson();
						}
						// Returning here skips the default-cache fallback below.
						return;
					}
				}
			}
			catch (System.Exception ex)
			{
				Log.log(Level.SEVERE, new StringBuilder().append("Wrong JSON Format: '").append(jsonStr).append("'. All teams and channels will be shown in Favorites.").toString(), ex);
			}
			createDefaultCache(true);
		}

		[Signature("(Lcom/daltedor/sharepoint/sidebar/favorites/ISpecialFavoritesEventListener;)Lcom/daltedor/common/patterns/ListenerContainer$ListenerHandle<Lcom/daltedor/sharepoint/sidebar/favorites/ISpecialFavoritesEventListener;>;")]
		[LineNumberTable(79)]
		public static ListenerContainer.ListenerHandle addListener(ISpecialFavoritesEventListener listener)
		{
			return _dispatcher.addListener(listener);
		}

		/// <summary>
		/// Filters the groups from Office365GroupsHelper down to cached team ids. While the setting
		/// is still empty it builds an unsaved empty default cache, so the predicate rejects every
		/// group and the result is empty.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 81, 161, 67, 107, 104, 104, 104, 135
		})]
		public static IOffice365Group[] getFavoriteTeams(bool refresh)
		{
			byte refresh_01 = (refresh ? (byte)1 : (byte)0);
			CacheInit.Instance.ensureInit();
			IOffice365Group[] office365Groups = Office365GroupsHelper.getOffice365Groups(refresh_01 != 0);
			if (!areFavoriteTeamsInitialized())
			{
				createDefaultCache(false);
			}
			FavoriteTeamPredicate predicate = new FavoriteTeamPredicate();
			return (IOffice365Group[])JColl.filter((object[])office365Groups, predicate);
		}

		/// <summary>
		/// Creates the map the first time it is needed, so callers never receive null.
		/// </summary>
		[Signature("()Ljava/util/Map<Ljava/lang/String;[Ljava/lang/String;>;")]
		[LineNumberTable(new byte[]
		{
			159, 118, 66, 109, 104, 107, 242, 61
		})]
		private static Map getCache()
		{
			lock (_cacheLock)
			{
				if (_whiteListCache == null)
				{
					_whiteListCache = new HashMap();
				}
				return _whiteListCache;
			}
		}

		/// <summary>
		/// Writes the whole map as JSON by hand and overwrites the setting with it. Example:
		/// {T1:[a,b], T2:[]} becomes {"T1":["a","b"],"T2":[]}, with keys in HashMap iteration
		/// order. Ids are copied between quotes exactly as stored. An empty map writes {}, which
		/// still counts as initialized.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 74, 162, 141, 103, 109, 99, 127, 4, 109,
			106, 109, 109, 141, 106, 102, 136, 109, 106, 141,
			106, 237, 56, 238, 75, 109, 116, 237, 43, 236,
			87, 109, 241, 35, 246, 95
		})]
		public static void saveCacheToJson()
		{
			lock (_cacheLock)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append("{");
				int nextIndex = 0;
				Iterator iterator = getCache().keySet().iterator();
				while (iterator.hasNext())
				{
					string key = (string)iterator.next();
					stringBuilder.append("\"");
					stringBuilder.append(key);
					stringBuilder.append("\"");
					stringBuilder.append(":");
					stringBuilder.append("[");
					string[] arr = getFromCache(key);
					for (int i = 0; i < arr.Length; i++)
					{
						string item = arr[i];
						stringBuilder.append("\"");
						stringBuilder.append(item);
						stringBuilder.append("\"");
						// Commas go only between channel ids, never after the last one.
						if (i < arr.Length - 1)
						{
							stringBuilder.append(",");
						}
					}
					stringBuilder.append("]");
					// entryIndex is the index of this entry; no comma follows the last one.
					int entryIndex = nextIndex++;
					if (entryIndex < getCache().size() - 1)
					{
						stringBuilder.append(",");
					}
				}
				stringBuilder.append("}");
				Office365Configuration.Office365FavoriteTeamsAndChannels.setValue(stringBuilder.toString());
			}
		}

		/// <summary>
		/// True once any non-empty string, including {}, has been stored. cacheContainsKey depends
		/// on this, so entries held only in memory are ignored while the setting is empty.
		/// </summary>
		[LineNumberTable(105)]
		public static bool areFavoriteTeamsInitialized()
		{
			return JTextUtil.notEmpty(Office365Configuration.Office365FavoriteTeamsAndChannels.getValue());
		}

		/// <summary>
		/// Swaps in a new map rather than emptying the old one; a map obtained earlier from
		/// getCache keeps its entries.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 120, 98, 109, 43, 182
		})]
		private static void clearCache()
		{
			lock (_cacheLock)
			{
				_whiteListCache = new HashMap();
			}
		}

		/// <summary>
		/// Replaces any channel array already stored for teamId.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 129, 67, 109, 110, 100, 230, 61, 246,
			69
		})]
		private static void addToCache(string teamId, string[] channelIds, bool save)
		{
			byte save_01 = (save ? (byte)1 : (byte)0);
			lock (_cacheLock)
			{
				getCache().put(teamId, channelIds);
				if (save_01 != 0)
				{
					saveCacheToJson();
				}
			}
		}

		/// <summary>
		/// Works only when channels can be shown: it then empties the cache, saves {} if asked, and
		/// returns a new empty list. When channels cannot be shown it returns null and leaves the
		/// cache untouched.
		/// </summary>
		[Signature("(Z)Ljava/util/List<Lcom/daltedor/sharepoint/view/Office365TeamViewItem;>;")]
		[LineNumberTable(new byte[]
		{
			159, 107, 129, 67, 104, 102, 100, 102, 137
		})]
		public static List createDefaultCache(bool save)
		{
			byte save_01 = (save ? (byte)1 : (byte)0);
			if (Office365TeamChannelViewItem.canShowChannels())
			{
				clearCache();
				if (save_01 != 0)
				{
					saveCacheToJson();
				}
				return new ArrayList();
			}
			return null;
		}

		/// <summary>
		/// Removing a team that is not cached changes nothing, but with save set the setting is
		/// still rewritten.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 113, 161, 67, 109, 109, 100, 230, 61, 246,
			69
		})]
		private static void removeFromCache(string teamId, bool save)
		{
			byte save_01 = (save ? (byte)1 : (byte)0);
			lock (_cacheLock)
			{
				getCache().remove(teamId);
				if (save_01 != 0)
				{
					saveCacheToJson();
				}
			}
		}

		/// <summary>
		/// Checking the setting first makes every key look absent until favorites have been saved
		/// at least once.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 109, 162, 109, 63, 6
		})]
		private static bool cacheContainsKey(string teamId)
		{
			lock (_cacheLock)
			{
				return areFavoriteTeamsInitialized() && getCache().containsKey(teamId);
			}
		}

		/// <summary>
		/// Returns null for an unknown team; updateFavoriteTeamsCache calls it only after
		/// cacheContainsKey has confirmed the key.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 109, 61
		})]
		private static string[] getFromCache(string teamId)
		{
			lock (_cacheLock)
			{
				return (string[])getCache().get(teamId);
			}
		}

		/// <summary>
		/// Looks the team up again and turns its channels into ids. A null result means the team
		/// was not found, which is different from an empty array for a team with no channels.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 95, 66, 104, 100, 115, 49, 130
		})]
		private static string[] getRefreshedChannels(string teamId)
		{
			IOffice365Group office365GroupById = Office365GroupsHelper.getOffice365GroupById(teamId);
			if (office365GroupById != null)
			{
				Collection collection = JColl.collect(office365GroupById.getTeamChannels(false, false), new ChannelIdTransformer());
				return (string[])collection.toArray(new string[0]);
			}
			return null;
		}

		/// <summary>
		/// C# runs this before any static member of the class is used, so _cacheLock exists before
		/// CacheInit's constructor locks on it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 129, 98, 154, 186, 235, 57
		})]
		static FavoriteTeamsAndChannelsHelper()
		{
			Log = Logger.getLogger(ClassLiteral<FavoriteTeamsAndChannelsHelper>.Value.getName(), getCallerID());
			_dispatcher = new ListenerContainer(ClassLiteral<ISpecialFavoritesEventListener>.Value, ListenerInvoker.UISyncInvoke);
			_cacheLock = new Object();
		}

		[LineNumberTable(51)]
		public FavoriteTeamsAndChannelsHelper()
		{
		}

		/// <summary>
		/// Unregisters a listener that addListener added earlier.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 121, 66, 110
		})]
		public static void removeListener(ISpecialFavoritesEventListener l)
		{
			_dispatcher.removeListener(l);
		}

		/// <summary>
		/// Opens the best target it can find: the channel's web URL, else the team's URL when the
		/// channel is missing, else the Teams home page when the team itself is missing.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 99, 130, 104, 100, 106, 100, 142, 174, 109
		})]
		public static void openChannelInTeams(string teamId, string channelId)
		{
			IOffice365Group office365GroupById = Office365GroupsHelper.getOffice365GroupById(teamId);
			if (office365GroupById != null)
			{
				IOffice365TeamChannel teamChannel = office365GroupById.getTeamChannel(false, channelId);
				if (teamChannel != null)
				{
					WebUtils.browseTo(teamChannel.getWebUrl());
				}
				else
				{
					WebUtils.browseTo(office365GroupById.getUrl());
				}
			}
			else
			{
				WebUtils.browseTo("https://teams.microsoft.com/");
			}
		}

		/// <summary>
		/// After making sure the cache is loaded it always reports the channel as visible; the
		/// cached channel arrays are not consulted.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 77, 162, 107
		})]
		public static bool isChannelHidden(string teamId, string channelId)
		{
			CacheInit.Instance.ensureInit();
			return false;
		}

		/// <summary>
		/// Loads the cache, then returns orig unchanged, including when it is null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 75, 98, 107
		})]
		public static IOffice365TeamChannel[] getFavoriteChannels(string teamId, IOffice365TeamChannel[] orig)
		{
			CacheInit.Instance.ensureInit();
			return orig;
		}

		/// <summary>
		/// When deep links are turned off in configuration, accessUrl is returned as is. Otherwise
		/// braces are stripped from fileUniqueId ({1A2B} becomes 1A2B) and used as a path segment
		/// of a Teams file link, with the other arguments added as query parameters. A null
		/// fileUniqueId throws only on this path.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 65, 130, 109, 131, 127, 70, 107, 103, 108,
			108, 108, 107, 109, 237, 57, 227, 72
		})]
		public static string createChannelDeeplink(string fileUniqueId, string fileType, string accessUrl, string siteCollectionUrl, string channelId, string teamId)
		{
			if (Office365Configuration.Office365UseTeamsDeepLink.isFalse())
			{
				return accessUrl;
			}
			string text = fileUniqueId.Replace("{", "");
			string fileUniqueId2 = text.Replace("}", "");
			UriQueryBuilder uriQueryBuilder = new UriQueryBuilder("https://teams.microsoft.com/l/file").addPathSegment(fileUniqueId2).addQueryParam("fileType", fileType).addQueryParam("objectUrl", accessUrl)
				.addQueryParam("baseUrl", siteCollectionUrl)
				.addQueryParam("serviceName=teams")
				.addQueryParam("threadId", channelId)
				.addQueryParam("groupId", teamId);
			return uriQueryBuilder.ToString();
		}

		/// <summary>
		/// Creates the CallerID on first call, with no locking.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new CallerIDImpl();
			}
			return callerID;
		}

		/// <summary>
		/// Single-value enum used as a one-time initializer: the first read of CacheInit.Instance
		/// runs the static constructor, and its constructor call loads the cache.
		/// </summary>
		[cli.Serializable]
		[InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/social/FavoriteTeamsAndChannelsHelper$CacheInit;>;")]
		[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		internal sealed class CacheInit : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static CacheInit Instance;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static CacheInit[] valuesArray;

			/// <summary>
			/// The body is empty. Calling it requires reading CacheInit.Instance, which runs the
			/// one-time load the first time.
			/// </summary>
			[LineNumberTable(66)]
			public void ensureInit()
			{
			}

			/// <summary>
			/// Skips loading if the map already has entries; otherwise it parses the stored setting
			/// without saving it again. An empty or unparsable setting still reaches
			/// createDefaultCache(true), which may write {}.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				159, 126, 162, 137, 109, 109, 15, 221, 113
			})]
			private CacheInit(string str, int i)
				: base(str, i)
			{
				lock (_cacheLock)
				{
					if (JColl.hasElements(_whiteListCache))
					{
						return;
					}
				}
				createCacheFromJson(Office365Configuration.Office365FavoriteTeamsAndChannels.getValue(), false);
			}

			[LineNumberTable(new byte[] { 159, 126, 66, 17 })]
			static CacheInit()
			{
				Instance = new CacheInit("Instance", 0);
				valuesArray = new CacheInit[1] { Instance };
			}

			/// <summary>
			/// Returns a copy, so callers cannot change the shared array.
			/// </summary>
			[LineNumberTable(1)]
			public static CacheInit[] values()
			{
				CacheInit[] result = new CacheInit[valuesArray.Length];
				Array.Copy(valuesArray, 0, result, 0, valuesArray.Length);
				return result;
			}

			[LineNumberTable(1)]
			public static CacheInit valueOf(string str)
			{
				return (CacheInit)Enum.valueOf(ClassLiteral<CacheInit>.Value, str);
			}
		}

		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
