/*
 * Extends the base browser control with IE's DWebBrowserEvents2 and per-document window error
 * events, keyboard routing to the parent window, and a popup allow list read from configuration.
 * CreateSink connects one sink to the ActiveX control and, on each DocumentComplete, another to
 * that document's window; all connection points sit in one list that DetachSink disconnects
 * together. The sinks forward COM callbacks to private On* methods that raise this class's events,
 * and the emulation mode read at construction decides whether script errors are suppressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using Daltedor.Native;
using Native = Daltedor.Native;

public class ExtendedWebBrowser1 : Daltedor.Native.ExtendedWebBrowser
{
    /// <summary>
    /// Holds every connection point opened by CreateSink and by the DocumentComplete handler, one
    /// per sink; DetachSink disconnects and empties it.
    /// </summary>
    private readonly List<AxHost.ConnectionPointCookie> cookie = new List<AxHost.ConnectionPointCookie>();

    /// <summary>
    /// Kept so CreateSink can unsubscribe the handler from an earlier call before adding a new one,
    /// so repeated calls leave one handler subscribed.
    /// </summary>
    private EventHandler<NavigateComplete2EventArgs> documentCompleteSink;

    private readonly int emulationMode = DEFAULT_EMULATION_MODE;

    public ExtendedWebBrowser1()
        : this(true)
    {
    }

    public ExtendedWebBrowser1(bool useClientSite)
        : base(useClientSite)
    {
        // The current-user key is checked before the local-machine key and the first non-null
        // value wins, so a per-user setting overrides a machine-wide one; absent keys or values
        // are skipped.
        Object o = new[] {Registry.CurrentUser, Registry.LocalMachine}
            .Select(rootKey => rootKey.OpenSubKey(
                @"SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION"))
            .Where(emulationFeature => emulationFeature != null)
            .Select(emulationFeature => emulationFeature.GetValue("harmon.ie.BrowserHost.exe"))
            .Where(o1 => o1 != null).FirstOrDefault();
        if (o != null)
        {
            // The cast holds for a DWORD value; a value of another registry type makes it throw.
            emulationMode = (int) o;
        }
    }

    /// <summary>
    /// Rebuilt from configuration on every call. A null setting becomes the single default path, an
    /// empty setting yields null, and otherwise the default path is appended if absent: a setting
    /// of {"/x"} gives {"/x", "/dialog/authenticate"}.
    /// </summary>
    private static string[] GetAllowPopupsUrls()
    {
        string[] urls = com.daltedor.configurations.SocialConfiguration.YammerAllowPopups.getMultiProperty();

        if (urls == null)
        {
            urls = new[] { "/dialog/authenticate" };
        }

        var yammerUrlsList = new List<string>(urls);
        if (yammerUrlsList.Count == 0) { return null; }       
        if (!yammerUrlsList.Contains("/dialog/authenticate")) { yammerUrlsList.Add("/dialog/authenticate"); }

        return yammerUrlsList.ToArray();   
    }

    public static bool urlInAllowPopups(string url)
    {
        var allowPopupsUrls = GetAllowPopupsUrls();
        // Matches when any entry is a substring of the URL, using case-sensitive ordinal Contains;
        // a null list rejects every URL.
        return allowPopupsUrls != null && allowPopupsUrls.Any(url.Contains);
    }

    public override bool PreProcessMessage(ref Message m)
    {
        switch ((WindowsMessages)m.Msg)
        {
            case WindowsMessages.WM_KEYDOWN:
            case WindowsMessages.WM_CHAR:
            case WindowsMessages.WM_SYSKEYDOWN:
            case WindowsMessages.WM_SYSCHAR:
                // GetKeyState is negative when the key's high bit is set, meaning Control is down
                // right now.
                bool controlHeld = (Win32.GetKeyState((int)Win32.VKCodes.VK_CONTROL) < 0);
                if (controlHeld)
                {
                    switch ((Win32.VKCodes)(int) m.WParam)
                    {
                        case Win32.VKCodes.VK_N:
                        case Win32.VKCodes.VK_R:
                        case Win32.VKCodes.VK_F5:
                            // Control N and control R should be routed to the parent, not
                            // cause a new window to be created...
                            Win32Utils.PostToParent(m);
                            return true;
                    }
                }
                else 
                {
                    // Without Control, only a WM_KEYDOWN of F5 on a page whose address ends in
                    // editor.html goes to the parent instead of refreshing.
                    if (m.Msg == (int)WindowsMessages.WM_KEYDOWN && (int) m.WParam == (int)Win32.VKCodes.VK_F5
                        && Url != null && Url.AbsoluteUri.EndsWith("editor.html"))
                    {
                        Win32Utils.PostToParent(m);
                        return true;
                    }
                }
                // allow browser to process keyboard input 
                DefWndProc(ref m);
                break;
        } return base.PreProcessMessage(ref m);
    }

    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            // When the notification's wParam equals WM_DESTROY and the parent is a Form, that form
            // is closed; the message then goes to DefWndProc and skips base.WndProc.
            case WM_PARENTNOTIFY:
                {
                    if (!DesignMode)
                    {
                        if (((IntPtr)m.WParam).ToInt32() == WM_DESTROY)
                        {
                            if (null != Parent) if (Parent is Form) ((Form)Parent).Close();
                        }
                    }
                    DefWndProc(ref m);
                    return;
                }
        }

        base.WndProc(ref m);
    }


    protected override void CreateSink()
    {
        base.CreateSink();

        // Make connection to events....
        cookie.Add(new AxHost.ConnectionPointCookie(
            ActiveXInstance,
            new DWebBrowserEvents2Impl(this),
            typeof(Native.DWebBrowserEvents2))
        );

        DocumentComplete -= documentCompleteSink;
        // IE raises DocumentComplete per frame with that frame's pDisp, so a window error sink is
        // attached to each document's window and its script errors reach OnError. Any failure,
        // such as a document that is not an HTML document, is swallowed and no sink is added.
        documentCompleteSink = (sender, arg) =>
        {
            var pdispWebBrowser = arg.PDisp as Native.IWebBrowser2;
            if (pdispWebBrowser == null) return;

            try
            {
                var pdoc = pdispWebBrowser.Document as Native.DispHTMLDocument;
                cookie.Add(new AxHost.ConnectionPointCookie(
                    pdoc.parentWindow,
                    new DHTMLWindowEvents2Impl(this),
                    typeof(Native.DHTMLWindowEvents2))
                );
            }
            catch
            {
            }
        };
        DocumentComplete += documentCompleteSink;
    }


    public object Application
    {
        get
        {
            return ((Native.IWebBrowser2)ActiveXInstance).Application;
        }
    }
    

    /// <summary>
    /// Disconnect failures are ignored so one broken connection point does not stop the rest being
    /// released; the list is emptied before the base sink is detached.
    /// </summary>
    protected override void DetachSink()
    {
        if (cookie.Count > 0)
        {
            foreach (var sink in cookie)
            {
                try
                {
                    sink.Disconnect();
                }
                catch
                {
                }
            }
            cookie.Clear();
        }

        base.DetachSink();
    }


    public event EventHandler<NewWindow3EventArgs> NewWindow3;
    /// <summary>
    /// Cancel and PPDisp are copied back from the args after handlers run, so a handler can cancel
    /// the new window or supply its own browser object; with no subscribers both ref values stay as
    /// IE passed them.
    /// </summary>
    private void OnNewWindow3(
        ref object ppDisp,
        ref bool cancel,
        uint dwFlags,
        string bstrUrlContext,
        string bstrUrl)
    {
        if (NewWindow3 != null)
        {
            var e = new NewWindow3EventArgs(
                ppDisp,
                cancel,
                dwFlags,
                bstrUrlContext,
                bstrUrl);

            NewWindow3(this, e);

            cancel = e.Cancel;
            ppDisp = e.PPDisp;
        }
    }
    /// <summary>
    /// Hides the sender only when it is a WebBrowser whose address contains the popup login path;
    /// anything else is left visible.
    /// </summary>
    private static void newWindow_Navigated(object sender, WebBrowserNavigatedEventArgs e)
    {
        if (sender is WebBrowser && e.Url != null && e.Url.AbsoluteUri.Contains("dialog/weblogin?display=popup"))
            (sender as WebBrowser).Hide();
    }

    public event EventHandler<NavigateComplete2EventArgs> NavigateComplete2;
    private void OnNavigateComplete2(object pDisp, object url)
    {
        if (NavigateComplete2 != null)
        {
            var e = new NavigateComplete2EventArgs(
                        pDisp,
                        url);

            NavigateComplete2(this, e);
        }
    }

    public event EventHandler<NavigateComplete2EventArgs> DocumentComplete;
    private void OnDocumentComplete(object pDisp, object url)
    {
        if (DocumentComplete != null)
        {
            var e = new NavigateComplete2EventArgs(
                        pDisp,
                        url);

            DocumentComplete(this, e);
        }
    }

    /// <summary>
    /// Returning true marks the script error handled and hides IE's error dialog; only when
    /// emulationMode equals IE9_EMULATION_MODE is false returned, keeping IE's default handling.
    /// </summary>
    private bool OnError(string description, string url, int line)
    {
        return emulationMode != IE9_EMULATION_MODE;
    }

    #region Sink Helpers

    /// <summary>
    /// Deriving from StandardOleMarshalObject makes COM use standard marshaling for this sink
    /// instead of the free-threaded marshaler.
    /// </summary>
    public class DWebBrowserEvents2Impl : StandardOleMarshalObject, Native.DWebBrowserEvents2
    {
        private readonly ExtendedWebBrowser1 _browser;

        public DWebBrowserEvents2Impl(ExtendedWebBrowser1 browser)
        {
            _browser = browser;
        }

        // Open new tab - http://groups.google.com/group/microsoft.public.internetexplorer.general/msg/348b053ae77e7720
        public void NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags,
            string bstrUrlContext, string bstrUrl)
        {
            _browser.OnNewWindow3(ref ppDisp, ref Cancel, dwFlags,
                bstrUrlContext, bstrUrl);
        }

        public void NavigateComplete2(object pDisp, ref object URL)
        {
            _browser.OnNavigateComplete2(pDisp, URL);
        }

        public void DocumentComplete(object pDisp, ref object URL)
        {
            _browser.OnDocumentComplete(pDisp, URL);
        }

        // need to implement this as well, otherwise default is called, which shows a modal error message...
        public bool onerror(string description, string url, int line)
        {
            return _browser.OnError(description, url, line);
        }
    }

    // Java script error suppressing
    public class DHTMLWindowEvents2Impl : Native.DHTMLWindowEvents2
    {
        private readonly ExtendedWebBrowser1 _browser;

        public DHTMLWindowEvents2Impl(ExtendedWebBrowser1 browser)
        {
            _browser = browser;
        }

        // need to implement this as well, otherwise default is called, which shows a modal error message...
        public bool onerror(string description, string url, int line)
        {
            return _browser.OnError(description, url, line);
        }
    }
    #endregion

    #region Constants
    private const int WM_PARENTNOTIFY = 0x210;
    private const int WM_DESTROY = 0x2;
    #endregion

    private const int DEFAULT_EMULATION_MODE = 7000;
    private const int IE9_EMULATION_MODE = 9000;
    
    private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
}
