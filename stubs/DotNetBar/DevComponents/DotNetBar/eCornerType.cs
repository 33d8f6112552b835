// Stand-in for DevComponents.DotNetBar.eCornerType (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for the corners of an ElementStyle.
    /// </summary>
    public enum eCornerType
    {
        Square
    }
}
