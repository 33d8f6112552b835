// Stand-in for DevComponents.DotNetBar.StyleManager (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Holds the style set for all DotNetBar controls of the process.
    /// </summary>
    public static class StyleManager
    {
        public static eStyle Style { get; set; }
    }
}
