// Stand-in for org.eclipse.jface.preference.IPreferenceStore (JFace): named values with defaults, and listeners told of changes
using org.eclipse.jface.util;

namespace org.eclipse.jface.preference
{
    public interface IPreferenceStore
    {
        public const bool BOOLEAN_DEFAULT_DEFAULT = false;
        public const int INT_DEFAULT_DEFAULT = 0;
        public const long LONG_DEFAULT_DEFAULT = 0L;
        public const string STRING_DEFAULT_DEFAULT = "";
        public const string TRUE = "true";
        public const string FALSE = "false";

        void addPropertyChangeListener(IPropertyChangeListener listener);
        void removePropertyChangeListener(IPropertyChangeListener listener);
        bool contains(string name);
        bool getBoolean(string name);
        int getInt(string name);
        long getLong(string name);
        string getString(string name);
        bool isDefault(string name);
        bool needsSaving();
        void setDefault(string name, int value);
        void setDefault(string name, long value);
        void setDefault(string name, string defaultObject);
        void setDefault(string name, bool value);
        void setValue(string name, int value);
        void setValue(string name, long value);
        void setValue(string name, string value);
        void setValue(string name, bool value);
    }
}
