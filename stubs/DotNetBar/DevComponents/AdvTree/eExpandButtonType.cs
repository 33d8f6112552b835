// Stand-in for DevComponents.AdvTree.eExpandButtonType (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.AdvTree
{
    /// <summary>
    /// The look of the expand buttons of an AdvTree.
    /// </summary>
    public enum eExpandButtonType
    {
        VisualStudio2005
    }
}
