namespace com.daltedor.common.win32.prefs
{
    /// <summary>A node of preferences kept in the Windows registry (see RegistryPreferences).</summary>
    public interface IPreferences
    {
        string get(string valueName, string def);

        bool getBoolean(string valueName, bool def);

        string[] childrenNames();

        void put(string valueName, string value);

        void remove(string valueName);
    }
}
