using System;
using System.Text;
using System.Threading;
using com.daltedor.common;
using com.daltedor.obvaro.data;
using Daltedor.Native;
using Xunit;

namespace Harmony.Tests.Programs
{
    // The sign-in dialog as the engine opens it: a site that signs in through the browser needs its cookies
    // (BrowserCookies), so OAuthHelper asks the add-in's dialog bridge, which the SharePoint module registered at the
    // add-in's start, and waits while the dialog is up.
    public class OAuthDialogTests
    {
        [Fact]
        public void TheSignInDialogOpensForTheSiteAndClosedByTheUserLeavesItSignedOut()
        {
            Harmony.Tests.AddIn.Outlook.WaitForEngine();
            var outlook = Harmony.Tests.AddIn.Outlook.Run(() => Harmony.Tests.AddIn.Outlook.Explorer.Handle);
            var ctx = new AuthenticationContext { SiteUrl = "https://portal.test/sites/a", Title = "Sign in to portal.test " + Guid.NewGuid(), ParentHwnd = outlook.ToString() };
            bool signedIn = true;
            var engine = new Thread(() => signedIn = OAuthHelper.refreshCookies(ctx, null));
            engine.Start();

            IntPtr dialog = IntPtr.Zero;
            Wait.Until(() => (dialog = TopLevelWindow(ctx.Title)) != IntPtr.Zero);
            Win32.SendMessage(dialog, (WindowsMessages)Win32.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);

            Assert.True(engine.Join(30000));
            Assert.False(signedIn || ctx.Status);
            Assert.Equal(IntPtr.Zero, TopLevelWindow(ctx.Title));
        }

        private static IntPtr TopLevelWindow(string title)
        {
            IntPtr found = IntPtr.Zero;
            Win32.EnumWindows((hwnd, lparam) =>
            {
                var text = new StringBuilder(1024);
                Win32.InternalGetWindowText(hwnd, text, text.Capacity);
                if (text.ToString() == title) found = hwnd;
                return found == IntPtr.Zero;
            });
            return found;
        }
    }
}
