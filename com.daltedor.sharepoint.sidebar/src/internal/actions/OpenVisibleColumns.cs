/*
 * Eclipse view action delegate that shows the VisibleColumnsDialog for the sidebar view. init
 * stores the view only when it is a SideBarViewPart, run opens the dialog on that view's dialog
 * shell, and dispose drops the reference.
 */
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;
using org.eclipse.ui;
using org.eclipse.ui.actions;

namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    
    
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "org.eclipse.ui.IViewActionDelegate"})]
    public class OpenVisibleColumns : org.eclipse.ui.actions.ActionDelegate, org.eclipse.ui.IViewActionDelegate {
        
        // Set by init and cleared by dispose; while it is null, run has no effect.
        internal SideBarViewPart part;
        
        // 
        public OpenVisibleColumns() {
        }
        
        // 
        public override void run(org.eclipse.jface.action.IAction arg0) {
            // Guards against calls before init or after dispose, when no sidebar shell is
            // available.
            if ((this.part != null)) {
                com.daltedor.sharepoint.sidebar.dialogs.VisibleColumnsDialog dialog = new com.daltedor.sharepoint.sidebar.dialogs.VisibleColumnsDialog(this.part.getDialogsShell());
                dialog.open();
                // Focus returns to the sidebar after the dialog's open call completes.
                this.part.setFocus();
            }
        }
        
        // 
        public virtual void init(org.eclipse.ui.IViewPart part) {
            if ((part is SideBarViewPart)) {
                this.part = ((SideBarViewPart)(part));
            }
        }
        
        // 
        public override void dispose() {
            this.part = null;
        }
    }
}
