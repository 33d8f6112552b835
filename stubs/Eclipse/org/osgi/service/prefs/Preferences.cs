// Stand-in for org.osgi.service.prefs.Preferences (OSGi preferences API): a node of a preference tree.
namespace org.osgi.service.prefs
{
    public interface Preferences
    {
        void flush();
        string get(string key, string def);
        bool getBoolean(string key, bool def);
        int getInt(string key, int def);
        Preferences node(string pathName);
        void put(string key, string value);
        void putBoolean(string key, bool value);
        void putInt(string key, int value);
        void remove(string key);
    }
}
