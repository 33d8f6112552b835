// Stand-in for org.osgi.service.prefs.Preferences (OSGi preferences API): a node of a preference tree.
namespace org.osgi.service.prefs
{
    public interface Preferences
    {
        string absolutePath();
        string[] childrenNames();
        void clear();
        void flush();
        string get(string key, string def);
        bool getBoolean(string key, bool def);
        int getInt(string key, int def);
        long getLong(string key, long def);
        string[] keys();
        string name();
        Preferences node(string pathName);
        bool nodeExists(string pathName);
        Preferences parent();
        void put(string key, string value);
        void putBoolean(string key, bool value);
        void putInt(string key, int value);
        void putLong(string key, long value);
        void remove(string key);
        void removeNode();
        void sync();
    }
}
