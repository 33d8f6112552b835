using System.Collections.Generic;
using com.daltedor.utils;
using Xunit;

namespace Harmony.Tests.Utils
{
    /// <summary>
    /// The licence-status request the usage reporter posts and the status read from the reply.
    /// </summary>
    public class UsageReportTests
    {
        private static LicenseValidationRestService Service(ProductStatistics stats, string[] usage)
        {
            return new LicenseValidationRestService(null, "user@example.com", "Product", "1.2.3", true, "guid-1", "4", "{\"n\":2}", usage, stats);
        }

        [Fact]
        public void RequestIsValidJsonWithStatisticsAndUsage()
        {
            var stats = new ProductStatistics
            {
                SpVersions = "[15.0.4420.1017, 16.0.10337.12109]",
                ProductVersion = "9.1",
                ScreensStats = new[] { new ScreenStatistics { Width = 1920, Height = 1080, Dpi = 96, Primary = true } },
                SystemDpi = 120
            };

            var json = Service(stats, new[] { "opens:3", "saves:1" }).GetJsonString().readJson();

            Assert.NotNull(json);
            Assert.True(json.getBool("free"));
            Assert.Equal(4, json.getInt("usage_data_delta"));
            Assert.Equal(2, json.getInt("links_delta.n"));
            var servers = json.getArray("sharepoint_servers");
            Assert.Equal("SP2013", ((IDictionary<string, object>)servers[0]).getString("type"));
            Assert.Equal("SP2019", ((IDictionary<string, object>)servers[1]).getString("type"));
            Assert.Equal(1920, ((IDictionary<string, object>)json.getArray("screen_stats")[0]).getInt("width"));
            Assert.Equal("120", json.getString("system_dpi"));
            Assert.Equal("3", json.getString("opens"));
            Assert.Equal("1", json.getString("saves"));
        }

        [Fact]
        public void RequestWithoutServersOrStatisticsStaysValid()
        {
            var withEmptyStats = Service(new ProductStatistics(), null).GetJsonString().readJson();
            Assert.Empty(withEmptyStats.getArray("sharepoint_servers"));
            Assert.Empty(withEmptyStats.getArray("screen_stats"));
            Assert.Equal("user@example.com", Service(null, new string[0]).GetJsonString().readJson().getString("email"));
        }

        [Fact]
        public void ServerStatusNamesMapToLicenseStatus()
        {
            Assert.Same(LicenseStatusEnum.graced, LicenseStatusEnum.parse("Graced"));
            Assert.Same(LicenseStatusEnum.invalid, LicenseStatusEnum.parse("expired"));
            Assert.Same(LicenseStatusEnum.invalid, LicenseStatusEnum.parse(null));
        }
    }
}
