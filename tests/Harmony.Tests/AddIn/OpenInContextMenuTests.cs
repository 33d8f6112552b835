using System.Reflection;
using com.daltedor.settings;
using Daltedor.Harmony.AddIn;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A4 "Open in" context menu: the link under the caret in the message's Word editor, with
    /// links rewritten by the mail provider's safe-links protection unwrapped to the address they
    /// stand for. (The menu then navigates the window's sidebar, which needs the window's
    /// interceptor; that hooks Windows (user32) and cannot run under Mono, so this tests the link
    /// rule beneath it.)
    /// </summary>
    public class OpenInContextMenuTests
    {
        private static string LinkIn(string html)
        {
            var outlook = new ApplicationClass();
            var mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
            mail.HTMLBody = "<html><body>" + html + " and more text</body></html>";
            var menu = new OpenInObvaroContextMenu(SidebarTests.NewHarmony(false, new EmptySettings()), "OpenInObvaroMenuItem");
            return (string)typeof(OpenInObvaroContextMenu).GetMethod("GetLinkFromInspector", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(menu, new object[] { mail.GetInspector, null });
        }

        [Fact]
        public void LinkUnderTheCaretIsRead_AndSafeLinksAreUnwrapped()
        {
            Assert.Equal("https://contoso.example/sites/team/Docs/a.docx",
                LinkIn("<a href=\"https://contoso.example/sites/team/Docs/a.docx\">the doc</a>"));
            Assert.Equal("https://contoso.example/sites/team/Docs/a b.docx",
                LinkIn("<a href=\"https://eur01.safelinks.protection.outlook.com/?url=https%3A%2F%2Fcontoso.example%2Fsites%2Fteam%2FDocs%2Fa%20b.docx&amp;data=05%7C01\">the doc</a>"));
            // a protection link without a url parameter, and a url parameter elsewhere, stay as they are
            Assert.Equal("https://eur01.safelinks.protection.outlook.com/?data=1",
                LinkIn("<a href=\"https://eur01.safelinks.protection.outlook.com/?data=1\">the doc</a>"));
            Assert.Equal("https://contoso.example/r?url=https%3A%2F%2Fother.example",
                LinkIn("<a href=\"https://contoso.example/r?url=https%3A%2F%2Fother.example\">the doc</a>"));
            Assert.Null(LinkIn("no link here"));
        }
    }
}
