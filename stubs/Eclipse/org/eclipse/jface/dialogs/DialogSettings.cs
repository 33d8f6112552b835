// Stand-in for org.eclipse.jface.dialogs.DialogSettings (JFace): dialog settings kept in memory
using System.Collections.Generic;

namespace org.eclipse.jface.dialogs
{
    public class DialogSettings : java.lang.Object, IDialogSettings
    {
        private readonly Dictionary<string, string> items = new Dictionary<string, string>();

        public DialogSettings(string sectionName) { }

        public virtual string get(string key) => items.TryGetValue(key, out string v) ? v : null;

        public virtual bool getBoolean(string key) => "true".Equals(get(key), global::System.StringComparison.OrdinalIgnoreCase);

        public virtual void put(string key, string value) { items[key] = value; }
    }
}
