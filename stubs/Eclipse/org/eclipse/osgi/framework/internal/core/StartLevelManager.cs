// Stand-in for org.eclipse.osgi.framework.internal.core.StartLevelManager (Equinox): the start level service.
using org.osgi.service.startlevel;

namespace org.eclipse.osgi.framework.@internal.core
{
    public class StartLevelManager : java.lang.Object, StartLevel
    {
        private volatile int _startLevel;

        public int getStartLevel() => _startLevel;
        internal void setStartLevel(int level) { _startLevel = level; }
    }
}
