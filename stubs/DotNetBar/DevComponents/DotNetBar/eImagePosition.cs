// Stand-in for DevComponents.DotNetBar.eImagePosition (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for where a ButtonItem places its image.
    /// </summary>
    public enum eImagePosition
    {
        Top
    }
}
