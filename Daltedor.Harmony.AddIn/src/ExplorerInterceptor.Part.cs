using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn
{
    internal partial class ExplorerInterceptor
    {
        public ExplorerInterceptor(HarmonyAddIn addin, Explorer intercepted, ExplorerInterceptorManager manager)
            : base(addin, intercepted)
        {
            _manager = manager;
            // Items of the Outbox are ignored by the selection handling, so its id is kept.
            using (var session = addin.Application.Session.RefDisposer())
            using (var outbox = session.Item.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).RefDisposer())
                _outboxId = outbox.Item.EntryID;
            ((ExplorerEvents_Event)Intercepted).SelectionChange += intercepted_SelectionChange;
            // Outlook 2007 item context menus: the clicked item becomes the parent of a reply.
            ((ApplicationEvents_11_Event)addin.Application).ItemContextMenuDisplay += Application_ItemContextMenuDisplay;
        }

        protected override void SetCloseEvent(CloseHandler closeDelegate)
        {
            _explorerCloseHandler = () => closeDelegate();
            ((ExplorerEvents_Event)Intercepted).Close += _explorerCloseHandler;
        }

        protected override void DisposeManaged()
        {
            ((ExplorerEvents_Event)Intercepted).SelectionChange -= intercepted_SelectionChange;
            ((ApplicationEvents_11_Event)Addin.Application).ItemContextMenuDisplay -= Application_ItemContextMenuDisplay;
            if (_explorerCloseHandler != null)
                ((ExplorerEvents_Event)Intercepted).Close -= _explorerCloseHandler;
            if (_closingHelper != null)
                _closingHelper.Dispose();
            DestroyMenu();
            if (Sidebar != null)
                Sidebar.Dispose();
            base.DisposeManaged();
        }
    }
}
