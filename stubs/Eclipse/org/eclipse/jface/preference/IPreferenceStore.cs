// Stand-in for org.eclipse.jface.preference.IPreferenceStore (JFace): named values with defaults, and listeners told of changes

namespace org.eclipse.jface.preference
{
    public interface IPreferenceStore
    {
        public const string STRING_DEFAULT_DEFAULT = "";
        public const string TRUE = "true";
        bool contains(string name);
        bool getBoolean(string name);
        string getString(string name);
        bool needsSaving();
        void setDefault(string name, string defaultObject);
        void setDefault(string name, bool value);
        void setValue(string name, string value);
    }
}
