// Stand-in for org.eclipse.core.internal.preferences.EclipsePreferences (Eclipse runtime): a preference node.
// Each scope (instance, configuration, default) has a root; the nodes right under it are the qualifiers (bundle
// ids). A persisted scope keeps one <qualifier>.prefs file per qualifier in its settings folder, holding the
// qualifier node's keys as "key=value" and its descendants' as "child/grandchild/key=value"; it is read when the
// qualifier node is first made and written by flush.
using System;
using System.Collections.Generic;
using System.Linq;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.preferences;
using org.osgi.service.prefs;

namespace org.eclipse.core.@internal.preferences
{
    public class EclipsePreferences : java.lang.Object, IEclipsePreferences
    {
        private const string VersionKey = "eclipse.preferences.version";
        private static readonly Dictionary<string, EclipsePreferences> _scopes = new Dictionary<string, EclipsePreferences>();

        private readonly string _name;
        private readonly EclipsePreferences _parent;
        private readonly EclipsePreferences _root;
        private readonly Func<IPath> _settingsFolder;
        private readonly SortedDictionary<string, string> _properties = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private readonly SortedDictionary<string, EclipsePreferences> _children = new SortedDictionary<string, EclipsePreferences>(StringComparer.Ordinal);

        private EclipsePreferences(string name, EclipsePreferences parent, Func<IPath> settingsFolder)
        {
            _name = name;
            _parent = parent;
            _root = parent == null ? this : parent._root;
            _settingsFolder = settingsFolder;
        }

        /// <summary>The root node of a scope; settingsFolder is null for a scope kept only in memory.</summary>
        public static EclipsePreferences scopeRoot(string scope, Func<IPath> settingsFolder)
        {
            lock (_scopes)
            {
                if (!_scopes.TryGetValue(scope, out EclipsePreferences root))
                    _scopes[scope] = root = new EclipsePreferences(scope, null, settingsFolder);
                return root;
            }
        }

        private bool isQualifier => _parent != null && _parent._parent == null;

        private java.io.File prefsFile()
        {
            IPath folder = _root._settingsFolder?.Invoke();
            return folder == null ? null : folder.append(_name + ".prefs").toFile();
        }

        private EclipsePreferences qualifierNode()
        {
            EclipsePreferences node = this;
            while (node._parent != null && !node.isQualifier) node = node._parent;
            return node.isQualifier ? node : null;
        }

        public virtual string absolutePath() => _parent == null ? "/" + _name : _parent.absolutePath() + "/" + _name;

        public virtual string get(string key, string def)
        {
            lock (_root) { return _properties.TryGetValue(key, out string v) ? v : def; }
        }

        public virtual void put(string key, string value)
        {
            if (key == null || value == null) throw new java.lang.NullPointerException();
            lock (_root) { _properties[key] = value; }
        }

        public virtual void remove(string key)
        {
            lock (_root) { _properties.Remove(key); }
        }

        public virtual bool getBoolean(string key, bool def)
        {
            string v = get(key, null);
            return v == null ? def : string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
        }

        public virtual int getInt(string key, int def) => int.TryParse(get(key, null), out int v) ? v : def;
        public virtual void putBoolean(string key, bool value) => put(key, value ? "true" : "false");
        public virtual void putInt(string key, int value) => put(key, value.ToString());

        public virtual Preferences node(string path)
        {
            lock (_root)
            {
                EclipsePreferences node = this;
                foreach (string segment in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!node._children.TryGetValue(segment, out EclipsePreferences child))
                    {
                        child = new EclipsePreferences(segment, node, null);
                        node._children[segment] = child;
                        if (child.isQualifier) child.load();
                    }
                    node = child;
                }
                return node;
            }
        }

        public virtual bool nodeExists(string path)
        {
            lock (_root)
            {
                string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                EclipsePreferences node = this;
                for (int i = 0; i < segments.Length; i++)
                {
                    // A qualifier whose file exists counts as existing before it is loaded.
                    if (!node._children.TryGetValue(segments[i], out EclipsePreferences child))
                        return node._parent == null && i == segments.Length - 1 && node.fileExists(segments[i]);
                    node = child;
                }
                return true;
            }
        }

        private bool fileExists(string qualifier)
        {
            IPath folder = _settingsFolder?.Invoke();
            return folder != null && folder.append(qualifier + ".prefs").toFile().exists();
        }

        public virtual void flush()
        {
            lock (_root)
            {
                EclipsePreferences qualifier = qualifierNode();
                if (qualifier != null) qualifier.save();
                else foreach (EclipsePreferences child in _children.Values.ToArray()) child.flush();
            }
        }

        private void load()
        {
            java.io.File file = prefsFile();
            if (file == null || !file.exists()) return;
            var props = new java.util.Properties();
            try
            {
                var input = new java.io.FileInputStream(file);
                try { props.load(input); } finally { input.close(); }
            }
            catch (java.io.IOException e)
            {
                InternalPlatformLog("Could not read preferences from " + file, e);
                return;
            }
            for (var names = props.propertyNames(); names.hasMoreElements();)
            {
                string path = (string)names.nextElement();
                if (path == VersionKey) continue;
                int slash = path.LastIndexOf('/');
                var target = slash < 0 ? this : (EclipsePreferences)node(path.Substring(0, slash));
                target._properties[path.Substring(slash + 1)] = props.getProperty(path);
            }
        }

        private void save()
        {
            java.io.File file = prefsFile();
            if (file == null) return;
            var props = new java.util.Properties();
            collect(props, "");
            if (props.size() == 0)
            {
                if (file.exists()) file.delete();
                return;
            }
            props.setProperty(VersionKey, "1");
            try
            {
                new java.io.File(file.getParent()).mkdirs();
                var output = new java.io.FileOutputStream(file);
                try { props.store(output, null); } finally { output.close(); }
            }
            catch (java.io.IOException e)
            {
                throw new BackingStoreException("Could not write preferences to " + file, e);
            }
        }

        private void collect(java.util.Properties props, string prefix)
        {
            foreach (var p in _properties) props.setProperty(prefix + p.Key, p.Value);
            foreach (var c in _children) c.Value.collect(props, prefix + c.Key + "/");
        }

        private static void InternalPlatformLog(string message, global::System.Exception e) =>
            org.eclipse.core.@internal.runtime.InternalPlatform.log(new Status(IStatus.ERROR, "org.eclipse.equinox.preferences", 1, message, e));

        public override string toString() => absolutePath();
    }
}
