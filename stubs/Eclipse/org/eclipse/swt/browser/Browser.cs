// Stand-in for org.eclipse.swt.browser.Browser (embedded web browser). Nothing is rendered and no script runs: it keeps
// the URL or HTML it is given and tells its location listeners about each navigation, which they may veto. A web address
// is loaded as Internet Explorer's control loads it, off the UI thread: its redirects followed with the cookies of the
// system's store (WinInet's, the Windows stand-in's), where each answer's cookies are kept; the listeners are then told,
// on the UI thread, of the address it ended at.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.browser
{
    public class Browser : Composite
    {
        private readonly List<LocationListener> locationListeners = new List<LocationListener>();
        private readonly List<string> history = new List<string>();
        private int index = -1;
        private string url = "", html;
        private volatile bool busy;

        public Browser(Composite parent, int style) : base(parent, style & ~SWT.BORDER) { }

        /// <summary>Tells listeners about the navigation (changing may veto it), then records it.</summary>
        private bool navigate(string location, string content, bool record)
        {
            var changing = new LocationEvent(this) { location = location, top = true, doit = true };
            foreach (var l in locationListeners.ToArray()) l.changing(changing);
            if (!changing.doit || isDisposed()) return false;
            if (content == null && location.StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
            {
                Display display = getDisplay();
                busy = true;
                new System.Threading.Thread(() =>
                {
                    string page = load(ref location);
                    if (!display.isDisposed()) display.asyncExec(new Loaded(() => { busy = false; if (!isDisposed()) loaded(location, page, record); }));
                }) { IsBackground = true }.Start();
                return true;
            }
            loaded(location, content, record);
            return true;
        }

        private void loaded(string location, string content, bool record)
        {
            url = location;
            html = content;
            if (record)
            {
                if (index < history.Count - 1) history.RemoveRange(index + 1, history.Count - index - 1);
                history.Add(location);
                index = history.Count - 1;
            }
            var changed = new LocationEvent(this) { location = location, top = true, doit = true };
            foreach (var l in locationListeners.ToArray()) l.changed(changed);
        }

        /// <summary>Whether a browser in the composite is loading a page.</summary>
        internal static bool loading(Composite parent)
        {
            foreach (Control child in parent.getChildren())
                if (child is Browser browser ? browser.busy : child is Composite composite && loading(composite)) return true;
            return false;
        }

        /// <summary>The page at the address, its redirects followed (the address is the one it ended at); null when it cannot
        /// be reached.</summary>
        private static string load(ref string location)
        {
            try
            {
                for (int redirects = 0; ; redirects++)
                {
                    var request = (HttpWebRequest)WebRequest.Create(location);
                    request.AllowAutoRedirect = false;
                    int size = 0;
                    if (InternetGetCookieExW(location, null, null, ref size, INTERNET_COOKIE_HTTPONLY, System.IntPtr.Zero) && size > 0)
                    {
                        var cookies = new StringBuilder(size);
                        if (InternetGetCookieExW(location, null, cookies, ref size, INTERNET_COOKIE_HTTPONLY, System.IntPtr.Zero)) request.Headers["Cookie"] = cookies.ToString();
                    }
                    HttpWebResponse response;
                    try { response = (HttpWebResponse)request.GetResponse(); }
                    catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
                    using (response)
                    {
                        foreach (string cookie in response.Headers.GetValues("Set-Cookie") ?? new string[0])
                            InternetSetCookieExW(location, null, cookie, INTERNET_COOKIE_HTTPONLY, System.IntPtr.Zero);
                        string next = response.Headers["Location"];
                        if (next == null || redirects == 20)
                            using (var reader = new StreamReader(response.GetResponseStream())) return reader.ReadToEnd();
                        location = new System.Uri(new System.Uri(location), next).AbsoluteUri;
                    }
                }
            }
            catch (WebException) { return null; }
        }

        private const int INTERNET_COOKIE_HTTPONLY = 0x2000;

        [DllImport("wininet.dll", CharSet = CharSet.Unicode)]
        private static extern bool InternetGetCookieExW(string url, string name, StringBuilder data, ref int size, int flags, System.IntPtr reserved);

        [DllImport("wininet.dll", CharSet = CharSet.Unicode)]
        private static extern int InternetSetCookieExW(string url, string name, string data, int flags, System.IntPtr reserved);

        private sealed class Loaded : java.lang.Object, java.lang.Runnable
        {
            private readonly System.Action action;
            internal Loaded(System.Action action) { this.action = action; }
            public void run() => action();
        }

        public virtual bool setUrl(string url)
        {
            checkWidget();
            if (url == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return navigate(url, null, true);
        }

        public virtual bool setText(string html)
        {
            checkWidget();
            if (html == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return navigate("about:blank", html, false);
        }

        public virtual void stop() { checkWidget(); }

        public virtual void addLocationListener(LocationListener listener)
        {
            checkWidget();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            locationListeners.Add(listener);
        }

        public virtual void removeLocationListener(LocationListener listener)
        {
            checkWidget();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            locationListeners.Remove(listener);
        }
    }
}
