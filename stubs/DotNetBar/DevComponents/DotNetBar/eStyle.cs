// Stand-in for DevComponents.DotNetBar.eStyle (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for the application-wide style StyleManager holds.
    /// </summary>
    public enum eStyle
    {
        Office2010Blue, Office2010Silver, Office2010Black, Metro
    }
}
