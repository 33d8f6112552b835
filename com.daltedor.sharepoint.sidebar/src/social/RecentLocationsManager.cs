/*
 * Keeps the Outlook connector's graph data in step with the user's recent locations. Sidebar start
 * creates a timer once and pushes the cached locations; after that a RefreshTask re-runs
 * setGraphData(true) on the timer. A social server change schedules a RefreshJob that does the
 * same, after first making sure the timer exists. Each refresh may fetch fresh locations into the
 * SerializedLocations singleton, then forwards every cached entry to the connector, all under a
 * lock on the timer.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using java.util.logging;
using ikvm.@internal;
using org.eclipse.core.runtime.jobs;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.social;
using com.daltedor.utils;


namespace com.daltedor.sharepoint.sidebar.social
{
    public class RecentLocationsManager : SocialServerListener.Adapter, ISidebarInitializer
    {
        private static Logger Log ;
        /// <summary>
        /// Created once by onSidebarStart; it runs the periodic refresh and is also the lock that
        /// keeps refreshes from overlapping, so it must exist before setGraphData runs.
        /// </summary>
        private Timer _timer;
        private static CallerID callerID;

        public RecentLocationsManager()
        {
        }

        private static Logger getLog()
        {
            return Log;
        }

        /// <summary>
        /// Created lazily on first call; the static constructor's logger setup is what first
        /// triggers it.
        /// </summary>
        private static CallerID getCallerID()
        {
            if (callerID == null) callerID = new LocalCallerID();
            return callerID;
        }

        /// <summary>
        /// Static bridge that lets RefreshTask reach the private instance method.
        /// </summary>
        private static void setGraphData(RecentLocationsManager rlm, bool b)
        {
            rlm.setGraphData(b);
        }

        /// <summary>
        /// With update false the site lookup is skipped, so no fetch and no log entry happen and
        /// only the cached locations are pushed. With true, locations are fetched only when a
        /// social site and configuration both exist and the configuration has FEDERATED_LOGIN set.
        /// </summary>
        private void setGraphData(bool update)
        {
            try
            {
                lock (_timer)
                {
                    Map serializedLocations;
                    ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
                    ContentSite socialSite = !update ? null : UserProfileHelper.getSocialSite();

                    if (socialSite != null && socialServerConfiguration != null && ISiteConfiguration.Properties.FEDERATED_LOGIN.isTrue(socialServerConfiguration))
                    {
                        // Called for its side effect before the site manager is queried; its
                        // result is not used.
                        MicrosoftGraphServicesHelper.getOAuthData(false, false, "", (ExtLONG)null); // authenticate the user in graph services

                        IRecentLocationsManager rlm = (IRecentLocationsManager) socialSite.getManager("IRecentLocationsManager");
                        if (rlm != null)
                        {
                            // The cache is replaced only when a manager is found; otherwise the
                            // previous entries remain and are still pushed below.
                            SerializedLocations.instance().setSerializedLocations(rlm.getRecentLocations(true));
                        }
                        else
                        {
                            Log.fine("SetGraphData - no recent locations manager found.");
                        }
                    }
                    else
                    {
                        if (update)
                        {
                            bool value1 = socialSite != null;
                            bool value2 = socialServerConfiguration != null;

                            Log.fine("SetGraphData - no social server/cfg/SSO found. Site found: " + Boolean.toString(value1) + ", Cfg found: " + Boolean.toString(value2));
                        }
                    }

                    // Runs whether or not a fetch happened, so the connector always receives the
                    // current cache.
                    serializedLocations = SerializedLocations.instance().getSerializedLocations(true);
                    // An empty key and value are sent ahead of the entries.
                    ExtensionsHelper.getOutlookConnector().updateGraphData("", "");

                    if (serializedLocations != null)
                    {
                        Iterator it = serializedLocations.keySet().iterator();
                        while (it.hasNext())
                        {
                            string key = (string)it.next();
                            ExtensionsHelper.getOutlookConnector().updateGraphData(key, (string)serializedLocations.get(key));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged instead of rethrown, since an exception escaping a
                // java.util.TimerTask would end the Timer's thread and stop later refreshes.
                Log.log(Level.SEVERE, "", e);
            }
        }

        /// <summary>
        /// Hands the refresh to a background job instead of doing it on the notifying thread.
        /// </summary>
        public override void onSocialServerChange(IProperties prms)
        {
            new RefreshJob(this).schedule();
        }

        /// <summary>
        /// Synchronized on the instance so calls from sidebar start and from RefreshJob create at
        /// most one timer; later calls return at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void onSidebarStart(SideBarViewPart sidebar)
        {
            if (_timer != null)
            {
                return;
            }

            _timer = new Timer();
            setGraphData(false);
            // First run after 4500 ms, then every 3600000 ms, which is one hour.
            _timer.schedule(new RefreshTask(this), 4500, 3600000);
        }
        
        static RecentLocationsManager()
        {
            Log = Logger.getLogger(ClassLiteral<RecentLocationsManager>.Value.getName(), getCallerID());
        }

        private sealed class LocalCallerID : CallerID
        {
            internal LocalCallerID()
            {
            }
        }

        internal class RefreshJob : SecondJob
        {
            internal RecentLocationsManager manager;

            internal RefreshJob(RecentLocationsManager rlm)
            {
                this.manager = rlm;
            }

            protected internal override void run()
            {
                // Creates the timer if the sidebar has not started yet, because setGraphData locks
                // on it; onSidebarStart never reads its sidebar argument.
                this.manager.onSidebarStart(null);
                getLog().fine("SetGraphData - reset the cache upon social server change.");
                this.manager.setGraphData(true);
            }
        }

        internal class RefreshTask : TimerTask
        {
            internal RecentLocationsManager manager;

            internal RefreshTask(RecentLocationsManager rlm)
            {
                this.manager = rlm;
            }

            public override void run()
            {
                RecentLocationsManager.setGraphData(this.manager, true);
            }
        }

    }
}
