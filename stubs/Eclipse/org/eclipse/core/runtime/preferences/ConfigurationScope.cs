// Stand-in for org.eclipse.core.runtime.preferences.ConfigurationScope (Eclipse runtime): preferences shared by all
// instances of one configuration, stored in <configuration>/.settings/<qualifier>.prefs.
using org.eclipse.core.@internal.preferences;

namespace org.eclipse.core.runtime.preferences
{
    public sealed class ConfigurationScope : java.lang.Object, IScopeContext
    {
        public const string SCOPE = "configuration";

        public IPath getLocation() =>
            new Path(org.eclipse.core.@internal.runtime.InternalPlatform.toFile(Platform.getConfigurationLocation().getURL()).getPath());

        public IEclipsePreferences getNode(string qualifier) => (IEclipsePreferences)
            EclipsePreferences.scopeRoot(SCOPE, () => getLocation().append(".settings")).node(qualifier);

        public override bool equals(object obj) => obj is ConfigurationScope;
        public override int hashCode() => SCOPE.GetHashCode();
    }
}
