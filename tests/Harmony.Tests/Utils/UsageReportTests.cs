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
        // A name the reporter does not know is no answer (invalid): the reporter keeps no status from it.
        [Fact]
        public void AnUnknownStatusNameIsInvalid()
        {
            Assert.Same(LicenseStatusEnum.invalid, LicenseStatusEnum.parse("expired"));
        }
    }
}
