// Stand-in for Microsoft.Office.Core.IRibbonControl (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }
}
