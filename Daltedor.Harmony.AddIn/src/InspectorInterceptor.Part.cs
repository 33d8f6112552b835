using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn
{
    partial class InspectorInterceptor
    {
        protected override void SetCloseEvent(CloseHandler closeDelegate)
        {
            _inspectorCloseHandler = () => closeDelegate();
            ((InspectorEvents_Event)Intercepted).Close += _inspectorCloseHandler;
        }

        private void HookItemEvents()
        {
            _item.AttachmentAdd += Item_AttachmentAdd;
            _item.AttachmentRemove += Item_AttachmentRemove;
            _item.BeforeDelete += Item_BeforeDelete;
            _item.Close += Item_Close;
            _item.Forward += Item_BeforeForward;
            _item.Reply += Item_BeforeReply;
            _item.Send += Item_BeforeSend;
        }

        private void UnhookItemEvents()
        {
            _item.AttachmentAdd -= Item_AttachmentAdd;
            _item.AttachmentRemove -= Item_AttachmentRemove;
            _item.BeforeDelete -= Item_BeforeDelete;
            _item.Close -= Item_Close;
            _item.Forward -= Item_BeforeForward;
            _item.Reply -= Item_BeforeReply;
            _item.Send -= Item_BeforeSend;
        }
    }
}
