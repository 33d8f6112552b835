using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt.dnd;
using org.eclipse.swt.widgets;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // J6/J7 mail drag: a mail selected in Outlook's explorer, dragged onto a folder of the sidebar window in Outlook's main
    // window, is uploaded there as a .msg file (Outlook gives the drag's items as file descriptors, FileGroupDescriptor and
    // FileContents, read by the sidebar's FileDescriptorTransfer).
    public class MailDragTests
    {
        // Copied by default (the drop answers copy, so Outlook keeps the mail): the file "<subject>.msg" in the folder Plans
        // holds the mail as Outlook saves it.
        [Fact]
        public void AMailDraggedOntoAFolderIsUploadedThereAsMsg()
        {
            EmbeddedEngine.Start();
            string uploaded = FakeSharePointSite.Instance.Disk("/Docs/Plans/Dragged plans.msg");
            string saved = Path.GetTempFileName();
            var draft = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            draft.To = "dana@contoso.example";
            draft.Subject = "Dragged plans";
            draft.Body = "The plans for the quarter.";
            draft.Send();
            Outlook.Run(() => { draft.Delete(); draft.Delete(); }); // to Deleted Items, and out of it
            MailItem mail = Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().Last(m => m.Subject == "Dragged plans");
            try
            {
                BrowsedSite.Open("/Docs", true);
                Outlook.Run(() => Outlook.Explorer.Select(mail));
                System.Runtime.InteropServices.ComTypes.IDataObject dragged = Outlook.Run(() => Outlook.Explorer.DragSelection());
                Tree tree = null;
                Func<TreeItem> plans = () => tree.getItems().FirstOrDefault(i => (i.getData() as com.daltedor.sharepoint.view.BaseViewItem)?.getName() == "Plans");
                Harmony.Tests.Programs.Wait.Until(() =>
                {
                    TreeItem row = null;
                    SidebarPart.OnUiThread(() => { tree = EmbeddedEngine.View().getSharepointExplorer().getTree(); row = plans(); });
                    return row != null;
                });
                // Dragged over the row Plans and dropped there, as the system hands the drag to the table's drop target.
                int done = DND.DROP_NONE;
                SidebarPart.OnUiThread(() =>
                {
                    var target = (DropTarget)tree.getData(DND.DROP_TARGET_KEY);
                    org.eclipse.swt.graphics.Point at = tree.toDisplay(plans().getBounds(1).x + 2, plans().getBounds(1).y + 2);
                    target.DragEnter(dragged, 0, at.x, at.y, DND.DROP_COPY | DND.DROP_MOVE);
                    done = target.Drop(dragged, 0, at.x, at.y, DND.DROP_COPY | DND.DROP_MOVE);
                });
                Assert.Equal(DND.DROP_COPY, done);
                Harmony.Tests.Programs.Wait.Until(() => File.Exists(uploaded));
                Outlook.Run(() => mail.SaveAs(saved, OlSaveAsType.olMSG));
                Harmony.Tests.Programs.Wait.Until(() => File.ReadAllBytes(uploaded).SequenceEqual(File.ReadAllBytes(saved)));
                Assert.Contains(mail, Outlook.Run(() => Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().ToArray()));
            }
            finally
            {
                File.Delete(saved);
                // The uploaded file is deleted from the server again, as the sidebar deletes it (not asking).
                if (File.Exists(uploaded))
                {
                    EmbeddedEngine.View().delete(new[] { FakeSharePointSite.Instance.Item("/Docs/Plans/Dragged plans.msg") }, false);
                    Harmony.Tests.Programs.Wait.Until(() => !File.Exists(uploaded));
                }
                SitesTests.removeAllSites();
                Outlook.Run(() => { Outlook.Explorer.Select(); mail.Delete(); mail.Delete(); });
            }
        }
    }
}
