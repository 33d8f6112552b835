/*
 * Shows the sign-in dialog that hosts the single shared SWT Browser held by BrowserCookies and
 * points it at the location handler's start URL. On close it reads the WinInet cookies for the
 * host and can log an OPTIONS check of them. It then either disposes the browser or parks it on a
 * hidden shell so the next dialog can reuse it.
 */
using System;
using com.daltedor.common;
using com.daltedor.utils;
using org.eclipse.swt;
using org.eclipse.swt.browser;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.cookieshelper
{
    public partial class BrowserCookies
    {
        /// <summary>
        /// Invisible shell that holds the shared browser between dialogs; it is created lazily when
        /// a dialog closes without disposing the browser.
        /// </summary>
        private Shell _hiddenShell;

        public partial class BrowserDialogEx : BrowserDialog
        {
            private string _lastLocation;
            private readonly JWebUtil.LocationHandler _locHandler;
            private readonly BrowserCookies.HostInfo _hInfo;
            /// <summary>
            /// Set once the listener has restarted the browser after an authentication failure, so
            /// the restart happens at most once per dialog.
            /// </summary>
            private bool _anotherUserCleaned;
            internal BrowserCookies bc;

            /// <summary>
            /// The dialog is titled after the host it signs in to.
            /// </summary>
            internal BrowserDialogEx(BrowserCookies bc, JWebUtil.LocationHandler locHandler, BrowserCookies.HostInfo hInfo, Shell shell) : base(shell, hInfo.getTitle())
            {
                this.bc = bc;
                this._locHandler = locHandler;
                this._hInfo = hInfo;
            }

            /// <summary>
            /// The cookies read here feed only the logged OPTIONS check, which runs when both forms
            /// authentication and verify-before-close are on; the browser is detached before the
            /// base close runs.
            /// </summary>
            public override bool close()
            {
                BrowserCookies.LOG.fine("BrowserCookies.BrowserDialog: getting cookies after browser is done.");
                java.util.List cookies = OAuthHelper.getWinInetCookies(this._hInfo.getUrl());
                if (this.bc._useOfficeFormsAuth && this.bc._verifyCookiesBeforeClose)
                {
                    OfficeFormsResult officeFormsResult = this._locHandler.fetchOfficeFormsResult(JWebUtil.getCookiesArray(cookies));
                    if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                        BrowserCookies.LOG.log(java.util.logging.Level.FINE, JTextUtil.format("BrowserCookies.BrowserDialog: result of OPTIONS after getting cookies {0}, {1}", new object[2]
              {
                java.lang.Integer.valueOf(officeFormsResult.httpStatus),
                JTextUtil.join(",", officeFormsResult.data)
              }));
                }
                this.closeBrowser(this.bc._closeBrowser);
                return base.close();
            }

            /// <summary>
            /// Reuses the shared browser by reparenting it into this dialog when it is still live,
            /// or creates a new one otherwise. A new location listener is added each time, and
            /// navigation then starts at the handler's start URL.
            /// </summary>
            protected internal override void createBrowser(Composite area)
            {
                if (this.bc._liveBrowser == null || this.bc._liveBrowser.isDisposed())
                {
                    this.bc._liveBrowser = new Browser(area, SWT.NONE);
                    this.bc._liveBrowser.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
                }
                else
                {
                    this.bc._liveBrowser.setParent(area);
                }
                this._locListener = new BrowserCookies.BrowserDialogEx.DialogLocationListener(this, area);
                this.bc._liveBrowser.addLocationListener(this._locListener);
                this.bc._liveBrowser.setUrl(this._locHandler.getStartUrl());
            }

            /// <summary>
            /// Removes this dialog's listener so later dialogs do not notify it. Then it either
            /// disposes the browser and nulls the shared field, or moves the browser onto the
            /// hidden shell.
            /// </summary>
            private void closeBrowser(bool closeBrowser)
            {
                if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                    BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.BrowserDialog.close browser: {0}", new object[1]
            {
              java.lang.Boolean.valueOf(closeBrowser)
            }));
                this.bc._liveBrowser.removeLocationListener(this._locListener);
                if (closeBrowser)
                {
                    this.bc._liveBrowser.dispose();
                    this.bc._liveBrowser = null;
                }
                else
                {
                    if (this.bc._hiddenShell == null || this.bc._hiddenShell.isDisposed())
                        this.bc._hiddenShell = new Shell();
                    this.bc._liveBrowser.setParent(this.bc._hiddenShell);
                    // Unless keep-browser-last-location is set, the parked browser's page is
                    // replaced with empty text.
                    if (this.bc._keepBrowserLastLocation)
                        return;
                    this.bc._liveBrowser.setText("");
                }
            }
        }
    }
}
