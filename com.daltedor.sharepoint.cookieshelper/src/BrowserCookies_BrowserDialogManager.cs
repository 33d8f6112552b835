/*
 * Tracks which host's browser dialog is open by setting and clearing the owner's _browserHostOpen
 * around each SingletonDialogManager run. createDialog unpacks the dialog parameters in the order
 * invokeBrowserOnUrl passes them. checkIfOpen and finalizeDialogRun are synchronized on the
 * manager, so claiming and releasing the open slot cannot interleave.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.cookieshelper
{
    public partial class BrowserCookies
    {
        public class BrowserDialogManager : SingletonDialogManager
        {
            internal BrowserCookies bc;

            public BrowserDialogManager(BrowserCookies bc)
            {
                this.bc = bc;
            }

            /// <summary>
            /// Expects exactly the location handler, the host and the shell in that order; a
            /// different order fails the casts.
            /// </summary>
            protected internal override SingletonDialogManager.DialogEx createDialog(params object[] dlgParams)
            {
                return new BrowserCookies.BrowserDialogEx(this.bc, (JWebUtil.LocationHandler)dlgParams[0], (BrowserCookies.HostInfo)dlgParams[1], (Shell)dlgParams[2]);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            protected internal override bool checkIfOpen(bool setIsOpen, params object[] waitParams)
            {
                BrowserCookies.HostInfo hostInfo = (BrowserCookies.HostInfo)waitParams[0];
                if ((setIsOpen ? (this.bc._browserHostOpen == null ? 1 : 0) : (this.bc._browserHostOpen != hostInfo ? 1 : 0)) != 0)
                {
                    if (setIsOpen)
                    {
                        this.bc._browserHostOpen = hostInfo;
                        base.checkIfOpen(true);
                    }
                    return true;
                }
                else
                    return false;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            public override void finalizeDialogRun()
            {
                this.bc._browserHostOpen = null;
                base.finalizeDialogRun();
            }
        }
    }
}
