using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.social;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

using Dialog = org.eclipse.jface.dialogs.Dialog;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Invites the user to turn on the Topics (Collage) tab: a message, a learn-more link and
    /// Yes/No. Yes answers OK (0).
    /// </summary>
    public class CollageInviteDialog : Dialog
    {
        /// <summary>
        /// Makes sure the class is initialised before the dialog is built.
        /// </summary>
        public static void prepare()
        {
        }

        public CollageInviteDialog(Shell shell) : base(shell)
        {
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            newShell.setText(DialogMessages.CollageInviteDialogTitle);
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite area = (Composite)base.createDialogArea(parent);
            Label message = new Label(area, SWT.WRAP);
            message.setText(DialogMessages.CollageInviteDialogMessage);
            message.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false) { widthHint = JUIUtil.scale(350) });
            JUIUtil.createLink(area, DialogMessages.CollageInviteDialogLearnMore, SideBarMessages_DoNotTranslate.CollageLearnMore, new LearnMoreRunnable());
            return area;
        }

        protected internal override void createButtonsForButtonBar(Composite parent)
        {
            createButton(parent, IDialogConstants.OK_ID, IDialogConstants.YES_LABEL, true);
            createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.NO_LABEL, false);
        }

        private sealed class LearnMoreRunnable : java.lang.Object, java.lang.Runnable
        {
            public void run()
            {
                UserProfileHelper.openInBrowser(SideBarMessages_DoNotTranslate.CollageLearnMore);
            }
        }
    }
}
