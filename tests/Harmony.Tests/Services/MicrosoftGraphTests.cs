using com.daltedor.sharepoint.services.microsoftgraph;
using Xunit;

namespace Harmony.Tests.Services
{
    /// <summary>
    /// Addresses built for Microsoft Graph calls.
    /// </summary>
    public class MicrosoftGraphTests
    {
        [Fact]
        public void SharingId_IsUnpaddedBase64UrlOfTheItemUrl()
        {
            // The plain base64 of this URL is "aHR0cHM6Ly9jb250b3NvLnNoYXJlcG9pbnQuY29tL2E/Yj5+Yw==".
            var id = MicrosoftGraphServices.createGraphSharedId("https://contoso.sharepoint.com/a?b>~c");

            Assert.Equal("u!aHR0cHM6Ly9jb250b3NvLnNoYXJlcG9pbnQuY29tL2E_Yj5-Yw", id);
        }
    }
}
