// Stand-in for DevComponents.DotNetBar.eButtonColor (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for the colour scheme of a ButtonX.
    /// </summary>
    public enum eButtonColor
    {
        BlueWithBackground, OrangeWithBackground, Flat
    }
}
