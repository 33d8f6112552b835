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
                var messages = (string[])Isolated.Run(ReadMessages);
                Assert.Equal("SharePoint Sites", messages[0]);
                Assert.Equal("NLS missing message: MainPageSites in: com.daltedor.sharepoint.preferences.preferences", messages[1]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // In a domain of its own: the engine tests may have bound the messages in this one before the file was there.
        private static void ReadMessages() =>
            System.AppDomain.CurrentDomain.SetData("result", new[] { PreferenceMessages.MainPageTitle, PreferenceMessages.MainPageSites });
    }
}
