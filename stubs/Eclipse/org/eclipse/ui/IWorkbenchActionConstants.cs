// Stand-in for org.eclipse.ui.IWorkbenchActionConstants (the Eclipse workbench): ids of the standard menus and groups

namespace org.eclipse.ui
{
    public interface IWorkbenchActionConstants
    {
        public const string M_FILE = "file";
        public const string M_EDIT = "edit";
        public const string M_VIEW = "view";
        public const string M_HELP = "help";
        public const string M_NEW = "new";
    }
}
