// Stand-in for Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);
}
