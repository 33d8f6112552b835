/*
 * Restores an inline explorer's sidebar mode once a send finishes. The constructor records the
 * explorer's mode and registers with the send interceptor only if the parent has an inline
 * explorer. OnEnd reapplies a non-Modern mode if the explorer is still alive and inline, then
 * unregisters; the other callbacks do nothing.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace Daltedor.Harmony.AddIn {
    internal class InlineInspectorStateRestorer : OnSendEventListener {
        private readonly ExplorerInterceptor _hostExplorer;
        private readonly OnSendInterceptor _owner;
        private readonly SidebarMode _mode;

        public InlineInspectorStateRestorer(InspectorInterceptor parent, OnSendInterceptor owner) {
            _hostExplorer = parent.InlineExplorer;
            _mode = _hostExplorer != null ? _hostExplorer.SidebarMode : SidebarMode.Modern;
            _owner = owner;
            if (_hostExplorer != null)
                _owner.AddEventsListener(this);
        }

        public void OnEnd(IOutlookItem item, bool isCanceled) {
            if (!_hostExplorer.IsDisposed && _hostExplorer.IsInline && _mode != SidebarMode.Modern)
                _hostExplorer.SetSidebarMode(_mode);
            _owner.RemoveEventsListener(this);
        }

        public void OnSendIntercepted(IOutlookItem item) {
        }

        public void OnStart(IOutlookItem item) {
        }
    }
}
