/*
 * Opens the Eclipse preference dialog when a sidebar message arrives. It first acknowledges the
 * message and brings the sidebar to the foreground. In embedded-window mode it lifts each
 * second-level preference page to the root, opens the dialog on the SharePoint page limited to
 * four page ids, and gives the dialog's shell its own icon. Otherwise it opens the dialog on the
 * mail management page with no filter and reparents it through DialogHelper. In both cases the
 * dialog gets a minimum page size, and the parent shell is raised before the dialog opens.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	using ikvm.extensions;
	using Class = java.lang.Class;
	using Decorations = org.eclipse.swt.widgets.Decorations;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using IMessage = com.daltedor.common.IMessage;
	using SharePointPreferencePage = com.daltedor.sharepoint.preferences.preferences.SharePointPreferencePage;
	using MailManagementPreferencePage = com.daltedor.sharepoint.sidebar.mail.preferences.MailManagementPreferencePage;
	using DialogHelper = com.daltedor.sharepoint.sidebar.dialogs.DialogHelper;
	using NativeWindowManager = com.daltedor.common.win32.NativeWindowManager;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using UIMessageOperation = com.daltedor.sharepoint.sidebar.messaging.UIMessageOperation;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	using PreferenceManager = org.eclipse.jface.preference.PreferenceManager;
	using PreferenceDialog = org.eclipse.jface.preference.PreferenceDialog;
	using IPreferenceNode = org.eclipse.jface.preference.IPreferenceNode;
	using Dialog = org.eclipse.jface.dialogs.Dialog;
	using Shell = org.eclipse.swt.widgets.Shell;
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;

	public class ShowPreferenceOperation : UIMessageOperation
	{
		/// <summary>
		/// numParams is passed straight to the base operation, which lets a subclass declare how
		/// many message parameters it expects.
		/// </summary>
		[LineNumberTable(new byte[] {159, 135, 66, 108})]
		public ShowPreferenceOperation(SideBarViewPart sidebar, IMessage message, int numParams) : base(sidebar, message, numParams)
		{
		}

		/// <summary>
		/// Used for messages that carry no parameters.
		/// </summary>
		[LineNumberTable(new byte[] {159, 137, 162, 108})]
		public ShowPreferenceOperation(SideBarViewPart sidebar, IMessage message) : this(sidebar, message, 0)
		{
		}

		[LineNumberTable(new byte[] {159, 134, 98, 103, 140, 99, 104, 139, 108, 104, 103, 105, 107, 108, 102, 112, 12, 238, 61, 240, 72, 105, 105, 105, 105, 231, 60, 227, 69, 136, 44, 135, 190, 136, 43, 199, 113, 104, 136, 104, 117})]
        protected internal override void runInUI()
        {
            // Success is replied before the dialog is built, so the sender is answered even if
            // building or opening the dialog fails afterwards.
            replySuccess();
            this.getSidebar().moveToForeground();
            PreferenceDialog dialog = null;
            Shell parentShell = getDialogsShell();
            if (JUIUtil.EMBEDDED_WINDOW)
            {
                PreferenceManager pm = org.eclipse.ui.PlatformUI.getWorkbench().getPreferenceManager();
                // The top-level nodes are captured before removeAll so they can be added back to
                // the cleared root.
                IPreferenceNode[] nodes = pm.getRootSubNodes();

                pm.removeAll();
                for (int i = 0; i < nodes.Length; i++)
                {
                    pm.addToRoot(nodes[i]);
                    IPreferenceNode[] subNodes = nodes[i].getSubNodes();
                    // Each child is detached from its parent and added to the root, so A with
                    // child B becomes root-level A and B; only one level is lifted, and B's own
                    // children stay under B.
                    for (int j = 0; j < subNodes.Length; j++)
                    {
                        nodes[i].remove(subNodes[j]);
                        pm.addToRoot(subNodes[j]);
                    }
                }

                // Restricts the dialog to these page ids.
                string[] nodesIds = 
                          {
							  "com.daltedor.sharepoint.preferences.preferences.SharePointPreferencePage",
							  "com.daltedor.sharepoint.sidebar.mail.preferences.MailManagementPreferencePage",
							  "com.daltedor.sharepoint.preferences.preferences.licensePage",
							  "org.eclipse.ui.net.NetPreferences" 
                          };

				Class rootPage = ikvm.@internal.ClassLiteral<SharePointPreferencePage>.Value;
                // The initial page id is the class name of SharePointPreferencePage, which equals
                // the first filter id.
                dialog = org.eclipse.ui.dialogs.PreferencesUtil.createPreferenceDialogOn(parentShell, rootPage.getName(), nodesIds, null);
                dialog.getShell().setImage(JUIUtil.loadImage(this.getClass(), "/icons/HarmonyPreferences.png"));
            }
            else
            {
				Class mailPage = ikvm.@internal.ClassLiteral<MailManagementPreferencePage>.Value;
				// A null filter leaves every page listed, and the dialog opens on the mail
				// management page.
				dialog = org.eclipse.ui.dialogs.PreferencesUtil.createPreferenceDialogOn(parentShell, mailPage.getName(), null, null);
            }

            // Applies to both branches: minimum width 500 and minimum height 700.
            dialog.setMinimumPageSize(500, 700);

            // Puts the dialog's parent shell on top before the dialog is shown.
            NativeWindowManager.bringShellToTop(parentShell, false);

            // Embedded mode opens the dialog on parentShell as it is; otherwise DialogHelper
            // reparents it using the message and a fresh getDialogsShell call.
            if (JUIUtil.EMBEDDED_WINDOW)
                dialog.open();
            else
                DialogHelper.openReparentedDialog(dialog, false, _message, getDialogsShell());
        }
	}
}
