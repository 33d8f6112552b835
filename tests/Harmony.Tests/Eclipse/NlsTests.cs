// Messages classes of the Java-world parts, filled by NLS from their bundle's .properties file.
using System.IO;
using com.daltedor.sharepoint.preferences;
using Xunit;

namespace Harmony.Tests.Eclipse
{
    public class NlsTests
    {
        [Fact]
        public void MessagesComeFromThePropertiesFileAndAbsentKeysAreMarkedMissing()
        {
            string dir = Path.GetDirectoryName(typeof(PreferenceMessages).Assembly.Location);
            string file = Path.Combine(dir, "com", "daltedor", "sharepoint", "preferences", "preferences.properties");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "# settings page\nMainPageTitle=SharePoint Sites\nNoSuchField=ignored\n");
            try
            {
                Assert.Equal("SharePoint Sites", PreferenceMessages.MainPageTitle);
                Assert.Equal("NLS missing message: MainPageSites in: com.daltedor.sharepoint.preferences.preferences", PreferenceMessages.MainPageSites);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
