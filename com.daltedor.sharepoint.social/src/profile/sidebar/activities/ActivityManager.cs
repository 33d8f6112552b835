/*
 * Collects user activities from registered activity sources and publishes them to listeners as
 * events. A fetch copies the source list under the instance lock and asks each source for items,
 * errors and a next-page descriptor. It packs these into an ActivityEventData, switching the event
 * type to FAILED when the fetch went badly. Events are queued on a single-thread executor, where
 * FilterActivitiesRunnable drops activities whose source is no longer registered and then
 * dispatches through the base EventDispatcher, so listeners see events in submission order. The
 * other queries also work on a snapshot of the sources so that no source is called while the lock
 * is held.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	using System;
	using System.Runtime.CompilerServices;
	using com.daltedor.sharepoint.sidebar;
	using com.daltedor.sharepoint.sidebar.events;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
	using com.daltedor.sharepoint.social.profile.sidebar.activities.sources;
	using com.daltedor.common;
	using com.daltedor.common.collections;
	using com.daltedor.configurations;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using Obvaro.SDK;
	using Obvaro.SDK.Social.Internal;
	using java.util.concurrent;
	using java.util.logging;
	using java.text;

	public class ActivityManager : EventDispatcher
	{
		/// <summary>
		/// Set by the static constructor to the type's full name plus a dot; _hasMoreData appends
		/// "HasMoreData" to it, and both are exposed through the static properties below.
		/// </summary>
		internal static string _prefix;
		
		internal static string _hasMoreData;
		
		private static Logger Log;
		
		/// <summary>
		/// Pattern has no zone field; getLastDateForSource parses stored values with it.
		/// </summary>
		private static SimpleDateFormat format;
		
		/// <summary>
		/// Guarded by the instance lock: the Synchronized methods and the lock (this) blocks both
		/// lock on this object.
		/// </summary>
		private java.util.List _sources;
		
		private IConfigurationProvider _configProvider;
		
		/// <summary>
		/// A single worker thread runs queued events one at a time, in the order fireEvent
		/// submitted them.
		/// </summary>
		private ExecutorService _eventsExecutor;
		
		protected internal string _feedName;
		
		static ActivityManager()
		{
			_prefix = typeof(ActivityManager).FullName + ".";
			_hasMoreData = _prefix + "HasMoreData";
			Log = Logger.getLogger(typeof(ActivityManager).FullName);
			format = new SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss");
		}
		
		/// <summary>
		/// Works on the given array directly, without taking a snapshot. Each non-null source is
		/// initialized, then queried; an exception from one source is logged and counted, and the
		/// loop goes on to the next.
		/// </summary>
		protected internal virtual void fetchActivities(FeedGetParams getPrms, ActivityEventType type, IActivitySource[] sources)
		{
			if (isUpdated(getPrms, sources))
			{
				Log.fine("All sources are uptodate.");
				return ;
			}
			
			java.util.Date now = new java.util.Date();
			// Filled in the finally block, so it holds the key of every non-null source, including
			// those that threw.
			java.util.ArrayList sourcesOk = new java.util.ArrayList(sources.Length);
			
			Log.fine("Starting to fetch activities");
			// Null sources are logged but not counted, so with one null and one throwing source
			// the count is 1 against a length of 2.
			int failuresNumber = 0;
			java.util.ArrayList activities = new java.util.ArrayList();
			java.util.ArrayList errors = new java.util.ArrayList();
			java.util.HashMap hashtable = new java.util.HashMap();
			
			foreach (IActivitySource source in sources)
			{
				try
				{
					if (source == null)
					{
						Log.log(Level.SEVERE, new java.lang.StringBuilder("Activity source is null !!! sources.length : ").append(sources.Length).toString());
						continue;
					}
					source.ensureInitailized();
					ActivitySourceResult result = source.getActivities(getPrms);
					if (result != null)
					{
						activities.addAll(java.util.Arrays.asList((object[])result.getItems()));
						string[] en = result.getErrors();
						if (en != null)
						{
							errors.addAll(java.util.Arrays.asList((object[])en));
						}
						
						// Keyed by source key; a later source with the same key overwrites the
						// earlier descriptor.
						hashtable.put(source.getSourceKey(), result.getNextPageDescriptor());
					}
				}
				catch (System.Exception e)
				{
					failuresNumber++;
					Log.log(Level.SEVERE, new java.lang.StringBuilder("Failed fetching activties for source: ").append((object)source).toString(), e);
				}
				finally
				{
					if (source != null)
					{
						sourcesOk.add(source.getSourceKey());
					}
				}
			}
			// && binds tighter than ||. Example: three sources that all throw give 3 == 3, so the
			// event is FAILED. One source returning errors and no items also gives FAILED. An
			// empty array keeps the given type.
			if (sources.Length > 0 && failuresNumber == sources.Length || (errors != null && errors.size() > 0 && activities.size() == 0))
			{
				type = ActivityEventType.FAILED;
			}
			
			// now was taken before any source was queried, so it marks when the fetch started.
			ActivityEventData data = new ActivityEventData(now, getPrms, sourcesOk, activities, errors, hashtable);
			fireEvent(new ActivityEvent(type, data));
		}
		
		/// <summary>
		/// Returns true if all sources are up-to-date.
		/// </summary>
		// can return true even if no sources returned results
		public virtual bool isUpdated(FeedGetParams getPrms, IActivitySource[] sources)
		{
		    // Only an EnsureUpdated refresh can skip the fetch; an empty or all-null array then
		    // counts as up to date.
		    if (!(getPrms.refreshType is RefreshType.EnsureUpdated))
		    {
		        return false;
		    }
		    foreach (IActivitySource source in sources)
		    {
		        if (source == null)
		            continue;
		        if (!source.isUpdated(getPrms.refreshType))
		        {
		            return false;
		        }
		    }
		    return true;
		}
		
		/// <summary>
		/// Returns at once; filtering and dispatch happen later on the executor thread.
		/// </summary>
		protected internal virtual void fireEvent(ActivityEvent e)
		{
			// this is done to ensure strict order of events - So that on Activities fetch alert the UI
			// will refresh in the right order according to the order of creation of events
			_eventsExecutor.submit((java.lang.Runnable) new FilterActivitiesRunnable(this, e));
		}
		
		public virtual void fetchActivities(FeedGetParams getPrms, ActivityEventType type)
		{
			// copy sources to avoid deadlock (another thread may invoke lock on this)
			IActivitySource[] sources = null;
			lock (this)
			{
				// Snapshot taken under the lock; the sources are then called outside it.
				sources = (IActivitySource[]) _sources.toArray(new IActivitySource[0]);
			}
			
			fetchActivities(getPrms, type, sources);
		}
		
		/// <summary>
		/// Linear scan that returns the first source whose key is equal, or null. It runs on the
		/// executor thread during filtering, so the result reflects registrations at dispatch time.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private IActivitySource getSourceByKey(string key)
		{
		    java.util.Iterator iterator = _sources.iterator();
		    while (iterator.hasNext())
		    {
		        IActivitySource source = (IActivitySource) iterator.next();
		        if (source.getSourceKey().Equals(key))
		        {
		            return source;
		        }
		    }
				return null;
		}
		
		/// <summary>
		/// The configuration provider is the store that getLastDateForSource reads from.
		/// </summary>
		public ActivityManager()
		{
			_eventsExecutor = Executors.newSingleThreadExecutor();
			_sources = new java.util.ArrayList();
			_configProvider = ExtensionsHelper.getConfigurationProvider();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual void addSource(IActivitySource source)
		{
			// A null source is not added; a new Throwable is logged only to record the caller's
			// stack.
			if (source == null)
			{
				Log.log(Level.SEVERE, "addSource ", new java.lang.Throwable());
			}
			else
			{
				_sources.add(source);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool hasSource(IActivitySource source)
		{
			return _sources.contains(source);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual void removeSource(IActivitySource source)
		{
			// Removes the first element equal to source; nothing happens if it is absent.
			_sources.remove((object) source);
		}
		
		protected internal virtual void fetchActivities(FeedGetParams getPrms, params IActivitySource[] sources)
		{
			fetchActivities(getPrms, ActivityEventType.UPDATE, sources);
		}
		
		public virtual void fetchActivities(FeedGetParams getPrms)
		{
			fetchActivities(getPrms, ActivityEventType.UPDATE);
		}
		
		private static java.util.Date toUTC(java.util.Date local)
		{
			return DateTimeConverter.localToUTC(local);
		}
		
		/// <summary>
		/// Returns the latest activity date strictly after prevMaxDate, or prevMaxDate itself when
		/// none is later. Example: previous 10:00 with activities at 09:00, 12:00 and 11:00 gives
		/// 12:00.
		/// </summary>
		private static java.util.Date getMaxDate(java.util.Date prevMaxDate, IUserActivity[] activities)
		{
			java.util.Date max = prevMaxDate;
			
			foreach (IUserActivity activity in activities)
			{
				java.util.Date date = activity.getDate();
				if (prevMaxDate.before(date) && max.before(date))
				{
					max = date;
				}
			}
			
			return max;
		}
		
		/// <summary>
		/// Reads a value stored under the source key. An empty value, or one that fails to parse,
		/// yields defaultDate; parse failures are also logged.
		/// </summary>
		private java.util.Date getLastDateForSource(IActivitySource source, java.util.Date defaultDate)
		{
		    string lastDate = _configProvider.getProperty(source.getSourceKey());
		    try
            {
                return !JTextUtil.IsNullOrEmpty(lastDate)
                           ? format.parse(lastDate)
                           : defaultDate;
            }
            catch (System.Exception e)
            {
                Log.log(Level.SEVERE, "Failed parsing date from storage", e);
                return defaultDate; 
            }
		}
		
		/// <summary>
		/// Merges the types of all sources in source order and drops a type whose getType equals
		/// one already collected. When two sources report the same type, the first source's object
		/// is kept.
		/// </summary>
		public virtual java.util.List getSupportedActivityTypes()
		{
			java.util.ArrayList resultTypes = new java.util.ArrayList(20);
			
			// copy sources to avoid deadlock (another thread may
			// invoke lock on this)
			IActivitySource[] sources = null;
			lock (this)
			{
				sources = (IActivitySource[]) _sources.toArray(new IActivitySource[0]);
			}
			
			foreach (IActivitySource source in sources)
			{
				java.util.List types = source.getSupportedActivityTypes();
				if (types != null)
				{
					java.util.List selectedTypes = JColl.select(types, new NewActivityTypePredicate(this, resultTypes));
						
					resultTypes.addAll(selectedTypes);
				}
			}
			
			return resultTypes;
		}
		
		/// <summary>
		/// Returns the first answer that is not None, in source order; None when there are no
		/// sources or every source answers None.
		/// </summary>
		public virtual Boolean3 isActivityTypeInFilter(IFeedItemView feedItemView, IWrappedMap _activityStates)
		{
			
			Boolean3 canDispaly = Boolean3.None;
			
			// copy sources to avoid deadlock (another thread may
			// invoke lock on this)
			IActivitySource[] sources = null;
			lock (this)
			{
				sources = (IActivitySource[]) _sources.toArray(new IActivitySource[0]);
			}
			
			foreach (IActivitySource source in sources)
			{
				canDispaly = source.isActivityTypeInFilter(feedItemView, _activityStates);
				if (canDispaly != Boolean3.None)
				{
					break;
				}
			}
			return canDispaly;
		}
		
		/// <summary>
		/// Stops at the first source that reports another page.
		/// </summary>
		public virtual bool hasNextPageInFeed(FeedGetParams getPrms)
		{
		    // copy sources to avoid deadlock (another thread may invoke lock on this)
		    java.util.Iterator iterator;
		    lock (this)
		    {
		        iterator = new java.util.ArrayList(_sources).iterator();
		    }
		    while (iterator.hasNext())
		    {
		        IActivitySource source = (IActivitySource) iterator.next();
		        if (source.hasNextPageInFeed(getPrms))
		        {
		            return true;
		        }
		    }
	        return false;
		}
		
		/// <summary>
		/// A null descriptor on one side yields the other, so two nulls give null. An unregistered
		/// key also gives null; otherwise the owning source chooses.
		/// </summary>
		public virtual object getMaxNextPageDescriptor(string sourceKey, object o1, object o2)
		{
			if (o1 == null)
			{
				return o2;
			}
			if (o2 == null)
			{
				return o1;
			}
			IActivitySource source = getSourceByKey(sourceKey);
			if (source == null)
				return null;
			return source.getMaxNextPageDescriptor(o1, o2);
		}
		
		/// <summary>
		/// EnsureUpdated carries its own interval in minutes; every other refresh type uses the
		/// configured activities interval.
		/// </summary>
		public static int getActivitiesInterval(RefreshType refreshType)
		{
		    if (refreshType is RefreshType.EnsureUpdated)
			{
			    RefreshType.EnsureUpdated ensureType = (RefreshType.EnsureUpdated) refreshType;
			    return ensureType.IntervalInMinutes;
			}
	        return SocialConfiguration.ActivitiesInterval.getInt();
		}
		
		public virtual string getFeedName()
		{
			return _feedName;
		}
		
		public virtual void setFeedName(string feedName)
		{
			this._feedName = feedName;
		}
		
		/// <summary>
		/// Routes base-class dispatch through the executor queue; the cast expects an
		/// ActivityEvent.
		/// </summary>
		protected override void fireEvent(Event e)
		{
			fireEvent((ActivityEvent) e);
		}
		
		/// <summary>
		/// Dispatches directly to listeners. The runnable uses this so that an event already on the
		/// executor is not queued again through the overridden fireEvent.
		/// </summary>
		internal void fireBaseEvent(Event paramEvent)
		{
			base.fireEvent(paramEvent);
		}
		
		public static string Prefix
		{
			get
			{
				return _prefix;
			}
		}
		
		public static string HasMoreData
		{
			get
			{
				return _hasMoreData;
			}
		}

		/// <summary>
		/// Runs on the executor thread for each submitted event.
		/// </summary>
		internal class FilterActivitiesRunnable : LocalizedRunnable
		{
			internal ActivityManager _manager;
			
			private ActivityEvent _event;
			
			internal FilterActivitiesRunnable(ActivityManager am, ActivityEvent ae)
			{
				_manager = am;
				_event = ae;
			}
			
			protected internal override void doRun()
			{
				java.util.List newList = _event.getActivityData().getActivities();
				java.util.ArrayList supportedTypes = new java.util.ArrayList();
				java.util.Iterator iterator = newList.iterator();
				while (iterator.hasNext())
				{
					IUserActivity act = (IUserActivity) iterator.next();
					// Only activities whose source key is registered when the runnable runs are
					// kept, so items from a source removed between fetch and dispatch are dropped.
					if (_manager.getSourceByKey(act.getSourceKey()) != null)
					{
						supportedTypes.add(act);
					}
				}
				
				// Copies every field of the original data and replaces only the activity list with
				// the filtered one.
				ActivityEventData data = new ActivityEventData(_event.getActivityData().getStartTime(), _event.getActivityData().getFeedGetParams(), _event.getActivityData().getSourceKeys(), supportedTypes, _event.getActivityData().getErrors(), _event.getActivityData().getNextPageDescriptors());
				ActivityEvent dataEvent = new ActivityEvent((ActivityEventType) _event.getType(), data);
				_manager.fireBaseEvent(dataEvent);
			}
		}
		
		internal class NewActivityTypePredicate : java.lang.Object, Predicate
		{
			internal ActivityManager _manager;
			
			private java.util.List _resultTypes;
			
			internal NewActivityTypePredicate(ActivityManager am, java.util.List l)
			{
				_manager = am;
				_resultTypes = l;
			}
			
			/// <summary>
			/// Accepts the type only if no collected type has an equal getType value. The check
			/// uses _resultTypes as it stands when evaluate is called.
			/// </summary>
			public virtual bool evaluate(IActivityType actType)
			{
				bool accept = true;
				java.util.Iterator iterator = _resultTypes.iterator();
				while (iterator.hasNext())
				{
					IActivityType resultType = (IActivityType) iterator.next();
					if (actType.getType().Equals(resultType.getType()))
					{
						accept = false;
						break;
					}
				}
				return accept;
			}
			
			/// <summary>
			/// Untyped entry point used through Predicate; it casts to IActivityType and delegates.
			/// </summary>
			public virtual bool evaluate(object obj)
			{
				return this.evaluate((IActivityType) obj);
			}
		}
	}
}
