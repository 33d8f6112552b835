/*
 * Adapts the save-attachments flow to an Outlook explorer window by sending its hooks to an
 * ExplorerInterceptor. The inline state, owner window, session creation and sidebar mode all come
 * from the interceptor. The current item is disposed on each ending hook: a cancelled prompt, no
 * prompt, and end.
 */
using System;
using Daltedor.Harmony.SaveAttachments;
using Daltedor.Harmony.OutlookSidebar;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn.Conversion
{
    class ExplorerSaveAttachmentsInvoker:SaveAttachmentsInvoker
    {
         
        private readonly ExplorerInterceptor _interceptor;
        public ExplorerSaveAttachmentsInvoker(ExplorerInterceptor interceptor, Outlook.AttachmentSelection selection, IOutlookItem item)
            : base(item,selection)
        {
            if(interceptor == null)
            {
                throw new ArgumentException("interceptor");
            }
            _interceptor = interceptor;
        }

        protected override bool IsInline
        {
            get { return _interceptor.IsInline; }
        }

        protected override BeforePromptingArgs OnBeforePrompt()
        {
            // Records whether the sidebar was already Normal before forcing it to Normal, so the
            // returned args keep the prior state.
            BeforePromptingArgs args = new BeforePromptingArgs(_interceptor.SidebarMode == SidebarMode.Normal);
            _interceptor.SetSidebarMode(SidebarMode.Normal);
            return args;
        }

        protected override IntPtr GetOwnerWindowHandle()
        {
            return _interceptor.MainWindow;
        }

        protected override IAttachmentsProcessingSession CreateSession()
        {
            return _interceptor.CreateAttachmentsProcessingSession();
        }

        protected override void OnCancelPrompt()
        {
            CurrentItem.Dispose();
        }

        protected override void OnNoPrompt()
        {
            CurrentItem.Dispose();
        }

        protected override void OnEnd(SaveAttachmentsEndEventArgs e)
        {
            // Base end handling runs first, and the item is released only after it.
            base.OnEnd(e);
            CurrentItem.Dispose();
        }

        protected override void OnStart()
        {
            // Opens the sidebar and selects the widget for the active service's module.
            _interceptor.SetSidebarMode(SidebarMode.Normal);
            _interceptor.SelectWidget(Session.ActiveService.Module);
        }
    }
}
