using com.daltedor.utils;
using Xunit;

namespace Harmony.Tests.Utils
{
    /// <summary>
    /// The licence status the usage reporter reads from the status service's reply (the report itself:
    /// AddIn.SpinModuleTests.UsageReport_AtStartPostsTheUsersUsageToTheStatusService).
    /// </summary>
    public class UsageReportTests
    {
        // A name the reporter does not know, or none, is no answer (invalid): the reporter keeps no status from it.
        [Fact]
        public void ServerStatusNamesMapToLicenseStatus()
        {
            Assert.Same(LicenseStatusEnum.graced, LicenseStatusEnum.parse("Graced"));
            Assert.Same(LicenseStatusEnum.invalid, LicenseStatusEnum.parse("expired"));
            Assert.Same(LicenseStatusEnum.invalid, LicenseStatusEnum.parse(null));
        }
    }
}
