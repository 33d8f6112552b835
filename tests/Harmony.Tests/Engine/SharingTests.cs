using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using Daltedor.Harmony.SpinMoudle;
using Outlook = Harmony.Tests.AddIn.Outlook;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using OlInspectorClose = Microsoft.Office.Interop.Outlook.OlInspectorClose;
using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J10/J21 sharing: when a mail is sent from its window, the add-in's on-send path (LinkSharingService's auto-sharer,
    // through MSGWrapper) asks the sidebar of that window to share the mail's links to SharePoint documents with its
    // recipients, and sends the mail once the sidebar has taken them on. With the ad hoc sharing policy on Auto the engine
    // answers at once and then resolves the recipients by e-mail (people search) and shares each document, with the
    // policy's default access, with those who cannot open it yet, through the site's file share manager.
    // (Stop Sharing is not offered for SharePoint items: its sharing provider supports no stop-sharing, as it gives no
    // name, confirmation or menu text for it.)
    public class SharingTests : IDisposable
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;
        private readonly string _sharing, _access;
        private readonly MailItem _mail;

        public SharingTests()
        {
            EmbeddedEngine.Start();
            _sharing = EmailConfiguration2.AdHocShareAction.getSettingsValue();
            _access = EmailConfiguration2.AdHocShareDefaultAccess.getSettingsValue();
            // The sidebar of Outlook's window at the library; a message's window's sidebar starts where that one is.
            BrowsedSite.Open("/Docs", true);
            _mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
        }

        public void Dispose()
        {
            Outlook.Run(() =>
            {
                if (!_mail.Sent) _mail.Close(OlInspectorClose.olDiscard);
                else { _mail.Delete(); _mail.Delete(); }
            });
            removeCysShare();
            EmailConfiguration2.AdHocShareAction.setValue(_sharing);
            EmailConfiguration2.AdHocShareDefaultAccess.setValue(_access);
            SitesTests.removeAllSites();
        }

        // Bob can read a.docx already; Cy gets the policy's edit access.
        [Fact]
        public void ALinkInASentMailIsSharedWithTheRecipientsWhoCannotOpenItYet()
        {
            AdHocShareEnum.Auto.ToSettings();
            AdHocShareDefaultAccess.Edit.ToSettings();
            _mail.To = "bob@corp.test; cy@corp.test";
            _mail.HTMLBody = "<p>See <a href=\"" + _sp.Site + "/Docs/a.docx\">a.docx</a></p>";
            Outlook.Run(() => _mail.Display());

            Outlook.Run(() => _mail.Send());
            for (int i = 0; i < 300 && !_mail.Sent; i++) System.Threading.Thread.Sleep(100);

            Assert.True(_mail.Sent);
            // The engine answers before it shares (outside Prompt mode the mail is not held), so Cy's access comes just after.
            Func<string[]> shares = () => _sp.Kept("/Docs/a.docx").Elements("share").Select(s => (string)s.Attribute("with") + ":" + (string)s.Attribute("role")).ToArray();
            for (int i = 0; i < 300 && shares().Length < 2; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(new[] { "corp\\bob:Read", "corp\\cy:Edit" }, shares());
        }

        // With the policy on Prompt and edit as its default access, the send brings up the share dialog, whose access combo
        // shows the editor access (held there: the user may grant edit); Yes gives Cy that access.
        [Fact]
        public void APromptedShareShowsTheDefaultAccessItGives()
        {
            AdHocShareEnum.Prompt.ToSettings();
            AdHocShareDefaultAccess.Edit.ToSettings();
            _mail.To = "bob@corp.test; cy@corp.test";
            _mail.HTMLBody = "<p>See <a href=\"" + _sp.Site + "/Docs/a.docx\">a.docx</a></p>";
            Outlook.Run(() => _mail.Display());
            string shown = null;
            using (var user = new SharingFromTheMenuTests.AtTheDialog())
            {
                JUIUtil.asyncExec(user);
                Outlook.Run(() => _mail.Send());
                for (int i = 0; i < 300 && shown == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    JUIUtil.syncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Shell dialog = Display.getDefault().getShells().FirstOrDefault(s => s.getData() is com.daltedor.sharepoint.sidebar.mail.dialogs.ShareFilesDialog);
                        if (dialog == null) return;
                        shown = StandaloneSidebar.Find<Combo>(dialog).getText();
                        StandaloneSidebar.Find<Button>(dialog, b => b.getText() == JUIUtil.YesNoCancelStrings[0]).notifyListeners(SWT.Selection, new Event());
                    }));
                }
            }
            for (int i = 0; i < 300 && !_mail.Sent; i++) System.Threading.Thread.Sleep(100);

            Assert.Equal(ShareDialogMessages.ShareFilesDialog_AsEditor, shown);
            Assert.True(_mail.Sent);
            Func<string[]> shares = () => _sp.Kept("/Docs/a.docx").Elements("share").Select(s => (string)s.Attribute("with") + ":" + (string)s.Attribute("role")).ToArray();
            for (int i = 0; i < 300 && shares().Length < 2; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(new[] { "corp\\bob:Read", "corp\\cy:Edit" }, shares());
        }

        // Cy's access to a.docx goes again, through the site's file share manager.
        internal static void removeCysShare()
        {
            var doc = (DocumentItem)FakeSharePointSite.Instance.Item("/Docs/a.docx");
            IFileShareManager shares = SiteHelper.getFileShareManager(doc.getSite());
            IListEntry entry = shares.getFullEntry(doc.getContentNode(), false);
            foreach (ISharingAssignment share in shares.getSharedWith(entry).Where(s => s.Id == "corp\\cy"))
                shares.removeShare(entry, share);
        }
    }

    // J21 sharing from the sidebar window (StandaloneSidebar): Share in a document's context menu opens the share dialog,
    // whose people picker searches the site's people as the user types; the person picked gets the access chosen once
    // Share is pressed. Sharing Details in the same menu opens the dialog listing whom the document is shared with.
    public class SharingFromTheMenuTests
    {
        // The user at the dialog the menu opens, until the test is done: the Eclipse stand-in's dialogs return once nothing
        // is pending on the UI thread, and these dialogs wait for jobs of their own (loading the sharing, the search).
        internal sealed class AtTheDialog : java.lang.Object, java.lang.Runnable, IDisposable
        {
            private volatile bool _done;

            public void run()
            {
                if (_done) return;
                System.Threading.Thread.Sleep(10);
                JUIUtil.asyncExec(this);
            }

            public void Dispose() => _done = true;
        }

        // In the sidebar window: the menu's item chosen on a.docx, and the shell of the dialog it opens.
        private static Shell openFromTheMenuOfADocument<T>(string menu, AtTheDialog user)
        {
            StandaloneSidebar.InLibrary();
            StandaloneSidebar.OnUi(() => StandaloneSidebar.Select("a.docx"));
            JUIUtil.asyncExec(user);
            JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
            {
                TreeItem row = StandaloneSidebar.Row("a.docx");
                StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, menu);
            }));
            return Shown(() => Display.getDefault().getShells().FirstOrDefault(s => s.getData() is T));
        }

        // What the UI shows once it shows it.
        internal static TWidget Shown<TWidget>(Func<TWidget> find) where TWidget : class
        {
            TWidget found = null;
            StandaloneSidebar.Until(() =>
            {
                StandaloneSidebar.OnUi(() => found = find());
                return found != null;
            });
            return found;
        }

        // Cy is found by the start of her name, picked from the suggestions and given the first access offered (read).
        [Fact]
        public void ShareFromTheMenuOfADocumentSharesItWithThePersonPicked() => StandaloneSidebar.Run(() =>
        {
            var user = new AtTheDialog();
            try
            {
                Shell dialog = openFromTheMenuOfADocument<SPShareDialog>(SideBarMessages.ShareMenu, user);
                StyledText search = Shown(() => StandaloneSidebar.Find<StyledText>(dialog));
                StandaloneSidebar.OnUi(() =>
                {
                    search.setFocus();
                    search.insert("Cy D");
                });
                Table suggestions = Shown(() => Display.getDefault().getShells().Where(s => s.getParent() == dialog && s.isVisible())
                    .Select(s => StandaloneSidebar.Find<Table>(s)).FirstOrDefault(t => t != null && t.getItemCount() > 0));
                StandaloneSidebar.OnUi(() =>
                {
                    suggestions.setSelection(suggestions.getItems().ToList().FindIndex(i => i.getText() == "Cy Dee <cy@corp.test>"));
                    suggestions.notifyListeners(SWT.DefaultSelection, new Event());
                    Assert.True(dialog.getDefaultButton().isEnabled());
                    dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                });
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Kept("/Docs/a.docx").Elements("share").Count() == 2);

                Assert.Equal(new[] { "corp\\bob:Read", "corp\\cy:Read" },
                    FakeSharePointSite.Instance.Kept("/Docs/a.docx").Elements("share").Select(s => (string)s.Attribute("with") + ":" + (string)s.Attribute("role")));
            }
            finally
            {
                user.Dispose();
                SitesTests.settle();
                SharingTests.removeCysShare();
            }
        });

        // The sample's a.docx is shared with Bob.
        [Fact]
        public void SharingDetailsFromTheMenuOfADocumentListsWhomItIsSharedWith() => StandaloneSidebar.Run(() =>
        {
            using (var user = new AtTheDialog())
            {
                Shell dialog = openFromTheMenuOfADocument<SharingDetailsDialog>(SideBarMessages.SharingDetailsMenu, user);
                Table table = Shown(() => StandaloneSidebar.Find<Table>(dialog, t => t.getItemCount() > 0));
                string[] rows = null;
                StandaloneSidebar.OnUi(() =>
                {
                    rows = table.getItems().Select(i => i.getText(0)).ToArray();
                    StandaloneSidebar.Find<Button>(dialog, b => b.getText() == IDialogConstants.CLOSE_LABEL).notifyListeners(SWT.Selection, new Event());
                });

                Assert.Equal(new[] { "Bob Ray" }, rows);
            }
        });

        // Stop Sharing at the foot of the same dialog (a team site's), confirmed: a.docx is shared with no one any more.
        [Fact]
        public void StopSharingInSharingDetailsTakesEveryShareOfTheDocumentAway() => StandaloneSidebar.Run(() =>
        {
            System.Xml.Linq.XElement found = FakeSharePointSite.Instance.Data();
            var user = new AtTheDialog();
            try
            {
                Shell dialog = openFromTheMenuOfADocument<SharingDetailsDialog>(SideBarMessages.SharingDetailsMenu, user);
                Shown(() => StandaloneSidebar.Find<Table>(dialog, t => t.getItemCount() > 0));
                // The user leaves the dialog to its own once the button is pressed: the confirmation box takes its first answer, Yes.
                StandaloneSidebar.OnUi(() =>
                {
                    user.Dispose();
                    StandaloneSidebar.Find<Button>(dialog, b => b.getText() == ShareDialogMessages.SharingDetailsDialog_RemoveShare).notifyListeners(SWT.Selection, new Event());
                });
                StandaloneSidebar.Until(() => !FakeSharePointSite.Instance.Kept("/Docs/a.docx").Elements("share").Any());
            }
            finally
            {
                user.Dispose();
                SitesTests.settle();
                FakeSharePointSite.Instance.Restore(found);
            }
        });
    }
}
