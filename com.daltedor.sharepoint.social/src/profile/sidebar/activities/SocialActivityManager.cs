using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.sharepoint.social.profile.sidebar.activities.sources;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	/// <summary>
	/// An activity manager for one feed. It takes the social server's feed source from its source
	/// provider and follows the provider (sources added, removed, modified or to update), and hears
	/// the social settings' changes, which subclasses handle.
	/// </summary>
	public class SocialActivityManager : ActivityManager, SourceProviderEventListener
	{
		private ISettingChangeListener _settingsListener;

		/// <summary>Makes sure the class is initialized (called from subclasses' static initializers).</summary>
		internal static void ClassInit()
		{
		}

		public SocialActivityManager(string feedName)
		{
			setFeedName(feedName);
			SocialSourceProvider provider = (SocialSourceProvider)forDisposal(new SocialSourceProvider(feedName, true));
			foreach (IActivitySource source in provider.getSources())
			{
				addSource(source);
			}
			provider.addListener(this);
			_settingsListener = SocialConfiguration.addHandler(new SettingsListener(this));
		}

		/// <summary>A social setting changed; nothing to do by default.</summary>
		protected internal virtual void handleSocialSettingsChanged(ISettingsEnum elem)
		{
		}

		public virtual void handleEvent(SourceProviderEvent e)
		{
			IActivitySource[] sources = e.getSource();
			if (sources == null)
			{
				return;
			}
			if (e.getType() == SourceProviderEventType.ForceUpdate)
			{
				// The source's contents changed (colleagues added or cleared): its items are fetched
				// again and merged into those shown.
				Obvaro.SDK.Social.Internal.FeedGetParams prms = new Obvaro.SDK.Social.Internal.FeedGetParams(new Obvaro.SDK.Social.Internal.RefreshType.Full());
				prms.feedName = getFeedName();
				fetchActivities(prms, events.ActivityEventType.UPDATE, sources);
				return;
			}
			foreach (IActivitySource source in sources)
			{
				if (e.getType() != SourceProviderEventType.SourceAdded)
				{
					removeSource(source);
				}
				if (e.getType() != SourceProviderEventType.SourceRemoved)
				{
					addSource(source);
				}
			}
		}

		public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
		{
			handleEvent((SourceProviderEvent)e);
		}

		protected internal override void disposeInternal()
		{
			if (_settingsListener != null)
			{
				SocialConfiguration.removeHandler(_settingsListener);
				_settingsListener = null;
			}
			base.disposeInternal();
		}

		internal class SettingsListener : SettingChangeListener
		{
			private readonly SocialActivityManager _manager;

			internal SettingsListener(SocialActivityManager manager)
			{
				_manager = manager;
			}

			protected override void safeOnChange(ISettingsEnum elem)
			{
				_manager.handleSocialSettingsChanged(elem);
			}
		}
	}
}
