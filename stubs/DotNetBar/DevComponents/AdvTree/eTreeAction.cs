// Stand-in for DevComponents.AdvTree.eTreeAction (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.AdvTree
{
    /// <summary>
    /// What caused a tree action; callers expand nodes from code.
    /// </summary>
    public enum eTreeAction
    {
        Code
    }
}
