// Stand-in for Microsoft.Office.Core.CommandBar (the Office shared object model; Office is the host program).
// The stand-in host has ribbons only and creates no command bars.
namespace Microsoft.Office.Core
{
    public interface CommandBar
    {
        CommandBarControls Controls { get; }
    }
}
