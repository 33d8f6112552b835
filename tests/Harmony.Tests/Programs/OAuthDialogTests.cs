using System;
using System.Linq;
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

        // The dialog among the process's open windows, by its title (read as the window keeps it, without asking X).
        private static IntPtr TopLevelWindow(string title)
        {
            var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray().FirstOrDefault(f => f.Text == title);
            return dialog != null && dialog.IsHandleCreated && dialog.Visible ? dialog.Handle : IntPtr.Zero;
        }
    }
}
