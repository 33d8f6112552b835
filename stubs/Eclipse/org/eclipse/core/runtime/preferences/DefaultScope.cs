// Stand-in for org.eclipse.core.runtime.preferences.DefaultScope (Eclipse runtime): default values, kept in memory.
// The first time a qualifier's node is asked for, the preference initializers its bundle contributes to
// org.eclipse.core.runtime.preferences (<initializer class="..."/>) are run.
using org.eclipse.core.@internal.preferences;

namespace org.eclipse.core.runtime.preferences
{
    public sealed class DefaultScope : java.lang.Object, IScopeContext
    {
        public const string SCOPE = "default";

        public IEclipsePreferences getNode(string qualifier)
        {
            EclipsePreferences root = EclipsePreferences.scopeRoot(SCOPE, null);
            bool created = !root.nodeExists(qualifier);
            var node = (EclipsePreferences)root.node(qualifier);
            if (created) runInitializers(qualifier);
            return node;
        }

        private static void runInitializers(string qualifier)
        {
            foreach (IConfigurationElement element in Platform.getExtensionRegistry().getConfigurationElementsFor("org.eclipse.core.runtime.preferences"))
            {
                if (element.getName() != "initializer" || element.getNamespaceIdentifier() != qualifier) continue;
                try
                {
                    ((AbstractPreferenceInitializer)element.createExecutableExtension("class")).initializeDefaultPreferences();
                }
                catch (global::System.Exception e)
                {
                    org.eclipse.core.@internal.runtime.InternalPlatform.log(new Status(IStatus.ERROR, "org.eclipse.equinox.preferences", 1, "Problems running preference initializer for " + qualifier, e));
                }
            }
        }

        public override bool equals(object obj) => obj is DefaultScope;
        public override int hashCode() => SCOPE.GetHashCode();
    }
}
