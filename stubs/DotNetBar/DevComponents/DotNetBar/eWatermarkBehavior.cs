// Stand-in for DevComponents.DotNetBar.eWatermarkBehavior (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The values callers use for when a ComboBoxEx shows its watermark.
    /// </summary>
    public enum eWatermarkBehavior
    {
        HideNonFocused
    }
}
