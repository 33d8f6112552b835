// Stand-in for Microsoft.Office.Core.IRibbonExtensibility (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}
