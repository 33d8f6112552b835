using System;
using System.Net;
using com.daltedor.utils;
using Xunit;

namespace Harmony.Tests.Utils
{
    /// <summary>
    /// Rules of the shared utilities that the SharePoint, Graph and sidebar jobs rest on.
    /// </summary>
    public class UtilsRulesTests
    {
        [Fact]
        public void QueryBuilderEncodesValuesAndReadsThemBack()
        {
            var form = new UriQueryBuilder(string.Empty, string.Empty)
                .addQueryParam("grant_type", "refresh_token")
                .addQueryParam("scope", "a b&c")
                .addQueryParam("empty", (string)null)
                .ToString();
            Assert.Equal("grant_type=refresh_token&scope=a+b%26c", form);

            var url = new UriQueryBuilder("https://h/_api/web", true).addPathSegment("lists").addQueryParam("$filter", "Title eq 'a b'").ToString();
            Assert.Equal("https://h/_api/web/lists?$filter=Title%20eq%20%27a%20b%27", url);
            Assert.Equal("Title eq 'a b'", UriQueryBuilder.getParamValue(url, "$filter"));
            Assert.Equal("Q1+Q2 100%", UriQueryBuilder.getParamValue(new UriQueryBuilder("https://h/p", true).addQueryParam("q", "Q1+Q2 100%").ToString(), "q"));
            Assert.Equal(string.Empty, UriQueryBuilder.getParamValue(url, "missing"));
            Assert.Equal("x=1&y=3", new UriQueryBuilder("p?x=1&y=2").replaceQueryParam("y", "3").ToString().Substring(2));
        }

        [Fact]
        public void StoredTokensDecryptToTheirPlainText()
        {
            const string token = "0.AAAA-refresh_token/\u00e9\u4e2d";
            var encrypted = CryptoUtils.functon23(token);
            Assert.NotEqual(token, encrypted);
            Assert.Equal(token, CryptoUtils.functon24(encrypted));
        }

        [Fact]
        public void ValuesFallIntoTheirDisplayRanges()
        {
            Assert.Same(FileSizeRange.Empty, FileSizeRange.fromSize(0));
            Assert.Same(FileSizeRange.Small, FileSizeRange.fromSize(100 * 1024));
            Assert.Same(FileSizeRange.Medium, FileSizeRange.fromSize(100 * 1024 + 1));
            Assert.Same(FileSizeRange.Unspecified, FileSizeRange.fromSize(-1));
            Assert.Same(DateTimeRange.Today, DateTimeRange.fromDate(DateTime.Now));
            Assert.Same(DateTimeRange.Yesterday, DateTimeRange.fromDate(DateTime.Today.AddHours(-1)));
            Assert.Same(DateTimeRange.Anytime, DateTimeRange.fromDate("not a date"));
        }

        [Fact]
        public void Office365AddressesAreRecognised()
        {
            Assert.True(AzureApplicationInfo.isOffice365MySiteUrl("https://contoso-my.sharepoint.com/personal/a_b", false));
            Assert.False(AzureApplicationInfo.isOffice365MySiteUrl("https://contoso-my.sharepoint.com/personalx", false));
            Assert.True(AzureApplicationInfo.isOffice365MySiteUrl("https://contoso-my.sharepoint.com/personal", true));
            Assert.False(AzureApplicationInfo.isOffice365MySiteUrl("https://contoso.sharepoint.com/personal/a", false));
            Assert.Same(AzureApplicationInfo.getAzureApplication(MicrosoftCloudServiceType.Germany),
                        AzureApplicationInfo.getAzureApplication("https://x.sharepoint.de/sites/a?b=1", null));

            var cloud = MicrosoftCloudServiceType.Default;
            try
            {
                Office365AuthHelpers.initOffice365AuthHelpers("intra.example.com; ", "Global");
                Assert.True(Office365AuthHelpers.isOffice365Url("https://portal.INTRA.example.com/sites/a"));
                Assert.False(Office365AuthHelpers.isOffice365Url("https://portal.example.org/sites/a"));
            }
            finally
            {
                // The domains and cloud as the settings give them (BaseConfigurationElement's start).
                Office365AuthHelpers.initOffice365AuthHelpers(com.daltedor.configurations.Office365Configuration.Office365CustomDomains.getValue(),
                    com.daltedor.configurations.Office365Configuration.MicrosoftCloudService.getValue());
                MicrosoftCloudServiceType.Default = cloud;
            }
        }

        private class CodedException : Exception, ExceptionErrorCode
        {
            public int ErrorCode { get; set; }
        }

        [Fact]
        public void NetworkFailuresGetCodesAndMessages()
        {
            var wrapped = new Exception("outer", new CodedException { ErrorCode = 5 });
            Assert.Equal(5, ExceptionUtils.getErrorCode(wrapped));
            Assert.Equal("The server name could not be resolved.", ExceptionUtils.getNetWebExceptionMessage(new WebException("x", WebExceptionStatus.NameResolutionFailure)));
            Assert.Empty(ExceptionUtils.getNetWebExceptionMessage(new WebException("x", WebExceptionStatus.ProtocolError)));
        }
    }
}
