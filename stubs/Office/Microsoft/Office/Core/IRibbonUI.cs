// Stand-in for Microsoft.Office.Core.IRibbonUI (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public interface IRibbonUI
    {
        void Invalidate();
    }
}
