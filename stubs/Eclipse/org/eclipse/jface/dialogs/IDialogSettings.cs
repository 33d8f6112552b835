// Stand-in for org.eclipse.jface.dialogs.IDialogSettings (JFace): a dialog's stored settings: values by key, and named sections

namespace org.eclipse.jface.dialogs
{
    public interface IDialogSettings
    {
        string get(string key);
        bool getBoolean(string key);
        void put(string key, string value);
    }
}
