// Stand-in for org.eclipse.ui.internal.WorkbenchMessages (the Eclipse workbench): the workbench's message strings

namespace org.eclipse.ui.@internal
{
    public class WorkbenchMessages : java.lang.Object
    {
        public static string FilteredItemsSelectionDialog_restoreError = "Error during restoring dialog settings";
        public static string FilteredItemsSelectionDialog_storeError = "Error during storing dialog settings";
    }
}
