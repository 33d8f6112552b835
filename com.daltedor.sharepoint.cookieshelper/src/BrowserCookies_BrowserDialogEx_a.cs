/*
 * Watches navigation in the sign-in browser. Every location, changing or changed, is added to the
 * host's browsing history, which refreshedCookies later uses to delete WinInet cookies. On the
 * first location the handler reports as an authentication failure, the host is reset and the
 * browser rebuilt. When the handler reports the target reached and auto-close is on, the dialog is
 * closed through CloseDialogJob. Any exception inside either callback is caught and ignored, so
 * navigation goes on.
 */
using System;
using com.daltedor.common;
using com.daltedor.configurations;
using org.eclipse.swt.browser;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.cookieshelper
{
    public partial class BrowserCookies
    {
        public partial class BrowserDialogEx
        {
            internal class DialogLocationListener : java.lang.Object, LocationListener
            {
                internal BrowserCookies.BrowserDialogEx _dialog;
                private readonly Composite _area;

                internal DialogLocationListener(BrowserCookies.BrowserDialogEx dialog, Composite area)
                {
                    this._dialog = dialog;
                    this._area = area;
                }

                /// <summary>
                /// Records the location before it loads, so even pages that never finish loading
                /// end up in the history.
                /// </summary>
                public virtual void changing(LocationEvent @event)
                {
                    try
                    {
                        if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                            BrowserCookies.LOG.fine(new java.lang.StringBuilder().append("BrowserCookies.BrowserDialog: changing: ").append(@event.location).toString());
                        this._dialog._hInfo.addToHistory(@event.location);
                    }
                    catch (System.Exception ex)
                    {
                    }
                }

                public virtual void changed(LocationEvent @event)
                {
                    try
                    {
                        if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                            BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.BrowserDialog.changed: event location: {0} last location: {1}", new object[2]
                    {
                      @event.location,
                      this._dialog._lastLocation
                    }));
                        this._dialog._hInfo.addToHistory(@event.location);
                        // The last location is stored as an empty string rather than null, so the
                        // handler checks below always receive text.
                        this._dialog._lastLocation = JTextUtil.nullToEmpty(@event.location);
                        // On an authentication failure the host's refresh time is stamped, its
                        // cookies are cleared along with the WinInet cookies when outside the
                        // reconnect window, and the browser is disposed and rebuilt in the same
                        // area.
                        if (this._dialog._hInfo != null && !this._dialog._anotherUserCleaned && this._dialog._locHandler.isAuthFailed(this._dialog._lastLocation))
                        {
                            this._dialog._anotherUserCleaned = true;
                            this._dialog._hInfo.onUserRefresh();
                            this._dialog._hInfo.refreshedCookies(true);
                            this._dialog.closeBrowser(true);
                            this._dialog.createBrowser(this._area);
                            // Re-lays out the area so the newly created browser fills the space of
                            // the disposed one.
                            this._area.layout(true, true);
                        }
                        bool targetMatch = this._dialog._locHandler.isTargetMatch(this._dialog._lastLocation);
                        BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.BrowserDialog.changed: autoClose: {0} target match last location: {1}", new object[2]
                  {
                    java.lang.Boolean.valueOf(BrowserAuthenticationConfiguration.BrowserAuthAutoClose.isTrue()),
                    java.lang.Boolean.valueOf(targetMatch)
                  }));
                        // The dialog closes on its own only when auto-close is configured and the
                        // location matches the handler's target.
                        if (!BrowserAuthenticationConfiguration.BrowserAuthAutoClose.isTrue() || !targetMatch)
                            return;
                        // The close is handed to a CloseDialogJob run through syncUIExec(false)
                        // rather than called from inside the listener.
                        new CloseDialogJob(this).syncUIExec(false);
                    }
                    catch (System.Exception ex)
                    {
                    }
                }

                /// <summary>
                /// Job whose run closes the listener's dialog, which triggers BrowserDialogEx.close
                /// and its cookie and browser handling.
                /// </summary>
                internal class CloseDialogJob : SecondJob
                {
                    internal BrowserCookies.BrowserDialogEx.DialogLocationListener _listener;

                    internal CloseDialogJob(BrowserCookies.BrowserDialogEx.DialogLocationListener listener)
                    {
                        _listener = listener;
                    }

                    protected internal override void run()
                    {
                        this._listener._dialog.close();
                    }
                }
            }
        }
    }
}
