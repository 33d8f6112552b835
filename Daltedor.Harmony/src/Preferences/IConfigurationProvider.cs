/*
 * Gives access to the email and branding configuration and to the settings provider.
 */
using com.daltedor.settings;

namespace Daltedor.Harmony.Preferences
{
    public interface IConfigurationProvider
    { 
        EmailConfiguration EmailConfiguration { get; }
        ISettingsProvider Settings { get; }
        BrandingConfiguration BrandingConfiguration { get; }

    }
}
