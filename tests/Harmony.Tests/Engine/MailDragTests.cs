using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.daltedor.configurations;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt.dnd;
using org.eclipse.swt.widgets;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // J6/J7 mail drag: a mail selected in Outlook's explorer, dragged onto a folder of the sidebar window in Outlook's main
    // window, is uploaded there as a .msg file (Outlook gives the drag's items as file descriptors, FileGroupDescriptor and
    // FileContents, a message's contents as a structured storage, saved to a file by the sidebar's FileDescriptorTransfer).
    public class MailDragTests
    {
        // Copied by default (the drop answers copy, so Outlook keeps the mail): the file "<subject>.msg" in the folder Plans
        // holds the mail as Outlook saves it.
        [Fact]
        public void AMailDraggedOntoAFolderIsUploadedThereAsMsg()
        {
            DragOntoPlans((mail, uploaded) =>
            {
                string saved = Path.GetTempFileName();
                try
                {
                    Outlook.Run(() => mail.SaveAs(saved, OlSaveAsType.olMSG));
                    Harmony.Tests.Programs.Wait.Until(() => File.Exists(uploaded) && new FileInfo(uploaded).Length == new FileInfo(saved).Length);
                    Assert.Equal(Streams(saved), Streams(uploaded));
                }
                finally { File.Delete(saved); }
                Assert.Contains(mail, Outlook.Run(() => Inbox().Items.Cast<MailItem>().ToArray()));
            });
        }

        // With "move e-mail on drag" checked on the preferences' Advanced tab, the mail is uploaded and then moved out of
        // the Inbox by the add-in (found among the dragged items by the Internet message id read from the uploaded .msg):
        // Outlook deletes it to Deleted Items.
        [Fact]
        public void WithMoveEmailOnDrag_TheUploadedMailLeavesTheInbox()
        {
            string stored = DNDConfiguration.MoveEmailOnDrag.getSettingsValue();
            try
            {
                AddIn.PreferencesTests.InTheDialog(find => Outlook.Run(() =>
                {
                    var move = (System.Windows.Forms.CheckBox)find("chkBxMove");
                    AddIn.PreferencesTests.OpenTabOf(move);
                    move.Checked = true;
                    ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick();
                }));
                DragOntoPlans((mail, uploaded) =>
                {
                    Harmony.Tests.Programs.Wait.Until(() => File.Exists(uploaded) && !Outlook.Run(() => Inbox().Items.Cast<MailItem>().Contains(mail)));
                    Assert.Same(Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems), Outlook.Run(() => mail.Parent));
                });
            }
            finally
            {
                DNDConfiguration.MoveEmailOnDrag.setValue(stored);
            }
        }

        // A compound file's streams by name (not the file's bytes: its root entry keeps the time it was written).
        private static Dictionary<string, string> Streams(string path)
        {
            using (var file = OpenMcdf.RootStorage.OpenRead(path))
                return file.EnumerateEntries().ToDictionary(e => e.Name, e =>
                {
                    using (var stream = file.OpenStream(e.Name))
                    using (var bytes = new MemoryStream())
                    {
                        stream.CopyTo(bytes);
                        return Convert.ToBase64String(bytes.ToArray());
                    }
                });
        }

        private static MAPIFolder Inbox() => Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

        // A mail received in the Inbox, selected in the explorer and dragged over the row Plans of the sidebar's tree and
        // dropped there, as the system hands the drag to the tree's drop target (the drop answers copy: with "move e-mail
        // on drag" the add-in moves the mail itself); then the check, with the mail and the uploaded file's path. The
        // uploaded file and the mail are deleted after.
        private static void DragOntoPlans(Action<MailItem, string> check)
        {
            EmbeddedEngine.Start();
            string uploaded = FakeSharePointSite.Instance.Disk("/Docs/Plans/Dragged plans.msg");
            var draft = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            draft.To = "dana@contoso.example";
            draft.Subject = "Dragged plans";
            draft.Body = "The plans for the quarter.";
            draft.Send();
            Outlook.Run(() => { draft.Delete(); draft.Delete(); }); // to Deleted Items, and out of it
            MailItem mail = Inbox().Items.Cast<MailItem>().Last(m => m.Subject == "Dragged plans");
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
                int done = DND.DROP_NONE;
                SidebarPart.OnUiThread(() =>
                {
                    var target = (DropTarget)tree.getData(DND.DROP_TARGET_KEY);
                    org.eclipse.swt.graphics.Point at = tree.toDisplay(plans().getBounds(1).x + 2, plans().getBounds(1).y + 2);
                    target.DragEnter(dragged, 0, at.x, at.y, DND.DROP_COPY | DND.DROP_MOVE);
                    done = target.Drop(dragged, 0, at.x, at.y, DND.DROP_COPY | DND.DROP_MOVE);
                });
                Assert.Equal(DND.DROP_COPY, done);
                check(mail, uploaded);
            }
            finally
            {
                // The uploaded file is deleted from the server again, as the sidebar deletes it (not asking).
                if (File.Exists(uploaded))
                {
                    EmbeddedEngine.View().delete(new[] { FakeSharePointSite.Instance.Item("/Docs/Plans/Dragged plans.msg") }, false);
                    Harmony.Tests.Programs.Wait.Until(() => !File.Exists(uploaded));
                }
                SitesTests.removeAllSites();
                Outlook.Run(() =>
                {
                    Outlook.Explorer.Select();
                    for (int i = 0; i < 2 && mail.Parent is MAPIFolder; i++) mail.Delete(); // to Deleted Items, and out of it
                });
            }
        }
    }
}
