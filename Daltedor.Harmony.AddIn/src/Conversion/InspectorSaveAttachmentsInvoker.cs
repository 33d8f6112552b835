using System;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn.Conversion
{
    /// <summary>
    /// Saves the attachments of an item window; uses the window's own session and opens its
    /// sidebar before asking, so the modules' services can upload.
    /// </summary>
    internal class InspectorSaveAttachmentsInvoker : SaveAttachmentsInvoker
    {
        public InspectorSaveAttachmentsInvoker(InspectorInterceptor interceptor, AttachmentSelection selection)
            : base(interceptor != null ? interceptor.OutlookItem : null, selection)
        {
            Interceptor = interceptor;
        }

        protected InspectorInterceptor Interceptor { get; private set; }

        protected override bool IsInline
        {
            get { return Interceptor.IsInline; }
        }

        protected override IAttachmentsProcessingSession CreateSession()
        {
            return Interceptor.CurrentSession;
        }

        protected override BeforePromptingArgs OnBeforePrompt()
        {
            var args = new BeforePromptingArgs(Interceptor.SidebarInitialized);
            StartSidebarBeforePrompt();
            return args;
        }

        protected virtual void StartSidebarBeforePrompt()
        {
            Interceptor.InitSidebar();
        }

        protected override IntPtr GetOwnerWindowHandle()
        {
            return Interceptor.TopLevelWindow;
        }
    }
}
