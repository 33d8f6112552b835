// Stand-in for org.eclipse.swt.browser.Browser (embedded web browser). Nothing is rendered and no script runs: it keeps
// the URL or HTML it is given and tells its location listeners about each navigation, which they may veto.
using System.Collections.Generic;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.browser
{
    public class Browser : Composite
    {
        private readonly List<LocationListener> locationListeners = new List<LocationListener>();
        private readonly List<string> history = new List<string>();
        private int index = -1;
        private string url = "", html;

        public Browser(Composite parent, int style) : base(parent, style & ~SWT.BORDER) { }

        public static void clearSessions() { }

        public virtual string getBrowserType() { checkWidget(); return "ie"; }

        /// <summary>Tells listeners about the navigation (changing may veto it), then records it.</summary>
        private bool navigate(string location, string content, bool record)
        {
            var changing = new LocationEvent(this) { location = location, top = true, doit = true };
            foreach (var l in locationListeners.ToArray()) l.changing(changing);
            if (!changing.doit || isDisposed()) return false;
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
            return true;
        }

        public virtual bool setUrl(string url)
        {
            checkWidget();
            if (url == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return navigate(url, null, true);
        }

        public virtual bool setUrl(string url, string postData, string[] headers) => setUrl(url);

        public virtual bool setText(string html)
        {
            checkWidget();
            if (html == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return navigate("about:blank", html, false);
        }

        public virtual bool setText(string html, bool trusted) => setText(html);

        public virtual string getUrl() { checkWidget(); return url; }
        public virtual string getText() { checkWidget(); return html ?? ""; }

        public virtual bool execute(string script)
        {
            checkWidget();
            if (script == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return false;
        }

        public virtual object evaluate(string script)
        {
            checkWidget();
            if (script == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return null;
        }

        public virtual bool isBackEnabled() { checkWidget(); return index > 0; }
        public virtual bool isForwardEnabled() { checkWidget(); return index < history.Count - 1; }

        public virtual bool back()
        {
            checkWidget();
            if (index <= 0 || !navigate(history[index - 1], null, false)) return false;
            index--;
            return true;
        }

        public virtual bool forward()
        {
            checkWidget();
            if (index >= history.Count - 1 || !navigate(history[index + 1], null, false)) return false;
            index++;
            return true;
        }

        public virtual void refresh() { checkWidget(); }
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
