/*
 * SharePoint share dialog built on ShareDialogBase. It adds a permissions combo and a collapsible
 * More options section that holds a Send invite checkbox, an external-sharing warning and a custom
 * message box. The view model supplies the available permissions and whether invites are allowed,
 * and onAfterPostInit enables controls from it. refreshPeopleOrCommunityToShareList reacts to
 * changes in the recipient list, and okPressed writes the permission, notes and email flag into
 * the model. Helper classes in the same namespace reach private fields through the static access
 * methods.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.dialogs.viewmodels;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.social;
using java.lang;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.forms.widgets;
using static com.daltedor.common.JUIUtil;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class SPShareDialog : ShareDialogBase
	{
		/// <summary>
		/// When this is set, open schedules a call to it with the dialog; null means no hook.
		/// </summary>
		public new static IDialogHook dialogHook = null;
		/// <summary>
		/// Character limit applied to the custom message box.
		/// </summary>
		private const int MAX_SHAREPOINT_TEXT = 500;
		private Combo permissionsCombo;
		private Button sendInvite;
		private StyledTextWithHint optionalMessage;
		private ExpandableComposite canInviteExpandanle;
	    private Label lblShareExternalWarn;
		public virtual void enablePermissions()
		{
			permissionsCombo.setEnabled(((ShareDialogBaseViewModel)viewModel).isAvailablePermissionsEnabled());
		}
		private void createMoreOptionsArea(Composite composite)
		{
			canInviteExpandanle = new ExpandableComposite(composite, SWT.NONE, 34);
			// Stays disabled until enableSendInvite finds that the view model allows invites.
			canInviteExpandanle.setEnabled(false);
			canInviteExpandanle.setText(ShareDialogMessages.SPShareDialog_MoreOptions);
			GridData g = new GridData(GridData.FILL_BOTH);
			g.widthHint = scale(450);
			canInviteExpandanle.setLayoutData(g);
			canInviteExpandanle.addExpansionListener(new MoreOptionsExpansionListener(this));
			TightContainer c = new TightContainer(canInviteExpandanle, SWT.NONE, 2, 0, 0);
			c.setLayout(new GridLayout());
			c.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			TightContainer c1Container = new TightContainer(c, SWT.NONE, 2, false, 0, 0);
			sendInvite = new Button(c1Container, SWT.CHECK);
			sendInvite.setText(ShareDialogMessages.SPShareDialog_SendInvite);
			// Invites start switched on; new or external recipients may later force this back on
			// and lock it.
			sendInvite.setSelection(true);
			sendInvite.setLayoutData(new GridData(SWT.BEGINNING, GridData.CENTER, true, false));
            lblShareExternalWarn = Constants.createWarningLabel(c1Container, ShareDialogMessages.SPShareDialog_External_Share_Warning);
            lblShareExternalWarn.setLayoutData(new GridData(GridData.BEGINNING, GridData.CENTER, true, false));
            // Shown only while the model reports sharing with external users.
            lblShareExternalWarn.setVisible(false);

            createShareCustomMessageArea(c);
			// Attached only after the message box exists, since the listener enables and disables
			// that box.
			sendInvite.addSelectionListener(new SendInviteSelectionListener(this));
			canInviteExpandanle.setClient(c);
		}
		private void createShareCustomMessageArea(Composite dialogAreaControl)
		{
			optionalMessage = new StyledTextWithHint(dialogAreaControl, SWT.WRAP | SWT.BORDER | SWT.V_SCROLL);
			optionalMessage.setHint(ShareDialogMessages.SPShareDialog_CustomMessage);
			optionalMessage.setTextLimit(MAX_SHAREPOINT_TEXT);
			GridData g = new GridData(GridData.FILL_BOTH);
			g.widthHint = scale(450);
			g.heightHint = scale(70);
			optionalMessage.setLayoutData(g);
		}
		public SPShareDialog(Shell parentShell, SPShareDialogViewModel viewModel) : base(parentShell, viewModel)
		{
		}
		/// <summary>
		/// Schedules the hook call with a 3000 ms delay before calling base.open; with no hook set,
		/// nothing is scheduled.
		/// </summary>
		public override int open()
		{
			if (dialogHook != null)
			{
				asyncExec(3000L, new DialogOpenHookRunnable(this));
			}
			return base.open();
		}
		protected internal override void createTitleArea(Composite composite)
		{
			Label label = new Label(composite, SWT.WRAP);
			label.setText(ShareDialogMessages.SPShareDialog_EterNameOrEmail);
		}
		protected internal override void createShareOptionsArea(Composite composite)
		{
		}
		/// <summary>
		/// Both combo factories return null because the permissions combo is built in
		/// createSharingPeopleOrCommunityArea instead.
		/// </summary>
		protected internal override Combo createScopesCombo(Composite composite)
		{
			return null;
		}
		protected internal override Combo createPermissionsCombo(Composite composite)
		{
			return null;
		}
		/// <summary>
		/// Shows the checkbox only when invites are allowed, and enables More options in that case;
		/// nothing here disables it again. Does nothing until createMoreOptionsArea has created the
		/// checkbox.
		/// </summary>
		private void enableSendInvite()
		{
			if (sendInvite != null)
			{
				sendInvite.setVisible(((ShareDialogBaseViewModel)viewModel).isInvitePeopleEnabled());
				if (((ShareDialogBaseViewModel)viewModel).isInvitePeopleEnabled())
				{
					canInviteExpandanle.setEnabled(true);
				}
			}
		}
		protected internal override void createSharingPeopleOrCommunityArea(Composite composite)
		{
			base.createSharingPeopleOrCommunityArea(composite);
			TightContainer rolesComp = new TightContainer(composite, SWT.NONE, 2, false, 0, 0);
			new Label(rolesComp, SWT.NONE).setText(ShareDialogMessages.SPShareDialog_AllowUsersTo);
			permissionsCombo = new Combo(rolesComp, SWT.READ_ONLY);
			// Combo item i shows permissions[i]; okPressed relies on this order to map the
			// selected index back to a permission value.
			int[] permissions = ((ShareDialogBaseViewModel)viewModel).getAvailablePermissions();
			int[] array = permissions;
			for (int num = 0; num < array.Length; num++)
			{
				int item = array[num];
				permissionsCombo.add(((ShareDialogBaseViewModel)viewModel).getSharePermissionDisplayName(item));
			}
			// The first permission is the default selection.
			permissionsCombo.select(0);
			enablePermissions();
			// More options is created after the roles row, so it appears below it.
			createMoreOptionsArea(composite);
		}
		/// <summary>
		/// Sharing outside forces invites on: the checkbox is checked, its state is copied to the
		/// view model and it is locked, the warning is shown and the message box is enabled.
		/// </summary>
		private void showSharingWithExternalLabel()
		{
			if (notDisposed(sendInvite))
			{
				sendInvite.setSelection(true);
				((ShareDialogBaseViewModel)viewModel).setInvitePeople(sendInvite.getSelection());
				sendInvite.setEnabled(false);
			    lblShareExternalWarn.setVisible(true);
				optionalMessage.setEnabled(true, false);
				// pack after size changed
				sendInvite.pack();
				sendInvite.setRedraw(true);
			}
		}
        /// <summary>
        /// Hides the warning and ties the message box to the checkbox again. It does not re-enable
        /// the checkbox, whose enabled state refreshPeopleOrCommunityToShareList sets before
        /// calling this.
        /// </summary>
        private void hideSharingWithExternalLabel()
        {
            if (notDisposed(sendInvite))
            {
                lblShareExternalWarn.setVisible(false);
                optionalMessage.setEnabled(sendInvite.getSelection(), false);
                // pack after size changed
                sendInvite.pack();
                sendInvite.setRedraw(true);
            }
        }
        /// <summary>
        /// Maps the selected combo index to a permission and stores it with the invite flag. It
        /// stores the trimmed message when the box exists, and sets the email flag to that same
        /// invite flag before the base handler runs.
        /// </summary>
        protected internal override void okPressed()
		{
			((ShareDialogBaseModel)getModel()).updateSharedWith(((ShareDialogBaseViewModel)viewModel).getAvailablePermissions()[permissionsCombo.getSelectionIndex()], ((ShareDialogBaseViewModel)viewModel).getInvitePeople());
			if (optionalMessage != null)
				((ShareDialogBaseModel)getModel()).setSharingNotes(optionalMessage.getText().Trim());
			((ShareDialogBaseModel)getModel()).setSendEmail(((ShareDialogBaseViewModel)viewModel).getInvitePeople());
			base.okPressed();
		}
		protected internal override void onAfterPostInit()
		{
			// Skips the post-init work if the shell is already gone.
			if (isDisposedOrNull(getShell()))
				return;
			enableSendInvite();
			enablePermissions();
		}
		/// <summary>
		/// OK is enabled only when there is at least one recipient. When invites are allowed, any
		/// new user checks and locks the checkbox, and the external check runs after that. For
		/// example, one new internal user leaves the box checked and locked with the message
		/// enabled, while an external recipient also shows the warning.
		/// </summary>
		protected internal override void refreshPeopleOrCommunityToShareList()
		{
			base.refreshPeopleOrCommunityToShareList();
			Button okButton = getButton(0);
			okButton.setEnabled(((ShareDialogBaseModel)getModel()).getShareWithList().size() > 0);
			if (notDisposed(sendInvite) && ((ShareDialogBaseViewModel)viewModel).isInvitePeopleEnabled())
			{
				bool hasSomeNewUsers = JColl.isAny(((ShareDialogBaseModel)getModel()).getShareWithList(), new NewUserPredicate(this));
				sendInvite.setEnabled(!hasSomeNewUsers);
				if (hasSomeNewUsers)
				{
					sendInvite.setSelection(true);
					((ShareDialogBaseViewModel)viewModel).setInvitePeople(true);
				}
                if (((ShareDialogBaseModel)getModel()).isSharingWithExternalUsers())
                {
                    showSharingWithExternalLabel();
                }
                else
                {
                    hideSharingWithExternalLabel();
                }
            }
		}

		/// <summary>
		/// These static accessors let the listener classes in this namespace read the private
		/// fields of a given dialog.
		/// </summary>
		internal static Control accessDialogArea(SPShareDialog spsd)
		{
			return spsd.dialogArea;
		}
		internal static object accessViewModel(SPShareDialog spsd)
		{
			return spsd.viewModel;
		}
		internal static Button accessSendInvite(SPShareDialog spsd)
		{
			return spsd.sendInvite;
		}
		internal static StyledTextWithHint accessOptionalMessage(SPShareDialog spsd)
		{
			return spsd.optionalMessage;
		}
	}
}
