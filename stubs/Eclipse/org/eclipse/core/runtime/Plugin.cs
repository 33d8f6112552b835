// Stand-in for org.eclipse.core.runtime.Plugin (Eclipse runtime): base of plug-in activators; keeps the bundle and
// gives its log and state location.
using org.osgi.framework;

namespace org.eclipse.core.runtime
{
    public abstract class Plugin : java.lang.Object, BundleActivator
    {
        private Bundle _bundle;

        public virtual void start(BundleContext context) { _bundle = context.getBundle(); }
        public virtual void stop(BundleContext context) { }

        public Bundle getBundle() => _bundle;
        public ILog getLog() => _bundle == null ? null : Platform.getLog(_bundle);

        public override string toString() => _bundle == null ? base.toString() : _bundle.getSymbolicName();
    }
}
