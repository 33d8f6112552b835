/*
 * Opens each dialog by passing it, together with a stored message and shell, to
 * DialogHelper.openReparentedDialog.
 */
using com.daltedor.common;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public class ReparentDialogHandler : DialogHandler
    {
        public ReparentDialogHandler(IMessage message, Shell reparentShell)
        {
            this._message = message;
            this._reparentShell = reparentShell;
        }

        /// <summary>
        /// Both fields are set only in the constructor and are passed unchanged on every call.
        /// </summary>
        public override int showDialog(Dialog dialog)
        {
            return DialogHelper.openReparentedDialog(dialog, this._message, this._reparentShell);
        }

        private IMessage _message;

        private Shell _reparentShell;
    }
}
