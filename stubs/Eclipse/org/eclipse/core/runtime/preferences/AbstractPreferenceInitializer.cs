// Stand-in for org.eclipse.core.runtime.preferences.AbstractPreferenceInitializer (Eclipse runtime): contributed
// class that sets a bundle's default preference values; run by DefaultScope.
namespace org.eclipse.core.runtime.preferences
{
    public abstract class AbstractPreferenceInitializer : java.lang.Object
    {
        public abstract void initializeDefaultPreferences();
    }
}
