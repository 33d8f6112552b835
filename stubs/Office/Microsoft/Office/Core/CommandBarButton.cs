// Stand-in for Microsoft.Office.Core.CommandBarButton (the Office shared object model; Office is the host program).
// The stand-in host has ribbons only and creates no command bar buttons.
namespace Microsoft.Office.Core
{
    public interface CommandBarButton : CommandBarControl
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
        MsoButtonState State { get; set; }
        void Delete(object Temporary = null);
    }
}
