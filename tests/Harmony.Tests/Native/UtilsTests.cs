using Daltedor.Utils;
using Xunit;

namespace Harmony.Tests.Native
{
    public class UtilsTests
    {
        [Fact]
        public void IsBaseUrlOfMatchesWholePathSegmentsIgnoringQueryCaseAndEscapes()
        {
            Assert.True("https://h/sites/a/".IsBaseUrlOf("https://h/sites/a/doc.docx?web=1"));
            Assert.True("https://h/sites/a%20b".IsBaseUrlOf("https://h/Sites/A B"));
            Assert.False("https://h/sites/a".IsBaseUrlOf("https://h/sites/ab"));
        }
    }
}
