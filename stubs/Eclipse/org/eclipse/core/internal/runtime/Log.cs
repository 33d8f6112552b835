// Stand-in for org.eclipse.core.internal.runtime.Log (Eclipse runtime): a plug-in's ILog; entries go to the
// framework log.
using org.eclipse.core.runtime;

namespace org.eclipse.core.@internal.runtime
{
    public sealed class Log : java.lang.Object, ILog
    {
        private readonly org.osgi.framework.Bundle _bundle;

        internal Log(org.osgi.framework.Bundle bundle) { _bundle = bundle; }

        public void log(IStatus status) => InternalPlatform.log(status);
    }
}
