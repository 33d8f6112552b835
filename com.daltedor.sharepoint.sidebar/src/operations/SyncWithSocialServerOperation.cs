/*
 * Runs a chain of sync steps between the sidebar and a social server, coordinated through one
 * static bit set that all instances share. The constructor trims each request's mode to what the
 * configuration allows. onStart merges that mode into the shared set. nextOperation then drains
 * the set one lowest bit at a time and builds the step operation that matches each bit. A request
 * that arrives while a chain is running only adds its bits, so overlapping requests join that
 * chain instead of starting a second one. The nested SocialSyncManager singleton starts requests
 * when the social server, sites or favorites change.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using System;
	using System.Runtime.CompilerServices;
	using global::com.daltedor.common;
	using global::com.daltedor.configurations;
	using global::com.daltedor.contentlibrary;
	using global::com.daltedor.settings;
	using global::com.daltedor.utils;
	using global::com.daltedor.sharepoint.sidebar;
	using global::com.daltedor.sharepoint.sidebar.extensions;
	using global::com.daltedor.sharepoint.sidebar.favorites;
	using global::com.daltedor.sharepoint.sidebar.social;
	using global::java.lang;
	using global::java.util;
	using global::java.util.logging;

	/// <summary>
	/// Each public step constant is a single bit, and getNext runs the steps from the lowest bit
	/// up. The order is ProvideSites, site configuration, favorites, the two MyLinks steps and then
	/// migration.
	/// </summary>
	public class SyncWithSocialServerOperation : SyncMyLinksOperation
	{
		/// <summary>
		/// Set in the static constructor to the logger named after SyncMyLinksOperation, so this
		/// class logs under the base class's logger name.
		/// </summary>
		private static Logger Log;

		public const int ProvideSites = 1;

		public const int SyncSitesConfiguration = 16;

		public const int SyncFavorites = 256;

		public const int SyncSitesWithMyLinks = 4096;

		public const int SyncFavoritesWithMyLinks = 65536;

		public const int MigrateFavoritesAndSites = 131072;

		/// <summary>
		/// This is the sign bit, the highest bit of an int. Because getNext takes the lowest bit
		/// first, it hands this bit out only after every real step. nextOperation maps it to no
		/// operation, which ends the chain, and clearing it leaves the shared set at zero.
		/// </summary>
		private const int LastBit = -2147483648;

		private const int SyncClients = SyncSitesConfiguration | SyncFavorites;

		private const int EnterpriseOperations = SyncSitesConfiguration | SyncFavorites | ProvideSites;

		/// <summary>
		/// Refresh and RequireSocialServer have the same value: the four steps that need a social
		/// server.
		/// </summary>
		public const int Refresh = SyncSitesConfiguration | SyncFavorites | SyncSitesWithMyLinks | SyncFavoritesWithMyLinks;

		public const int RequireSocialServer = SyncSitesConfiguration | SyncFavorites | SyncSitesWithMyLinks | SyncFavoritesWithMyLinks;

		public const int All = SyncSitesConfiguration | SyncFavorites | ProvideSites | SyncSitesWithMyLinks | SyncFavoritesWithMyLinks | MigrateFavoritesAndSites;

		/// <summary>
		/// The pending step bits of the chain that is running now, shared across instances and read
		/// or changed only under the class lock. Zero means no chain is running.
		/// </summary>
		private static int _operations = 0;

		private readonly int _mode;

		/// <summary>
		/// The bit last taken from the shared set for this chain.
		/// </summary>
		private int _runningOperation;

		public SyncWithSocialServerOperation(int mode, bool disableUI)
			: base(Messages.SyncWithSocialServerOperation, null, null)
		{
			// Each mask clears the steps that cannot run under the current settings. For example,
			// All with no social server keeps only ProvideSites | MigrateFavoritesAndSites.
			if (JTextUtil.IsNullOrEmpty(ProvisioningConfiguration.getProvisioningConfiguration().getSyncSitesWithMyLinks()))
			{
				mode &= ~SyncSitesWithMyLinks;
			}
			if (com.daltedor.configurations.SocialConfiguration.ShareLocations.isFalse())
			{
				mode &= ~SyncClients;
			}
			if (!JUIUtil.showEnterpriseContent())
			{
				mode &= ~EnterpriseOperations;
			}
			if (this.getSocialServer() == null)
			{
				mode &= ~RequireSocialServer;
			}
			// Adding LastBit keeps the shared set non-zero until the last real step has been
			// handed out. While that last step runs, ifRun still sees a running chain and merges
			// new bits into it rather than starting another.
			this._mode = (mode | LastBit);
			Log.log(Level.FINE, JTextUtil.format("new SyncWithSocialServerOperation with mode {0}, social server: {1}, account name: {2}", new object[]
			{
				SyncWithSocialServerOperation.getOperationNames(this._mode),
				this.getSocialServer(),
				this.getAccountName()
			}));
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		protected internal override OperationBase nextOperation()
		{
			// Each call both takes the next bit and removes it from the shared set, so the steps
			// are consumed in order and none is repeated.
			int num = SyncWithSocialServerOperation.getNext(this._runningOperation);
			int num2 = num;
			this._runningOperation = num;
			if (num2 != ProvideSites)
			{
				if (num2 != SyncSitesConfiguration)
				{
					if (num2 != SyncFavorites)
					{
						if (num2 != SyncSitesWithMyLinks)
						{
							if (num2 != SyncFavoritesWithMyLinks)
							{
								if (num2 != MigrateFavoritesAndSites)
								{
									// Reached for LastBit, or for 0 when the set is already empty,
									// and ends the chain.
									return null;
								}
								// The migration data is initialised before the migration operation
								// is created.
								SidebarMigration365Operation.initData();
								return new SidebarMigration365Operation(SideBarViewPart.getMainSidebarView(false), this);
							}
							else
							{
								return new SyncFavoritesWithMyLinksOperation(this);
							}
						}
						else
						{
							return new SyncSitesWithMyLinksOperation(this);
						}
					}
					else
					{
						return new SyncFavoritesOperation(this);
					}
				}
				else
				{
					return new SyncSitesOperation(this);
				}
			}
			else
			{
				return new ProvideSitesFromSocialServerOperation(this);
			}
		}

		/// <summary>
		/// Builds a space-separated list of step names for log messages. Its order is not the order
		/// in which the steps run.
		/// </summary>
		private static string getOperationNames(int operations)
		{
			StringBuffer stringBuffer = new StringBuffer();
			// The test is for a positive result, so a flag that is set shows up here only when it
			// is also a positive bit.
			if ((ProvideSites & operations) > 0)
			{
				stringBuffer.append("ProvideSitesFromSocialServerOperation ");
			}
			if ((SyncSitesWithMyLinks & operations) > 0)
			{
				stringBuffer.append("SyncSitesWithMyLinksOperation ");
			}
			if ((SyncFavoritesWithMyLinks & operations) > 0)
			{
				stringBuffer.append("SyncFavoritesWithMyLinksOperation ");
			}
			if ((SyncSitesConfiguration & operations) > 0)
			{
				stringBuffer.append("SyncSitesOperation ");
			}
			if ((SyncFavorites & operations) > 0)
			{
				stringBuffer.append("SyncFavoritesOperation ");
			}
			return stringBuffer.toString();
		}

		private static int getNext(int finished)
		{
			int result;
			// The class lock guards the shared set against ifRun on other threads.
			lock (ikvm.@internal.ClassLiteral<SyncWithSocialServerOperation>.Value)
			{
				if (SyncWithSocialServerOperation._operations == 0)
				{
					result = 0;
				}
				else
				{
					// This finds the lowest set bit. For example, with the set at 16 | 256 |
					// LastBit it returns 16 and leaves 256 | LastBit. Later calls return 256, then
					// LastBit, and then 0.
					int num = 1;
					while ((num & SyncWithSocialServerOperation._operations) == 0)
					{
						num <<= 1;
					}
					SyncWithSocialServerOperation._operations &= ~num;
					SyncWithSocialServerOperation.Log.log(Level.FINE, JTextUtil.format("new operation: {0}, operations: {1}", new object[]
					{
						SyncWithSocialServerOperation.getOperationNames(num),
						SyncWithSocialServerOperation.getOperationNames(SyncWithSocialServerOperation._operations)
					}));
					result = num;
				}
			}
			return result;
		}

		private static bool ifRun(int mode)
		{
			bool result;
			lock (ikvm.@internal.ClassLiteral<SyncWithSocialServerOperation>.Value)
			{
				SyncWithSocialServerOperation.Log.log(Level.FINE, JTextUtil.format("before start with mode {0}, operations: {1}", new object[]
				{
					SyncWithSocialServerOperation.getOperationNames(mode),
					SyncWithSocialServerOperation.getOperationNames(SyncWithSocialServerOperation._operations)
				}));
				// A non-zero set before the merge means a chain is already draining it and will
				// pick up the new bits.
				bool flag = SyncWithSocialServerOperation._operations != 0;
				SyncWithSocialServerOperation._operations |= mode;
				SyncWithSocialServerOperation.Log.log(Level.FINE, JTextUtil.format("RUN: new operations - {0}", new object[]
				{
					SyncWithSocialServerOperation.getOperationNames(SyncWithSocialServerOperation._operations)
				}));
				// Returns true only to the caller that found the set empty, so only that caller
				// runs the chain.
				result = !flag;
			}
			return result;
		}

		static SyncWithSocialServerOperation()
		{
			SyncWithSocialServerOperation.Log = Logger.getLogger(typeof(SyncMyLinksOperation).FullName);
		}

		/// <summary>
		/// Does no work itself; each step is the separate operation that nextOperation returns.
		/// </summary>
		protected internal override void doRun()
		{
		}

		protected internal override void onError(global::System.Exception e)
		{
			SyncWithSocialServerOperation.Log.log(Level.SEVERE, "SyncWithSocialServerOperation : failed.", e);
		}

		protected internal override bool onStart()
		{
			bool result;
			// When _mode is zero, the request is dropped without touching the shared set.
			if (this._mode == 0)
			{
				result = false;
			}
			else
			{
				// When ifRun returns false, this request's bits have already been merged into the
				// running chain.
				result = SyncWithSocialServerOperation.ifRun(this._mode);
			}
			return result;
		}

		[Serializable]
		public sealed class SocialSyncManager : java.lang.Enum, SocialServerListener, RegisteredSitesListener, IFavoritesEventListener
		{
			internal static SyncWithSocialServerOperation.SocialSyncManager _instance;

			private ISiteConfiguration _lastSyncedServer;

			private SyncWithSocialServerOperation.SyncInterceptor _syncInterceptor;

			private static SyncWithSocialServerOperation.SocialSyncManager[] _values;

			public void forInit()
			{
			}

			public static void runSync(int level, OperationBase.ExecuteMode mode)
			{
				// An installed interceptor that returns true takes over the request, and no
				// operation is created.
				bool flag = SyncWithSocialServerOperation.SocialSyncManager._instance._syncInterceptor != null && SyncWithSocialServerOperation.SocialSyncManager._instance._syncInterceptor.onSync(level);
				if (!flag)
				{
					try
					{
						new SyncWithSocialServerOperation(level, false).start(mode);
					}
					catch (global::System.Exception exception)
					{
						// A failure to create or start the operation is logged and not passed on
						// to the event source that caused it.
						SyncWithSocialServerOperation.Log.log(Level.SEVERE, "Cannot start sync.", exception);
					}
				}
			}

			private SocialSyncManager(string str, int i)
				: base(str, i)
			{
				// Remembers the server that sites were last synced against, which onSitesChnage
				// compares with the current one.
				this._lastSyncedServer = UserProfileHelper.getSocialServerConfiguration();
				SocialServerTracker.addListener(this);
				RegisteredSitesTracker.addRegisteredSitesListener(this);
				ExtensionsHelper.getConfigurationProvider().getFavoriteList().addListener(this);
				GC.KeepAlive(this);
			}

			private void onChange(IFavorite fav, bool isLast)
			{
				// Starts a favorites sync only for the last change of a batch, and only for a
				// synced item that was modified and should be synced.
				if (isLast && fav is ILocalSyncedItem && SyncHelper.wasModified((ILocalSyncedItem)((object)fav)) && SyncHelper.shouldBeSynced((ILocalSyncedItem)((object)fav)))
				{
					SyncWithSocialServerOperation.SocialSyncManager.runSync(SyncWithSocialServerOperation.SyncFavorites, OperationBase.ExecuteMode.Async);
				}
			}

			static SocialSyncManager()
			{
				SyncWithSocialServerOperation.SocialSyncManager._instance = new SyncWithSocialServerOperation.SocialSyncManager("Instance", 0);
				SyncWithSocialServerOperation.SocialSyncManager._values = new SyncWithSocialServerOperation.SocialSyncManager[]
				{
					SyncWithSocialServerOperation.SocialSyncManager._instance
				};
			}

			public void onSocialServerChangeStart()
			{
			}

			public void onSocialServerChange(IProperties prms)
			{
				this._lastSyncedServer = UserProfileHelper.getSocialServerConfiguration();
				// When the event asks to be run directly, the full sync runs in Sync mode;
				// otherwise it runs Async.
				OperationBase.ExecuteMode mode = ((prms != null && JTextUtil.isTrue(prms.getString("PARAM_RUN_EVENT_DIRECTLY"))) ? OperationBase.ExecuteMode.Sync : OperationBase.ExecuteMode.Async);
				SyncWithSocialServerOperation.SocialSyncManager.runSync(SyncWithSocialServerOperation.All, mode);
			}

			public void onSitesChnage(bool allowSync)
			{
				// Site changes trigger a sync only while the social server is the same as at the
				// last full sync. A server change is handled by onSocialServerChange, which runs
				// every step.
				if (allowSync && SocialServerTracker.sameSiteConfigs(this._lastSyncedServer, UserProfileHelper.getSocialServerConfiguration()))
				{
					SyncWithSocialServerOperation.SocialSyncManager.runSync(SyncWithSocialServerOperation.SyncSitesConfiguration, OperationBase.ExecuteMode.Async);
				}
			}

			public void added(ProvisionedFavoriteFolder parent, IFavorite favorite)
			{
				this.onChange(favorite, true);
			}

			public void added(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child)
			{
			}

			public void removed(ProvisionedFavoriteFolder parent, IFavorite favorite, bool isLast)
			{
				// Removing a favorite that has no sync origin does not trigger a sync.
				if (favorite.getSyncOrigin() != null)
				{
					this.onChange(favorite, isLast);
				}
			}

			public void removed(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, bool isLast)
			{
			}

			public void modified(ProvisionedFavoriteFolder parent, IFavorite favorite, string changeType)
			{
				this.onChange(favorite, true);
			}

			public void modified(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, string changeType)
			{
			}

			public void orderChanged(ProvisionedFavoriteFolder folder)
			{
			}

			public void setSyncInterceptor(SyncWithSocialServerOperation.SyncInterceptor syncInterceptor)
			{
				this._syncInterceptor = syncInterceptor;
			}

			public static SyncWithSocialServerOperation.SocialSyncManager[] values()
			{
				// Returns a fresh array each time, so callers cannot change the stored one.
				SyncWithSocialServerOperation.SocialSyncManager[] array = SyncWithSocialServerOperation.SocialSyncManager._values;
				SyncWithSocialServerOperation.SocialSyncManager[] copy = new SyncWithSocialServerOperation.SocialSyncManager[array.Length];
				global::System.Array.Copy(array, 0, copy, 0, array.Length);
				return copy;
			}

			public static SyncWithSocialServerOperation.SocialSyncManager valueOf(string str)
			{
				return (SyncWithSocialServerOperation.SocialSyncManager)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SyncWithSocialServerOperation.SocialSyncManager>.Value, str);
			}

			public static SyncWithSocialServerOperation.SocialSyncManager Instance
			{
				get
				{
					return SyncWithSocialServerOperation.SocialSyncManager._instance;
				}
			}
		}

		public interface SiteLinksAvailableListener
		{
			void linksAvailable(List l);
		}

		public interface SyncInterceptor
		{
			/// <summary>
			/// Receives the requested step bits; a true result suppresses the sync that runSync
			/// would otherwise start.
			/// </summary>
			bool onSync(int i);
		}
	}
}
