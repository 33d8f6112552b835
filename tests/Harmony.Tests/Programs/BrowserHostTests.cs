using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.messaging;
using Daltedor.Native;
using Obvaro.BrowserHost;
using Xunit;

namespace Harmony.Tests.Programs
{
    public class BrowserHostTests
    {
        // The browser host as the sidebar's BrowserHost control runs it: harmon.ie.BrowserHost.exe from the add-in's folder
        // on the sidebar listener's handle, the page, the control's instance id, the product name and the three flags. It
        // hands its browser window to the listener (HOSTWINDOW), which then sizes it (SET_SIZE) and at last closes it
        // (CLOSE), as window messages to the host's window. The program runs in an application domain of its own, as its
        // own process.
        [Fact]
        public void TheHostHandsItsBrowserWindowToTheSidebarTakesItsSizeAndClosesOnItsCommand()
        {
            Harmony.Tests.Eclipse.Isolated.Run("browser host", Run);
        }

        // The sidebar's listener window as the host talks to it: a request comes as the window's text (sender, target, the
        // version check, name, arguments), and its answer goes back to the sender's window.
        private sealed class Sidebar : HiddenNativeWindow
        {
            internal readonly List<string[]> Requests = new List<string[]>();
            internal Sidebar() : base("sidebar") { }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg != (int)WindowsMessages.WM_SETTEXT)
                    base.WndProc(ref m);
                else
                {
                    Requests.Add(Marshal.PtrToStringUni(m.LParam).Split(Daltedor.Native.MessageListener.Separator));
                    m.Result = new IntPtr(1);
                }
            }

            // The first request, answered.
            internal string[] Answered()
            {
                Wait.Until(() => { Application.DoEvents(); return Requests.Count > 0; });
                com.daltedor.common.win32.Win32APIWrapper.SendCopyDataMessage(Handle.ToInt64(), long.Parse(Requests[0][0]), "");
                return Requests[0];
            }
        }

        private static void Run()
        {
            // The host sets its browser's DPI feature for its own program name.
            using (new KeptKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_96DPI_PIXEL",
                Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName)))
            using (var sidebar = new Sidebar())
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "harmon.ie.BrowserHost.exe");
                var program = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe,
                    new[] { sidebar.Handle.ToString(), "about:blank", "BrowserHost7", "app", "false", "true", "false" }));
                program.SetApartmentState(ApartmentState.STA);
                program.Start();

                string[] hostWindow = sidebar.Answered();
                Assert.Equal(new[] { "HOSTWINDOW", "BrowserHost7" }, new[] { hostWindow[4], hostWindow[7] });
                var host = new ExtLONG(long.Parse(hostWindow[5]));
                var browser = new IntPtr(long.Parse(hostWindow[6]));

                WindowsMessageListener.sendMessageToNetApp(host, "SET_SIZE", java.lang.Integer.valueOf(300), java.lang.Integer.valueOf(200));
                var rect = new Win32.RECT();
                Assert.True(Win32.GetWindowRect(browser, ref rect));
                Assert.Equal(new[] { 300, 200 }, new[] { rect.Right - rect.Left, rect.Bottom - rect.Top });

                WindowsMessageListener.sendMessageToNetApp(host, "CLOSE");
                Wait.Until(() => { Application.DoEvents(); return !program.IsAlive; });
            }
        }

        // The sign-in arguments are the five after the flags and plugins, then the switches in any case; fewer are none.
        // (Not seen in the run above: the sign-in arguments answer only IE's authentication requests on Windows, local
        // file access is the WebView2 engine's, and -debug keeps the browser in the host's own window.)
        [Fact]
        public void TakesTheFiveSignInArgumentsAfterThePluginsThenTheSwitches()
        {
            string[] head = { "4242", "https://site/page", "ctx", "app", "true", "false", "True" };
            var args = BrowserHostArgs.Parse(Concat(head, "--plugin", "Yammer", "--plugin", "NoSuch",
                "vmw$%12^^", "cookieDelm$$23$$", "cookies", "user", "pwd", "-DEBUG", "--allow-local-file-access"));

            Assert.Equal("cookies", args.authArgs.cookies);
            Assert.Equal("pwd", args.authArgs.password);
            Assert.True(args.Debug && args.AllowLocalFileAccess);

            args = BrowserHostArgs.Parse(Concat(head, "-debug"));
            Assert.Null(args.authArgs);
            Assert.False(args.AllowLocalFileAccess);
        }

        private static string[] Concat(string[] head, params string[] tail)
        {
            var all = new string[head.Length + tail.Length];
            head.CopyTo(all, 0);
            tail.CopyTo(all, head.Length);
            return all;
        }
    }
}
