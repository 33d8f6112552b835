// Stand-in for Microsoft.Office.Core.MsoControlType (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public enum MsoControlType
    {
        msoControlButton = 1,
    }
}
