namespace com.daltedor.settings
{
    /// <summary>
    /// Provider that holds no settings: every read finds nothing and writes are dropped. It stands
    /// until a real provider is installed, and in place of a missing provisioned store.
    /// </summary>
    public class EmptySettings : ISettingsProvider
    {
        private static readonly string[] EmptyStringArray = new string[0];

        public ISettingsProvider createProvider(int root, string key) { return this; }
        public string[] getSortOrder(string key) { return null; }
        public string[] getSubItems(string key) { return EmptyStringArray; }
        public string[] getValueNames(string key) { return EmptyStringArray; }
        public string getValue(string key) { return null; }
        public bool isDeleted(string key) { return false; }
        public bool exists(string key) { return false; }
        public bool isReadOnly(string key) { return false; }
        public void setReadOnly(string key) { }
        public void deleteValue(string key, bool force) { }
        public void setSortOrder(string key, string[] sortOrder) { }
        public void setValue(string key, string value) { }
        public string getProperty(string key, string propName) { return null; }
        public byte[] getBinaryProperty(string key, string propName) { return null; }
        public string[] getMultiProperty(string key, string propName) { return null; }
        public void setProperty(string key, string propName, string value) { }
    }
}
