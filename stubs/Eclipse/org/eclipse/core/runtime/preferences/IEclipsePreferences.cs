// Stand-in for org.eclipse.core.runtime.preferences.IEclipsePreferences (Eclipse runtime): a node of an Eclipse
// preference scope.
namespace org.eclipse.core.runtime.preferences
{
    public interface IEclipsePreferences : org.osgi.service.prefs.Preferences
    {
    }
}
