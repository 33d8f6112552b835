// Stand-in for org.eclipse.ui.dialogs.PreferencesUtil (the Eclipse workbench): opens the workbench's preference dialog on a page
using org.eclipse.jface.preference;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.dialogs
{
    public sealed class PreferencesUtil : java.lang.Object
    {
        private PreferencesUtil() { }

        /// <summary>A preference dialog on the workbench's pages (only those listed when displayedIds is given), showing preferencePageId.</summary>
        public static PreferenceDialog createPreferenceDialogOn(Shell shell, string preferencePageId, string[] displayedIds, object data)
        {
            PreferenceManager manager = PlatformUI.getWorkbench().getPreferenceManager();
            if (displayedIds != null)
            {
                var filtered = new PreferenceManager('/');
                foreach (string id in displayedIds)
                {
                    java.util.List all = manager.getElements(PreferenceManager.PRE_ORDER);
                    for (int i = 0; i < all.size(); i++)
                        if (((IPreferenceNode)all.get(i)).getId() == id) { filtered.addToRoot((IPreferenceNode)all.get(i)); break; }
                }
                manager = filtered;
            }
            var dialog = new PreferenceDialog(shell, manager);
            if (preferencePageId != null) dialog.setSelectedNode(preferencePageId);
            dialog.create();
            return dialog;
        }
    }
}
