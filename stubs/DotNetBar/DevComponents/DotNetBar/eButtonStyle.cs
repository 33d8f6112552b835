// Stand-in for DevComponents.DotNetBar.eButtonStyle (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for what a ButtonItem shows.
    /// </summary>
    public enum eButtonStyle
    {
        ImageAndText
    }
}
