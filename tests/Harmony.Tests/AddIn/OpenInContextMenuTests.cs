using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A4 "Open in" context menu from the add-in's start (see Outlook): in an open message window, the link under the
    /// caret in the message's Word editor, with links rewritten by the mail provider's safe-links protection unwrapped
    /// to the address they stand for, is offered when the window's validators accept it (the module's asks the engine
    /// whether it knows the link; the engine's main listener is played here, see PlayedEngine). (Picking it waits for
    /// the window's sidebar session, which needs the engine's sidebar window: the Eclipse stand-in does not open it
    /// yet. The navigation it ends in is the window's link click, see SpinModuleTests.)
    /// </summary>
    [Collection("SidebarMessageBridge")]
    public class OpenInContextMenuTests
    {
        private class Control : IRibbonControl
        {
            public Control(object context) { Context = context; }
            public string Id => "OpenInObvaroMenuItem";
            public object Context { get; }
            public string Tag => null;
        }

        /// <summary>Opens a message with the html and right-clicks in it: whether the menu offers "Open in", and the link asked about.</summary>
        private static (bool Shown, string Link) OpenIn(string html)
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            using (var engine = new PlayedEngine())
            {
                var main = engine.Listen(0, ("ISKNOWNLINK", p => p[0].StartsWith("https://contoso.example/") ? "1" : "0"));
                var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
                mail.HTMLBody = "<html><body>" + html + " and more text</body></html>";
                Outlook.Run(() => mail.Display());
                bool shown = Outlook.Run(() => Outlook.AddIn.Button_Visible(new Control(mail.GetInspector)));
                Outlook.Run(() => mail.GetInspector.Close(OlInspectorClose.olDiscard));
                return (shown, main.Calls.Select(c => c.Item2[0]).SingleOrDefault());
            }
        }

        [Fact]
        public void KnownLinkUnderTheCaretIsOffered_SafeLinksUnwrapped()
        {
            Assert.Equal((true, "https://contoso.example/sites/team/Docs/a.docx"),
                OpenIn("<a href=\"https://contoso.example/sites/team/Docs/a.docx\">the doc</a>"));
            Assert.Equal((true, "https://contoso.example/sites/team/Docs/a%20b.docx"),
                OpenIn("<a href=\"https://eur01.safelinks.protection.outlook.com/?url=https%3A%2F%2Fcontoso.example%2Fsites%2Fteam%2FDocs%2Fa%20b.docx&amp;data=05%7C01\">the doc</a>"));
            // a protection link without a url parameter stays as it is, as does a url parameter elsewhere
            Assert.Equal((false, "https://eur01.safelinks.protection.outlook.com/?data=1"),
                OpenIn("<a href=\"https://eur01.safelinks.protection.outlook.com/?data=1\">the doc</a>"));
            Assert.Equal((false, "https://elsewhere.example/r?url=https://contoso.example"),
                OpenIn("<a href=\"https://elsewhere.example/r?url=https%3A%2F%2Fcontoso.example\">the doc</a>"));
        }
    }
}
