/*
 * Eclipse view action delegate that opens the SharePoint preference page in a preference dialog
 * for the sidebar view. init keeps the view only when it is a SideBarViewPart, run needs that
 * reference before showing anything, and dispose clears it.
 */
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;
using org.eclipse.ui;
using org.eclipse.ui.actions;
using org.eclipse.ui.dialogs;

namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    
    
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "org.eclipse.ui.IViewActionDelegate"})]
    public class OpenPreferences : org.eclipse.ui.actions.ActionDelegate, org.eclipse.ui.IViewActionDelegate {
        
        // Null until init receives a SideBarViewPart, and null again after dispose; run checks it
        // before any use.
        internal SideBarViewPart part;
        
        // 
        public OpenPreferences() {
        }
        
        // 
        public override void run(org.eclipse.jface.action.IAction arg0) {
            // Without a bound sidebar view the action silently does nothing rather than opening a
            // dialog without a parent shell.
            if ((this.part != null)) {
                org.eclipse.jface.preference.PreferenceDialog dialog = org.eclipse.ui.dialogs.PreferencesUtil.createPreferenceDialogOn(this.part.getDialogsShell(), "com.daltedor.sharepoint.preferences.preferences.SharePointPreferencePage", null, null);
                dialog.open();
                // Runs after open returns, putting focus back on the sidebar once the dialog
                // closes.
                this.part.setFocus();
            }
        }
        
        // 
        public virtual void init(org.eclipse.ui.IViewPart part) {
            // Views of any other type are ignored, leaving any earlier value of part unchanged.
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
