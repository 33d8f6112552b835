// Stand-in for org.eclipse.ui.preferences.ScopedPreferenceStore (the Eclipse workbench): a preference store over a plug-in's instance-scope preferences, with defaults from the default scope; save flushes them to disk
using org.eclipse.core.runtime.preferences;
using org.eclipse.jface.preference;
using org.eclipse.jface.util;

namespace org.eclipse.ui.preferences
{
    public class ScopedPreferenceStore : java.lang.Object, IPersistentPreferenceStore
    {
        private readonly IScopeContext storeContext;
        private readonly string nodeQualifier;
        private readonly org.eclipse.core.runtime.ListenerList listeners = new org.eclipse.core.runtime.ListenerList();
        private bool dirty;

        public ScopedPreferenceStore(IScopeContext context, string qualifier)
        {
            storeContext = context;
            nodeQualifier = qualifier;
        }

        private IEclipsePreferences getStorePreferences() => storeContext.getNode(nodeQualifier);

        private IEclipsePreferences getDefaultPreferences() => new DefaultScope().getNode(nodeQualifier);

        private void firePropertyChangeEvent(string name, object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue)) return;
            var e = new PropertyChangeEvent(this, name, oldValue, newValue);
            foreach (IPropertyChangeListener l in listeners.getListeners()) l.propertyChange(e);
        }

        public virtual bool contains(string name) =>
            name != null && (getStorePreferences().get(name, null) != null || getDefaultPreferences().get(name, null) != null);

        private string raw(string name) => getStorePreferences().get(name, null) ?? getDefaultPreferences().get(name, null);

        public virtual bool getBoolean(string name) => IPreferenceStore.TRUE.Equals(raw(name));

        private string getDefaultString(string name) => getDefaultPreferences().get(name, IPreferenceStore.STRING_DEFAULT_DEFAULT);

        public virtual string getString(string name) => raw(name) ?? IPreferenceStore.STRING_DEFAULT_DEFAULT;

        public virtual bool needsSaving() => dirty;

        public virtual void setDefault(string name, string defaultObject) => getDefaultPreferences().put(name, defaultObject);
        public virtual void setDefault(string name, bool value) => getDefaultPreferences().putBoolean(name, value);

        public virtual void setValue(string name, string value) => set(name, value, getDefaultString(name));

        /// <summary>Stores the value; a value equal to the default is removed instead, as the store keeps only changes.</summary>
        private void set(string name, string value, string defaultValue)
        {
            string old = raw(name);
            if (value == defaultValue) getStorePreferences().remove(name);
            else getStorePreferences().put(name, value);
            dirty = true;
            firePropertyChangeEvent(name, old, value);
        }

        public virtual void save()
        {
            getStorePreferences().flush();
            dirty = false;
        }
    }
}
