// Stand-in for Microsoft.Office.Core.CommandBarControl (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public interface CommandBarControl
    {
        string Caption { get; set; }
    }
}
