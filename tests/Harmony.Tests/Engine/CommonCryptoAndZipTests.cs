using System;
using System.IO;
using com.daltedor.common;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The usage-log archive (ZipUtils).
    public class CommonCryptoAndZipTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "commontest-" + Guid.NewGuid().ToString("N"));

        public CommonCryptoAndZipTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void CreateZipStoresEachFileUnderItsName()
        {
            File.WriteAllText(Path.Combine(_dir, "a.csv"), "one");
            File.WriteAllText(Path.Combine(_dir, "b.csv"), "two");
            string zip = Path.Combine(_dir, "logs.zip");
            ZipUtils.createZip(new[] { new java.io.File(_dir, "a.csv"), new java.io.File(_dir, "b.csv") }, zip);
            using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
            {
                Assert.Equal(2, archive.Count);
                var entry = archive.GetEntry("b.csv");
                using (var reader = new StreamReader(archive.GetInputStream(entry)))
                    Assert.Equal("two", reader.ReadToEnd());
            }
        }
    }
}
