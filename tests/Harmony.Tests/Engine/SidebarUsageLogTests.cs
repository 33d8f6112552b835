using System;
using System.IO;
using com.daltedor.sharepoint.sidebar.logging;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The usage log (J30): UsageLogManager writes UsageLogRecords through a FileHandler with the CSV formatter.
    public class SidebarUsageLogTests : IDisposable
    {
        // The engine's parts run in the started engine (its extension registry and settings).
        public SidebarUsageLogTests()
        {
            EmbeddedEngine.Start();
        }

        private const string Header = "Date,Operation,Windows User,SharePoint User,Location,Document or SrchTerm";
        private readonly string _file = Path.Combine(Path.GetTempPath(), "usage-" + Guid.NewGuid().ToString("N") + ".csv");

        public void Dispose()
        {
            File.Delete(_file);
        }

        private void log(UsageLogRecord record)
        {
            var handler = new java.util.logging.FileHandler(_file, 0, 1, true);
            handler.setFormatter(new CSVUsageRecordFormatter());
            handler.setEncoding("UTF-8");
            handler.publish(record);
            handler.close();
        }

        [Fact]
        public void ActivityIsWrittenAsACsvRowUnderTheHeader()
        {
            log(new UsageLogRecord(java.util.logging.Level.ALL, "UploadDocument", "CORP\\ann", "ann@corp.com", "http://site/lib", "docx", null));

            string text = File.ReadAllText(_file);
            Assert.StartsWith(Header, text);
            Assert.EndsWith(DateTime.Now.ToString("yyyy-MM-dd") + ",UploadDocument,CORP\\ann,ann@corp.com,http://site/lib,docx", text);
        }

        [Fact]
        public void ALaterSessionAppendsWithoutASecondHeaderAndSkipsEmptyColumns()
        {
            log(new UsageLogRecord(java.util.logging.Level.ALL, "UploadDocument", "ann", "ann@corp.com", "http://site/lib", "docx", null));
            log(new UsageLogRecord(java.util.logging.Level.ALL, "Search", "ann", "", "", "", ""));

            string text = File.ReadAllText(_file);
            Assert.Equal(0, text.LastIndexOf(Header));
            Assert.EndsWith(",Search,ann,,", text);
        }
    }
}
