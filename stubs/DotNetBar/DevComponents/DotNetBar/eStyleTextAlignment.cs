// Stand-in for DevComponents.DotNetBar.eStyleTextAlignment (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for the text alignment of an ElementStyle.
    /// </summary>
    public enum eStyleTextAlignment
    {
        Center
    }
}
