/*
 * Builds the "Updates" social activity manager, which registers every source from a documents
 * source provider and then polls for new activity on a java.util.Timer. FetchTimerTask runs on
 * that timer, reads the configured activities interval and asks the manager to fetch its feed with
 * an ensure-updated refresh. The timer and its first-run delay are shared by pollUpdates and
 * cancelTimer, and changes to the interval setting or disposal reschedule or stop it.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	using com.daltedor.common;
	using com.daltedor.configurations;
	using com.daltedor.sharepoint.social.profile.sidebar.activities.sources;
	using com.daltedor.settings;
	using IKVM.Attributes;
	using ikvm.@internal;
	using java.util;
	using System.Runtime.CompilerServices;

	using Obvaro.SDK.Social.Internal;
	public class UpdatesActivityManager : SocialActivityManager
	{
		private const long MILLIS_IN_MINUTE = 60000L;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.logging.Logger Log;

		private static CallerID _callerId;

		static UpdatesActivityManager()
		{
			SocialActivityManager.ClassInit();
			Log = java.util.logging.Logger.getLogger(ClassLiteral<UpdatesActivityManager>.Value.getName(), getCallerId());
		}

		private Timer _timer;
		private long _initTimerDelay;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UpdatesActivityManager(): base("Updates")
		{
			// The first poll waits one minute, or ten seconds in a standalone window.
			_initTimerDelay = !JUIUtil.STANDALONE_WINDOW ? 60000L : 10000L;

			DocumentsActivitiesSourceProvider sourceProevider = (DocumentsActivitiesSourceProvider) this.forDisposal(new DocumentsActivitiesSourceProvider());
			IActivitySource[] sources;
			int count = (sources = sourceProevider.getSources()).Length;
			for (int i = 0; i < count; i++)
			{
				IActivitySource source = sources[i];
				addSource(source);
			}

			sourceProevider.addListener(this);

			pollUpdates();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void pollUpdates()
		{
			cancelTimer();
			// Cancelling first means a zero or negative interval leaves polling switched off.
			if (((BaseConfigurationElement) SocialConfiguration.ActivitiesInterval).getInt() > 0)
			{
				Log.fine("Scheduling updates polling");
				_timer = new Timer("ActivityManager");
				// The run period is fixed at 61000 ms; the interval setting only enables polling
				// and is passed on to each refresh.
				_timer.schedule(new FetchTimerTask(this), _initTimerDelay, 61000L);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cancelTimer()
		{
			if (_timer != null)
			{
				_timer.cancel();
				_timer = null;
				// Zeroing the delay makes a rescheduled timer fetch at once, e.g. after an
				// interval change.
				_initTimerDelay = 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void handleSocialSettingsChanged(ISettingsEnum elem)
		{
			// Reference comparison, so only this setting triggers a reschedule.
			if ((object) elem == (object) SocialConfiguration.ActivitiesInterval)
			{
				pollUpdates();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void disposeInternal()
		{
			cancelTimer();
			base.disposeInternal();
		}

		/// <summary>
		/// Created on first call and reused afterwards; the static constructor uses it for the
		/// logger.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (_callerId == null)
			{
				_callerId = new CallerIdentity();
			}
			return _callerId;
		}

		private sealed class CallerIdentity : CallerID
		{
			internal CallerIdentity()
			{
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class FetchTimerTask : LocalizableTimerTask
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private SocialActivityManager _manager;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public FetchTimerTask(SocialActivityManager manager)
			{
				_manager = manager;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void runTask()
			{
				int interval = ((BaseConfigurationElement) SocialConfiguration.ActivitiesInterval).getInt();
				UpdatesActivityManager.Log.fine("Refreshing updates");
				// The current interval travels with each request.
				FeedGetParams feedParams = new FeedGetParams(new Obvaro.SDK.Social.Internal.RefreshType.EnsureUpdated(interval));
				feedParams.feedName = _manager.getFeedName();
				_manager.fetchActivities(feedParams);
			}
		}
	}
}
