/*
 * Watches a single paste or drop of files into a native window and warns the user if the
 * attachment does not appear there. Calls are expected in order: onCreation stores the items and
 * resets state, and onStart asks sendToOutlook for the target window. Next, onCopyTo schedules one
 * AttachmentCheck 1500 ms later, and onFailure marks a failed open. The object's own monitor
 * guards _itemDiag and _openFailed, which are shared between these callbacks and the delayed
 * check. Everything stays inert while ShowAddAttachmentError is false.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
    public class OutlookPasteBugHandler : java.lang.Object, ItemPasteToNativeListener
    {
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<OutlookPasteBugHandler>.Value.getName());

        private SideBarViewPart _sidebar = null;

        private DnDFileProvider[] _items = null;

        /// <summary>
        /// Window identifier returned by the "GetResponseOutlookWindow" query; when null or empty,
        /// onCopyTo schedules nothing.
        /// </summary>
        private string _targetWindow = null;

        /// <summary>
        /// The one pending check. AttachmentCheck compares itself to this field, so clearing it
        /// makes an earlier scheduled check exit without effect.
        /// </summary>
        private java.lang.Runnable _itemDiag = null;

        private bool _openFailed = false;

        private bool _isDrop = false;

        public OutlookPasteBugHandler()
        {
        }

        public virtual void onCreation(object sidebar, DnDFileProvider[] items)
        {
            // With the setting off, nothing is stored and no state is reset.
            if (((BaseConfigurationElement)SidebarConfiguration.ShowAddAttachmentError).isFalse())
            {
                return;
            }
            _items = items;
            _sidebar = (SideBarViewPart)sidebar;
            POINT point = new POINT();
            OS.GetCursorPos(point);
            // Resetting under the lock means a check left over from an earlier operation sees a
            // different _itemDiag and returns.
            lock (this)
            {
                _itemDiag = null;
                _openFailed = false;
            }
        }

        public virtual void onStart(bool isDrop)
        {
            if (JUIUtil.isDisposedOrNull((Disposable)_sidebar) || ((BaseConfigurationElement)SidebarConfiguration.ShowAddAttachmentError).isFalse())
            {
                return;
            }
            POINT point = new POINT();
            OS.GetCursorPos(point);
            _isDrop = isDrop;
            // A paste targets the focused window, while a drop targets the window under the
            // cursor. The handle is sent as text, and the reply is kept for later queries.
            ExtLONG extLONG = new ExtLONG(!_isDrop ? OS.GetFocus()
                : OS.WindowFromPoint(point));
            _targetWindow = sendToOutlook("GetResponseOutlookWindow", extLONG.ToString());
            Log.fine(JTextUtil.format("Item dropped/pasted to {0}, {1}. Inspector window is '{2}.",
                java.lang.Integer.valueOf(point.x), java.lang.Integer.valueOf(point.y), _targetWindow));
        }

        public virtual void onStat(int itemInd)
        {
        }

        public virtual void onCopyTo(int itemInd)
        {
            if (((BaseConfigurationElement)SidebarConfiguration.ShowAddAttachmentError).isFalse() || JTextUtil.IsNullOrEmpty(_targetWindow))
            {
                return;
            }
            lock (this)
            {
                // Only the first onCopyTo schedules a check, because later calls find _itemDiag
                // set. For three items, onCopyTo(0) checks items[0].fileName, and onCopyTo(1) and
                // onCopyTo(2) do nothing. An index past the array is ignored.
                if ((object)_sidebar != null && (object)_itemDiag == null && _items.Length > itemInd)
                {
                    DnDFileProvider[] providerArray = _items;
                    string name = providerArray[itemInd].fileName;
                    _itemDiag = new AttachmentCheck(this, name);
                    // The 1500 ms delay gives the copy time to finish before the window is
                    // queried.
                    JUIUtil.asyncExec(1500L, _itemDiag);
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void onOpen(int itemInd)
        {
        }

        /// <summary>
        /// Synchronized on this, the same monitor as lock(this), so the flag write is ordered
        /// against the read in AttachmentCheck.run.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void onFailure(int itemInd, int status, System.Exception e)
        {
            _openFailed = true;
        }

        private string sendToOutlook(string msg, params object[] args)
        {
            // Without a sidebar this returns "", which onCopyTo treats as no target window.
            return (object)_sidebar == null ? "" : _sidebar.getMessageListener().sendToOutlook(msg, args);
        }

        private string getDialogMessage(string warning, string fileName)
        {
            // The warning is formatted with the file name, followed by a new line, the attach-file
            // hint and a blank line.
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(java.lang.String.valueOf((object)JTextUtil.format(warning, fileName)));
            stringBuilder.append(JTextUtil.NewLine).append(MailDialogsMessages.OutlookPasteBugUseAttachFile).append(JTextUtil.NewLine).append(JTextUtil.NewLine);
            return stringBuilder.ToString();
        }

        private string[] getMessageButtons()
        {
            // The extra entry with the "ImprovedMessageDialog.CheckBox:" prefix is what
            // AttachmentCheck.run reads back as toggle state 0.
            return (string[])JColl.addAll((object[])JUIUtil.OkStrings, (object[])new string[] { "ImprovedMessageDialog.CheckBox:" + MailDialogsMessages.DontShowAgain });
        }

        internal class AttachmentCheck : java.lang.Object, java.lang.Runnable
        {
            internal OutlookPasteBugHandler _owner;

            private string _fileName;

            internal AttachmentCheck(OutlookPasteBugHandler opbh, string str)
            {
                this._owner = opbh;
                this._fileName = str;
            }

            public virtual void run()
            {
                lock (_owner)
                {
                    // Returns early if an open failed, a newer operation replaced this check, the
                    // sidebar is gone, or the target window reports the file as attached.
                    if (_owner._openFailed || (object)_owner._itemDiag != (object)this || JUIUtil.isDisposedOrNull((Disposable)_owner._sidebar) || JTextUtil.isTrue(_owner.sendToOutlook("OutlookWindowHasAttachment", _owner._targetWindow, _fileName)))
                    {
                        return;
                    }
                }
                // The dialog is built after the lock is released, so the open dialog does not hold
                // the owner's monitor against onFailure or onCopyTo.
                string msg = (_owner._isDrop ? MailDialogsMessages.OutlookPasteBugFailDnD : MailDialogsMessages.OutlookPasteBugFailPaste);
                // The shell wraps the target window's handle so the warning is parented to that
                // window; the finally block closes the shell even if the dialog throws.
                EmbeddedShell shell = new EmbeddedShell(Display.getCurrent(), ExtLONG.parseLONG(_owner._targetWindow));
                try
                {
                    ImprovedMessageDialog dialog = JUIUtil.getMsgDialog(_owner._sidebar.getDocumentsDialogTitle(), _owner.getDialogMessage(msg, _fileName), org.eclipse.jface.dialogs.MessageDialog.WARNING, _owner.getMessageButtons(), 0, (Shell)shell);
                    dialog.open();
                    // Ticking the checkbox turns the setting off, so later onCreation, onStart and
                    // onCopyTo calls return immediately.
                    if (dialog.getToggleState(0))
                    {
                        ((BaseConfigurationElement)SidebarConfiguration.ShowAddAttachmentError).setValue(false);
                    }
                }
                finally
                {
                    ((Shell)shell).close();
                }
            }
        }
    }
}
