// Stand-in for org.eclipse.core.runtime.preferences.InstanceScope (Eclipse runtime): preferences of this instance
// area, stored in <instance>/.metadata/.plugins/org.eclipse.core.runtime/.settings/<qualifier>.prefs.
using org.eclipse.core.@internal.preferences;

namespace org.eclipse.core.runtime.preferences
{
    public sealed class InstanceScope : java.lang.Object, IScopeContext
    {
        public const string SCOPE = "instance";

        public IPath getLocation() => Platform.getLocation();
        public IEclipsePreferences getNode(string qualifier) => (IEclipsePreferences)
            EclipsePreferences.scopeRoot(SCOPE, () => getLocation().append(".metadata/.plugins/org.eclipse.core.runtime/.settings")).node(qualifier);

        public override bool equals(object obj) => obj is InstanceScope;
        public override int hashCode() => SCOPE.GetHashCode();
    }
}
