/*
 * Declares the delegate for browser navigation error events, and enums naming navigation buttons
 * and mouse actions.
 */
using System;

namespace Daltedor.Harmony.OutlookSidebar {
    public delegate void WebBrowserNavigateErrorEventHandler(Object sender, WebBrowserNavigateErrorEventArgs e);

    public enum NavigationButton { Back, Foreward, History, Next, Previous };
    public enum NavigationMouseAction { Up, Down };
}
