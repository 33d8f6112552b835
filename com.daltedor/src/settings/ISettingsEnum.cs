/*
 * Pairs a settings element that reads, writes and reports read-only state with a listener that is
 * called with that element.
 */
namespace com.daltedor.settings
{
    public interface ISettingChangeListener
    {
        void OnChange(ISettingsEnum elem);
    }

    public interface ISettingsEnum
    {
        bool isReadOnly();
        string getValue();
        void setValue(string value);
    }
}
