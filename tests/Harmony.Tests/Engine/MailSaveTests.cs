using System;
using System.IO;
using System.Linq;
using System.Reflection;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J7 save mail and its attachments to SharePoint: the add-in (AttachmentsUploadService through MSGWrapper) asks the
    // sidebar window it sits beside to STARTUPLOADATTACHMENTS into a location, UPLOADNEXTATTACHMENTASHTML for each
    // attachment and ENDUPLOADATTACHMENTS; the attachment is put into the folder and answered with the HTML link that
    // replaces it in the mail. UPLOADEMAILMESSAGE puts the saved message itself there. The sidebar window cannot open
    // headless (its workbench window hooks Win32 CBT), so the view part is made as its init makes it (its message
    // listener, model, documents table and the plug-ins' onSidebarInit) without its other widgets, and the test plays
    // the add-in's window messages.
    public class MailSaveTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));

        public MailSaveTests()
        {
            EmbeddedEngine.Start();
            Directory.CreateDirectory(_dir);
            _flags = LocationFlags.Select(f => Flag(f).GetValue(MailIntegrationConfiguration.getMailIntegrationConfiguration())).ToArray();
        }

        // A sidebar window turns mail locations on when it starts (MailSidebarPlugin.onSidebarInit); the other tests
        // run as before any window started.
        private static readonly string[] LocationFlags = { "_areLocationsEnabled", "_isAttachmentActionUsable" };
        private readonly object[] _flags;

        private static FieldInfo Flag(string name) => typeof(MailIntegrationConfiguration).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);

        public void Dispose()
        {
            MailIntegrationConfiguration config = MailIntegrationConfiguration.getMailIntegrationConfiguration();
            for (int i = 0; i < LocationFlags.Length; i++) Flag(LocationFlags[i]).SetValue(config, _flags[i]);
            MailIntegrationConfiguration.saveMailIntegrationConfiguration(config);
            Directory.Delete(_dir, true);
        }

        // The sidebar window without its tabs, document table and shell.
        private sealed class Window : SideBarViewPart
        {
            public override void selectDocumentTab() { }
            public override org.eclipse.swt.widgets.Shell getDialogsShell() => null;
            public override void enableUIWidgets(bool isEnabled, bool refCount, com.daltedor.sharepoint.sidebar.operations.SidebarOperation op) { }
            public override org.eclipse.jface.viewers.ISelectionProvider getSelectionProvider() => new NoSelection();
        }

        private sealed class NoSelection : java.lang.Object, org.eclipse.jface.viewers.ISelectionProvider
        {
            public void addSelectionChangedListener(org.eclipse.jface.viewers.ISelectionChangedListener l) { }
            public void removeSelectionChangedListener(org.eclipse.jface.viewers.ISelectionChangedListener l) { }
            public org.eclipse.jface.viewers.ISelection getSelection() => null;
            public void setSelection(org.eclipse.jface.viewers.ISelection s) { }
        }

        private static SideBarViewPart OpenWindow()
        {
            SideBarViewPart part = null;
            SidebarPart.OnUiThread(() =>
            {
                part = new Window();
                var listener = new WindowsMessageListener();
                typeof(SideBarViewPart).GetField("_listener", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(part, listener);
                var model = new SidebarModel(null);
                typeof(SideBarViewPart).GetField("_model", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(part, model);
                typeof(SideBarViewPart).GetField("_sharepointTableExplorer", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(part, new SidebarSharepointExplorer(new org.eclipse.swt.widgets.Shell(), model, part));
                listener.setSidebar(part);
                ExtensionsHelper.getSidebarPluginsChain().onSidebarInit(part);
            });
            return part;
        }

        [Fact]
        public void AnAttachmentIsPutIntoTheLocationAndAnsweredWithTheLinkThatReplacesIt()
        {
            string location = SiteHelper.toBase64(Favorite.create(BrowsedSite.Plans()));
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(FakeSharePointSite.Instance.Config());
            string attachment = Path.Combine(_dir, "att.txt");
            File.WriteAllText(attachment, "figures");
            SideBarViewPart window = OpenWindow();

            Assert.Equal("true", EmbeddedEngine.Post(window.getMessageListener(), "STARTUPLOADATTACHMENTS", location + ",CreateNew", "1", "mail-1", "True", "False"));
            string html = EmbeddedEngine.Post(window.getMessageListener(), "UPLOADNEXTATTACHMENTASHTML", attachment, "att.txt", location, _dir, "mail-1");
            Assert.Equal("", EmbeddedEngine.Post(window.getMessageListener(), "ENDUPLOADATTACHMENTS", "mail-1"));

            Assert.Equal("figures", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/att.txt")));
            // The add-in reads the link and, from its alt text, the name the attachment got.
            string link = File.ReadAllText(html);
            Assert.StartsWith("<a href=\"" + FakeSharePointSite.Instance.Site + "/Docs/Plans/att.txt\">", link);
            Assert.Contains(" alt=\"att.txt\"", link);
        }

        // J7 save mail: the add-in (AttachmentsUploadService.UploadMessage through MSGWrapper) sends the message file it
        // saved with its name, location and the unique-name flag; the mail plug-in makes it a mail item, whose name gets
        // a unique suffix (MailRenameBeforeUpload, here a time stamp: the stand-in cannot read the message's sender and
        // date), and the file is put into the folder. The add-in gets "id;favorite", the address to open when the item
        // still lacks required properties (empty here) and the name it got.
        [Fact]
        public void AMessageFileIsPutIntoTheLocationUnderAUniqueNameAndAnsweredWithTheItemItBecame()
        {
            string location = SiteHelper.toBase64(Favorite.create(BrowsedSite.Plans()));
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(FakeSharePointSite.Instance.Config());
            string msg = Path.Combine(_dir, "mail.msg");
            File.WriteAllText(msg, "<message><subject>Plan review</subject></message>");
            SideBarViewPart window = OpenWindow();

            string[] reply = EmbeddedEngine.Post(window.getMessageListener(), "UPLOADEMAILMESSAGE",
                msg, "Plan review.msg", location, "True", "Default", "False", "False", "True").Split(IMessage.SeparatorStr[0]);

            string name = reply[2];
            Assert.Matches(@"^Plan review_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.\d{3}\.msg$", name);
            Assert.Equal("<message><subject>Plan review</subject></message>", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/" + name)));
            Assert.Equal(new[] { "", name }, reply.Skip(1));
            Assert.StartsWith((string)FakeSharePointSite.Instance.Kept("/Docs/Plans/" + name).Attribute("id") + ";", reply[0]);
            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans/" + name, SiteHelper.fromBase64(reply[0].Substring(reply[0].IndexOf(';') + 1)).getFullUrl());
        }
    }
}
