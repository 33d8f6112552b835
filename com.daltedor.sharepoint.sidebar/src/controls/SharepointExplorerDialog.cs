/*
 * Builds a JFace dialog whose content area holds a table-based explorer over the sidebar model.
 * The model given to the constructor is kept until createDialogArea runs, and is then handed to
 * the new explorer.
 */
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt.widgets;
using org.eclipse.jface.viewers;
using com.daltedor.sharepoint.sidebar.model;

namespace com.daltedor.sharepoint.sidebar.controls
{
    public class SharepointExplorerDialog : Dialog
    {
        private SidebarModel m_model;
        internal SharepointExplorer _exp;


        public SharepointExplorerDialog(Shell arg0, SidebarModel model)
            : base(arg0)
        {
            m_model = model;
        }

        protected internal override global::org.eclipse.swt.widgets.Control createDialogArea(global::org.eclipse.swt.widgets.Composite parent)
        {
            Composite composite = (Composite)base.createDialogArea(parent);
            _exp = new SharepointTableExplorer(parent, m_model);
            return composite;
        }
        /// <summary>
        /// Returns null until createDialogArea has run, because the explorer is only created there.
        /// </summary>
        public virtual SharepointExplorer getExplorer()
        {
            return _exp;
        }
    }
}
