/*
 * Extends ISettingsProvider with lookups of a provisioned value and its read-only flag by key, and
 * access to the separate provisioned and user providers.
 */
namespace com.daltedor.settings
{
    public interface IMergedSettingsProvider : ISettingsProvider
    {
        string getProvisionedValue(string key);
        bool isProvisionedReadOnly(string key);
        ISettingsProvider getProvisionedProvider();
        ISettingsProvider getUserProvider();
    }
}
