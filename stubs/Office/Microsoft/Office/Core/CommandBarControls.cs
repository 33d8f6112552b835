// Stand-in for Microsoft.Office.Core.CommandBarControls (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public interface CommandBarControls
    {
        /// <summary>Adds a control at the end of the bar (a CommandBarButton for msoControlButton).</summary>
        CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null);
    }
}
