using System.IO;
using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt.widgets;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // Add as Attachment: a document's context menu in the sidebar of Outlook's main window, while the user writes a mail
    // in the reading pane (the explorer's inline response), downloads the document and hands the file to the add-in
    // (AddAttachment), which attaches it to that mail.
    public class AttachTests
    {
        [Fact]
        public void AddAsAttachmentAttachesTheDocumentToTheMailWrittenInTheReadingPane()
        {
            EmbeddedEngine.Start();
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            mail.To = "cy@corp.test";
            mail.Subject = "The plans";
            string saved = Path.GetTempFileName();
            try
            {
                BrowsedSite.Open("/Docs", true);
                Outlook.Run(() => Outlook.Explorer.WriteInline(mail));
                // (right-clicked again while the library's rows are still coming)
                Harmony.Tests.Programs.Wait.Until(() =>
                {
                    bool chosen = false;
                    SidebarPart.OnUiThread(() =>
                    {
                        Tree tree = EmbeddedEngine.View().getSharepointExplorer().getTree();
                        TreeItem row = tree.getItems().FirstOrDefault(r => (r.getData() as BaseViewItem)?.getName() == "a.docx");
                        if (row == null) return;
                        EmbeddedEngine.ChooseOnRow(row, SideBarMessages.AddAsAttachmentContextMenu);
                        chosen = true;
                    });
                    return chosen;
                });
                Harmony.Tests.Programs.Wait.Until(() => Outlook.Run(() => mail.Attachments.Count) > 0);
                Attachment attached = Outlook.Run(() => mail.Attachments[1]);
                Assert.Equal("a.docx", attached.FileName);
                attached.SaveAsFile(saved);
                Assert.Equal(File.ReadAllBytes(FakeSharePointSite.Instance.Disk("/Docs/a.docx")), File.ReadAllBytes(saved));
            }
            finally
            {
                File.Delete(saved);
                Outlook.Run(() => Outlook.Explorer.WriteInline(null));
                SitesTests.removeAllSites();
            }
        }
    }
}
