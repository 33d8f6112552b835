// Stand-in for DevComponents.DotNetBar.eDotNetBarStyle (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for the look of one control.
    /// </summary>
    public enum eDotNetBarStyle
    {
        Office2007, Office2010, StyleManagerControlled
    }
}
