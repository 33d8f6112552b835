// Stand-in for Microsoft.Office.Core.MsoButtonState (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public enum MsoButtonState
    {
        msoButtonUp = 0,
        msoButtonDown = -1,
    }
}
