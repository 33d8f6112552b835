// Stand-in for Microsoft.Office.Interop.Outlook.ApplicationEvents_11_ItemSendEventHandler (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
}
