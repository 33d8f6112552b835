/*
 * Single-instance, enum-style tracker of the current social server configuration that fans change
 * notifications out to SocialServerListener objects. Construction records the current
 * configuration, subscribes to configuration-provider property changes and registers each listener
 * found through the extension point. When a relevant property change brings a configuration that
 * differs from the stored one, the stored value is replaced. Listeners then get
 * onSocialServerChangeStart, social sites are reinitialized, and listeners get
 * onSocialServerChange. The static add and remove methods act on that single instance.
 */
using java.beans;
using java.lang;
using java.util.logging;
using ikvm.@internal;
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.social
{
    [System.Serializable]
    public sealed class SocialServerTracker : Enum
    {
        public static SocialServerTracker Instance => instance;

        internal static SocialServerTracker instance;

        private static Logger Log;

        private ISiteConfiguration _socialServer;

        private readonly ListenerContainer.WithInvoker _eventHandler;

        private static SocialServerTracker[] enumValues;

        private static CallerID callerID;

        private SocialServerTracker(string str, int i)
            : base(str, i)
        {
            // The container is typed by SocialServerListener, and its publisher is later cast to
            // that interface to broadcast calls to the registered listeners.
            _eventHandler = new ListenerContainer.WithInvoker(ClassLiteral<SocialServerListener>.Value);
            // Starting configuration, against which later change events are compared.
            _socialServer = UserProfileHelper.getSocialServerConfiguration();
            ExtensionsHelper.getConfigurationProvider().addChangeListener(new SocialServerTracker.ConfigurationChangeListener(this));
            SocialServerListener[] instancesOf;
            // Every listener contributed through the extension point is registered at
            // construction, with no invoker given.
            for (int i2 = (instancesOf = (SocialServerListener[])ExtensionPointInstantiator.getInstancesOf(ClassLiteral<SocialServerListener>.Value)).Length, i3 = 0; i3 < i2; i3++)
            {
                SocialServerListener listener = instancesOf[i3];
                _eventHandler.addListener(listener);
            }
        }

        static SocialServerTracker()
        {
            // The only instance; Instance, values() and valueOf all resolve to it.
            instance = new SocialServerTracker("Instance", 0);
            enumValues = new SocialServerTracker[]
			{
				instance
			};
            Log = Logger.getLogger(ClassLiteral<SocialServerTracker>.Value.getName(), getCallerID());
        }

        internal static CallerID getCallerID()
        {
            if (callerID == null) callerID = new LocalCallerID();
            return callerID;
        }

        internal class ConfigurationChangeListener : Object, PropertyChangeListener
        {
            internal SocialServerTracker tracker;

            internal ConfigurationChangeListener(SocialServerTracker sst)
            {
                this.tracker = sst;
            }

            public virtual void propertyChange(PropertyChangeEvent e)
            {
                // Only these two property names trigger a check; any other event is ignored.
                if ("EVENT_SOCIALNETWROKING_CHANGED".Equals(e.getPropertyName()) || "EVENT_CONFIGURATIONS_LIST_CHANGED".Equals(e.getPropertyName()))
                {
                    ISiteConfiguration conf = UserProfileHelper.getSocialServerConfiguration();
                    // Comparing and storing under one lock means two events carrying the same new
                    // configuration lead to a single round of notifications.
                    lock (this)
                    {
                        if (sameSiteConfigs(conf, getSocialServerConfig(tracker)))
                            return;
                        setSocialServerConfig(tracker, conf);
                    }
                    ((SocialServerListener)get_eventHandler(tracker).getPublisher()).onSocialServerChangeStart();
                    // Runs between the start and change notifications, so handlers of
                    // onSocialServerChange see the reinitialized sites.
                    UserProfileHelper.initSocialSites();
                    IProperties prms = null;
                    // Listeners receive null when the event's new value is not an IProperties.
                    if (e.getNewValue() is IProperties)
                    {
                        prms = (IProperties)e.getNewValue();
                    }
                    ((SocialServerListener)get_eventHandler(tracker).getPublisher()).onSocialServerChange(prms);
                }
            }
        }

        private sealed class LocalCallerID : CallerID
        {
            internal LocalCallerID()
            {
            }
        }

        /// <summary>
        /// Two nulls count as the same and exactly one null as different; otherwise equality is
        /// decided by a UserProfileCacheKey built from each configuration.
        /// </summary>
        public static bool sameSiteConfigs(ISiteConfiguration conf1, ISiteConfiguration conf2)
        {
            if (conf1 == null || conf2 == null)
            {
                if (conf1 == conf2) return true;
                return false;
            }
            return new UserProfileCacheKey(conf1).equals(new UserProfileCacheKey(conf2));
        }

        public static Disposable addListener(SocialServerListener listener)
        {
            // Registers with ListenerInvoker.DirectInvoke as the invoker.
            return addListener(ListenerInvoker.DirectInvoke, listener);
        }

        public static Disposable addListener(ListenerInvoker invoker, SocialServerListener listener)
        {
            return instance._eventHandler.addListener(invoker, (object)listener);
        }

        public static void removeListener(SocialServerListener listener)
        {
            instance._eventHandler.removeListener((object)listener);
        }

        /// <summary>
        /// Returns a copy so callers cannot change the stored array.
        /// </summary>
        public static SocialServerTracker[] values() => enumValues.Clone() as SocialServerTracker[];

        public static SocialServerTracker valueOf(string str) => (SocialServerTracker)Enum.valueOf(ClassLiteral<SocialServerTracker>.Value, str);

        /// <summary>
        /// These static accessors let the nested ConfigurationChangeListener read and replace the
        /// tracker's private state.
        /// </summary>
        internal static ISiteConfiguration getSocialServerConfig(SocialServerTracker sst)
        {
            return sst._socialServer;
        }

        internal static void setSocialServerConfig(SocialServerTracker sst, ISiteConfiguration isc)
        {
            sst._socialServer = isc;
        }

        internal static ListenerContainer.WithInvoker get_eventHandler(SocialServerTracker sst)
        {
            return sst._eventHandler;
        }
    }
}
