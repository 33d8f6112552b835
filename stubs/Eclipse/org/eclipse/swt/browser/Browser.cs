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
