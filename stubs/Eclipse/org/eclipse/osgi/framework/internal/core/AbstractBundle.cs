// Stand-in for org.eclipse.osgi.framework.internal.core.AbstractBundle (Equinox): an installed bundle. Starting
// it makes its class loader, instantiates the class named by its Bundle-Activator header (or, without a manifest,
// <symbolic name>.Activator when such a BundleActivator exists) and calls its start with a new BundleContext.
using org.eclipse.osgi.baseadaptor;
using org.eclipse.osgi.baseadaptor.loader;
using org.eclipse.osgi.framework.adaptor;
using org.osgi.framework;

namespace org.eclipse.osgi.framework.@internal.core
{
    public class AbstractBundle : java.lang.Object, Bundle
    {
        private readonly Framework _framework;
        private readonly BaseData _data;
        private readonly object _stateLock = new object();
        private volatile int _state = Bundle.RESOLVED;
        private BundleActivator _activator;
        private BundleContextImpl _context;
        private BaseClassLoader _loader;
        private object _stateChanging;

        internal AbstractBundle(Framework framework, BaseData data)
        {
            _framework = framework;
            _data = data;
        }

        internal Framework getFramework() => _framework;

        public BundleData getBundleData() => _data;

        /// <summary>True while the given thread is starting or stopping this bundle.</summary>
        public bool testStateChanging(object thread) => _stateChanging == thread;

        public long getBundleId() => _data.getBundleID();
        public string getSymbolicName() => _data.getSymbolicName();
        public int getState() => _state;
        public java.util.Dictionary getHeaders() => _data.getManifest();
        public Version getVersion() => Version.parseVersion((string)getHeaders().get("Bundle-Version"));
        public BundleContext getBundleContext() => _context;
        public java.net.URL getEntry(string path) => _data.getEntry(path);

        public java.lang.Class loadClass(string name) => getClassLoader().loadClass(name);

        internal BaseClassLoader getClassLoader()
        {
            lock (_stateLock)
                return _loader ?? (_loader = _data.getAdaptor().createClassLoader(new org.eclipse.osgi.@internal.loader.BundleLoader(_data), _data));
        }

        internal virtual BundleContextImpl createContext() => new BundleContextImpl(this);

        public void start() => start(0);

        public void start(int options)
        {
            object thread = java.lang.Thread.currentThread();
            lock (_stateLock)
            {
                if (_state == Bundle.ACTIVE || _stateChanging == thread) return;
                _stateChanging = thread;
                _state = Bundle.STARTING;
            }
            try
            {
                _context = createContext();
                _activator = createActivator();
                _activator?.start(_context);
                _state = Bundle.ACTIVE;
                if ((options & Bundle.START_TRANSIENT) == 0) _data.setStatus(_data.getStatus() | BundleData.BUNDLE_STARTED);
            }
            catch (global::System.Exception e)
            {
                _state = Bundle.RESOLVED;
                _context = null;
                _activator = null;
                throw e as BundleException ?? new BundleException("Exception in " + activatorName() + ".start() of bundle " + getSymbolicName() + ".", e);
            }
            finally
            {
                lock (_stateLock) _stateChanging = null;
            }
        }

        public void stop() => stop(0);

        public void stop(int options)
        {
            object thread = java.lang.Thread.currentThread();
            lock (_stateLock)
            {
                if (_state != Bundle.ACTIVE || _stateChanging == thread) return;
                _stateChanging = thread;
                _state = Bundle.STOPPING;
            }
            try
            {
                _activator?.stop(_context);
            }
            catch (global::System.Exception e)
            {
                throw new BundleException("Exception in " + activatorName() + ".stop() of bundle " + getSymbolicName() + ".", e);
            }
            finally
            {
                _framework.unregisterServices(this);
                if ((options & Bundle.STOP_TRANSIENT) == 0) _data.setStatus(_data.getStatus() & ~BundleData.BUNDLE_STARTED);
                _activator = null;
                _context = null;
                _state = Bundle.RESOLVED;
                lock (_stateLock) _stateChanging = null;
            }
        }

        private string activatorName()
        {
            string name = (string)getHeaders().get("Bundle-Activator");
            if (name != null || getSymbolicName() == null || _data.getEntry("META-INF/MANIFEST.MF") != null) return name?.Trim();
            string byConvention = getSymbolicName() + ".Activator";
            try
            {
                return typeof(BundleActivator).IsAssignableFrom(java.lang.Class.forName(byConvention).type()) ? byConvention : null;
            }
            catch (java.lang.ClassNotFoundException)
            {
                return null;
            }
        }

        private BundleActivator createActivator()
        {
            string name = activatorName();
            return name == null ? null : (BundleActivator)loadClass(name).newInstance();
        }

        public override string toString() => getSymbolicName() + " [" + getBundleId() + "]";
    }
}
