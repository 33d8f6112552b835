/*
 * Exposes at most one news-feed activity source to sidebar listeners and keeps it in step with the
 * social server and the colleagues list. The constructor builds the first source and, when
 * colleague handling is on, schedules a job that attaches this provider as a listener to the
 * current ColleaguesManager. A social-server change runs UpdateSource, which drops the old source,
 * builds a new one and announces both steps. A colleagues refresh announces a forced update for
 * the current source. The source field is guarded by the instance lock that the synchronized
 * methods take, while the manager reference and the disposed flag share _colleaguesLock with the
 * registration job.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.events.bizcard.colleagues;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
    public partial class SocialSourceProvider : SourceProviderEventsDispatcher, IActivitiesSourceProvider, IColleagueListener
    {
        private ColleaguesManager _colleaguesManager;
        /// <summary>
        /// Guards _colleaguesManager and _disposed together, so the registration job and
        /// disposeInternal cannot interleave.
        /// </summary>
        private readonly object _colleaguesLock = new object();
        private bool _disposed;
        private NewsFeedActivitySource _newsFeedActivitySource;
        private string _type;
        /// <summary>
        /// Fixed at construction: the caller's request is ANDed with SocialProvider.Enabled at that
        /// moment, so later changes to that flag do not switch colleague handling on or off here.
        /// </summary>
        private bool _shouldHandleColleagueEvents;

        public SocialSourceProvider(string type, bool shouldHandleColleagueEvents)
        {
            _type = type;
            _shouldHandleColleagueEvents = shouldHandleColleagueEvents && SocialProvider.Enabled.isTrue();

            // When colleague handling is on, registration is scheduled before the first source is
            // built, so it happens even if no source can be created yet.
            RegisterColleaguesListener();
            forDisposal(SocialServerTracker.addListener(new SocialServerListenerAnonymousInnerClassHelper(this)));
            _newsFeedActivitySource = GetSource(true);
        }

        public virtual IActivitySource[] getSources()
        {
            NewsFeedActivitySource nfas = GetSource(false);
            // Returns an empty array rather than null when no source exists, that is when server
            // configuration is missing or the provider was disabled at the last rebuild.
            return nfas == null ? new IActivitySource[0] : new IActivitySource[] { nfas };
        }

        private void RegisterColleaguesListener()
        {
            if (_shouldHandleColleagueEvents)
            {
                if (_colleaguesManager != null)
                {
                    _colleaguesManager.removeListener(this);
                }

                new ColleaguesListenerRegistrationJob(this, true).schedule();
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so building or reading the source cannot interleave
        /// with RemoveSource. With createNew the previous source is dropped first, so the field
        /// ends null when configuration is missing or the provider is disabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private NewsFeedActivitySource GetSource(bool createNew)
        {
            if (createNew)
            {
                _newsFeedActivitySource = null;
                if (UserProfileHelper.getSocialServerConfiguration() != null && SocialProvider.Enabled.isTrue())
                {
                    _newsFeedActivitySource = new NewsFeedActivitySource(_type);
                }
            }

            return _newsFeedActivitySource;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private NewsFeedActivitySource RemoveSource()
        {
            NewsFeedActivitySource nfas = _newsFeedActivitySource;
            _newsFeedActivitySource = null;
            return nfas;
        }

        public virtual void addListener(SourceProviderEventListener spel)
        {
            base.addListener((com.daltedor.sharepoint.sidebar.events.IEventListener)spel);
        }

        public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
        {
            handleEvent((ColleagueEvent)e);
        }

        public virtual void handleEvent(ColleagueEvent e)
        {
            ColleagueEventType type = (ColleagueEventType) e.getType();
            if (type == ColleagueEventType.ColleaguesRefreshed || type == ColleagueEventType.ColleaguesRefreshed)
            {
                NewsFeedActivitySource nfas = GetSource(false);
                if (nfas != null)
                {
                    fireEvent(new SourceProviderEvent(SourceProviderEventType.ForceUpdate, nfas));
                }
            }
        }

        private void UpdateSource()
        {
            // The old source is announced as removed before the new one is added, so listeners
            // never hold both; if no new source can be built, listeners are left with none.
            NewsFeedActivitySource nfas = RemoveSource();
            if (nfas != null)
            {
                fireEvent(new SourceProviderEvent(SourceProviderEventType.SourceRemoved, nfas));
            }

            nfas = GetSource(true);
            if (nfas != null)
            {
                // Re-attaching here moves the colleague listener to whatever ColleaguesManager the
                // social server cache offers after the change.
                RegisterColleaguesListener();
                fireEvent(new SourceProviderEvent(SourceProviderEventType.SourceAdded, nfas));
            }
        }

        protected internal override void disposeInternal()
        {
            lock (_colleaguesLock)
            {
                // Setting the flag under the job's lock means a job that runs afterwards stores
                // null and attaches nothing.
                _disposed = true;
                if (_colleaguesManager != null)
                {
                    _colleaguesManager.removeListener(this);
                }
            }

            base.disposeInternal();
        }

        internal class SocialServerListenerAnonymousInnerClassHelper : SocialServerListener.Adapter
        {
            private readonly SocialSourceProvider outerInstance;

            public SocialServerListenerAnonymousInnerClassHelper(SocialSourceProvider outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public override void onSocialServerChange(IProperties prms)
            {
                outerInstance.UpdateSource();
            }
        }

        internal partial class ColleaguesListenerRegistrationJob : SecondJob
        {
            internal SocialSourceProvider outerInstance;

            internal ColleaguesListenerRegistrationJob(SocialSourceProvider outerInstance, bool noThrow) : base(noThrow)
            {
                this.outerInstance = outerInstance;
            }

            protected internal override void run()
            {
                // The cache is read outside the lock; a null cache leaves the provider with no
                // manager and so no colleague listener.
                UserProfilesCache cache = UserProfileHelper.getSocialServerCache();
                ColleaguesManager manager = cache == null ? null : cache.getColleaguesManager();
                lock (outerInstance._colleaguesLock)
                {
                    if (outerInstance._colleaguesManager != null)
                    {
                        outerInstance._colleaguesManager.removeListener(outerInstance);
                    }

                    outerInstance._colleaguesManager = outerInstance._disposed ? null : manager;
                    if (outerInstance._colleaguesManager != null)
                    {
                        outerInstance._colleaguesManager.addListener(outerInstance);
                    }
                }
            }
        }
    }
}
