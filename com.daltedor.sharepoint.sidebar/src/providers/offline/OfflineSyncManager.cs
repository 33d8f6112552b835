using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.providers.offline
{
	/// <summary>
	/// Follows the libraries handed to the sync client until their local copy exists. A scheduled
	/// check (which tests switch off) looks for the local folders and reloads the sites list when
	/// one appeared, so the offline site shows it.
	/// </summary>
	public class OfflineSyncManager : java.lang.Object
	{
		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(OfflineSyncManager).FullName);

		private const int CheckIntervalMillis = 30000;

		private static readonly OfflineSyncManager _instance = new OfflineSyncManager();

		private static volatile bool _runScheduledTasks = true;

		private readonly java.util.List _pendingLocations = new java.util.ArrayList();

		private readonly System.Threading.Timer _timer;

		private OfflineSyncManager()
		{
			_timer = new System.Threading.Timer(state => checkPendingLocations(), null, CheckIntervalMillis, CheckIntervalMillis);
		}

		public static OfflineSyncManager Instance => _instance;

		public static OfflineSyncManager getInstance()
		{
			return _instance;
		}

		public static void setRunScheduledTasks()
		{
			_runScheduledTasks = true;
		}

		public static void unsetRunScheduledTasks()
		{
			_runScheduledTasks = false;
		}

		/// <summary>Starts following a library that was handed to the sync client.</summary>
		public virtual void onNewLocation(ViewItem location)
		{
			if (location == null)
			{
				return;
			}
			lock (_pendingLocations)
			{
				if (!_pendingLocations.contains(location))
				{
					_pendingLocations.add(location);
				}
			}
		}

		/// <summary>The locations whose local copy is not there yet.</summary>
		public virtual ViewItem[] getPendingLocations()
		{
			lock (_pendingLocations)
			{
				return (ViewItem[])_pendingLocations.toArray(new ViewItem[_pendingLocations.size()]);
			}
		}

		/// <summary>Drops the locations now synced locally; reloads the sites list when there were any.</summary>
		public virtual void checkPendingLocations()
		{
			if (!_runScheduledTasks)
			{
				return;
			}
			bool synced = false;
			foreach (ViewItem location in getPendingLocations())
			{
				try
				{
					string path = ViewItem.getOfflineItemLocalPath(location);
					if (JTextUtil.notEmpty(path) && new java.io.File(path).exists())
					{
						lock (_pendingLocations)
						{
							_pendingLocations.remove(location);
						}
						synced = true;
					}
				}
				catch (System.Exception e)
				{
					Log.log(java.util.logging.Level.FINE, "Checking the local copy of " + location.getFullUrl() + " failed", e);
				}
			}
			if (synced)
			{
				ExtensionsHelper.getConfigurationProvider().reloadSitesList();
			}
		}
	}
}
