using com.daltedor.utils.ui;
using Xunit;

namespace Harmony.Tests.Forms
{
    public class FileTypeProviderTests
    {
        [Fact]
        public void FileNamesMapToIconCategories()
        {
            Assert.Equal("accdb", FileTypeProvider.getFabricFileExtension("Report.MDB"));
            Assert.Equal("genericfile", FileTypeProvider.getFabricFileExtension("data.unknownext"));
        }
    }
}
