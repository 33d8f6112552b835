// Stand-in for org.eclipse.ui.IWorkbenchPage (the Eclipse workbench): a page of a workbench window: the views it shows

namespace org.eclipse.ui
{
    public interface IWorkbenchPage : IPartService
    {
        public const int VIEW_ACTIVATE = 1;
        public const int VIEW_VISIBLE = 2;
        public const int VIEW_CREATE = 3;

        /// <summary>The constants as IKVM shows interface fields to .NET code.</summary>
        public static class __Fields
        {
            public const int VIEW_VISIBLE = IWorkbenchPage.VIEW_VISIBLE;
        }

        void activate(IWorkbenchPart part);
        IViewPart findView(string viewId);
        org.eclipse.core.runtime.IAdaptable getInput();
        IViewPart[] getViews();
        IWorkbenchWindow getWorkbenchWindow();
        IViewPart showView(string viewId, string secondaryId, int mode);
    }
}
