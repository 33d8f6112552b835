// Stand-in for org.eclipse.core.runtime.preferences.IScopeContext (Eclipse runtime): one preference scope
// (instance, configuration, default).
namespace org.eclipse.core.runtime.preferences
{
    public interface IScopeContext
    {
        IEclipsePreferences getNode(string qualifier);
    }
}
