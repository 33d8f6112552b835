/*
 * Builds and runs the modal dialog that lists whom a sidebar item is shared with, and lets the
 * user remove shares, toggle whether others may reshare, and stop sharing outside the
 * organization. createDialogArea stacks labels, the table and the check boxes in one FormLayout
 * chain. The base class then fills the table through the typed before/set/after hooks. User
 * actions go either to the view model directly or to background operations and jobs. Those
 * operations disable the UI, report back on the UI thread, and refill the table. When the view
 * model is dirty, the OK button is enabled and cancelling asks for confirmation.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.social;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.action;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using java.lang;
using java.util;
using List = java.util.List;
using Exception = System.Exception;
using Logger = java.util.logging.Logger;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class SharingDetailsDialog : BaseTableDialog
	{
		/// <summary>
		/// Static hook that, when set, is notified with the dialog instance each time any
		/// SharingDetailsDialog opens.
		/// </summary>
		public static IDialogHook dialogHook = null;

		/// <summary>
		/// Custom button ids for the buttons-bar mode, kept apart from the JFace OK (0) and Cancel
		/// (1) ids so buttonPressed can tell them apart.
		/// </summary>
		private const int ADD_ID = 3;

		private const int REMOVE_ID = 4;

		/// <summary>
		/// Same object passed to the base constructor, kept here with its concrete type so the
		/// sharing-specific view model calls need no cast.
		/// </summary>
		private SharingDetailsDialogViewModel _viewModel;

		private Label ownerLabel;

		private Label sharingStatusLabel;

		/// <summary>
		/// Vertical gaps in pixels, computed from dialog units at the start of createDialogArea;
		/// every create helper reads them, so they must be set before any helper runs.
		/// </summary>
		private int spacing;

		private int largerSpacing;

		private Button allowOthersToShareButton;

		private Button allowSharingOutsideOrganizationButton;

		/// <summary>
		/// Set once stopping external sharing succeeds, so later refills stop forcing the
		/// outside-organization box back to checked.
		/// </summary>
		private bool _hideSharingOutsideOrganization;

		private Text extraContentLink;

		/// <summary>
		/// Created lazily on the first error and disposed together with the status label, so it is
		/// allocated at most once per dialog.
		/// </summary>
		private Color errorColor;

		public SharingDetailsDialog(SideBarViewPart sidebar, SharingDetailsDialogViewModel
			 viewModel) : base(sidebar, viewModel)
		{
			_viewModel = viewModel;
		}

		public override int open()
		{
			// The notification is queued with asyncExec so it runs later on the UI thread, after
			// base.open() has begun building the shell, rather than before the dialog exists.
			if (dialogHook != null)
			{
				com.daltedor.common.JUIUtil.asyncExec(new DialogOpenNotifier(this));
			}
			return base.open();
		}

		private sealed class DialogOpenNotifier : Runnable
		{
			public DialogOpenNotifier(SharingDetailsDialog _enclosing)
			{
				this._enclosing = _enclosing;
			}

			public void run()
			{
				SharingDetailsDialog.dialogHook.onDialogOpen(this._enclosing);
			}

			private readonly SharingDetailsDialog _enclosing;
		}

		private Label createOwnerLabel(Composite composite)
		{
			ownerLabel = new Label(composite, SWT.NONE);
			// Owner text is set once here; beforeFillTableItems refreshes it when the view model
			// reports a different creator after a reload.
			ownerLabel.setText(com.daltedor.common.JTextUtil.format(ShareDialogMessages.SharingDetailsDialog_Label_Owner, _viewModel.getCreatedBy()));
			return ownerLabel;
		}

		private Label createCurrentVersionLabel(Composite composite, Control topControl)
		{
			string version = _viewModel.getVersion();
			// With no version, no label is created and null is returned; createDialogArea then
			// keeps the previous control as the anchor for the next one.
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(version))
			{
				return null;
			}
			Label l = new Label(composite, SWT.NONE);
			l.setText(com.daltedor.common.JTextUtil.format(ShareDialogMessages.SharingDetailsDialog_Label_CurrentVersion, _viewModel.getVersion()));
			// With no control above, no layout data is set and FormLayout places the label at the
			// top-left margin.
			if (topControl != null)
			{
				FormData formData = new FormData();
				formData.top = new FormAttachment(topControl, spacing);
				l.setLayoutData(formData);
			}
			return l;
		}

		private Label createSharingStatusLabel(Composite composite, Control topControl)
		{
			// SWT.WRAP plus a fixed scaled width of 420 lets long status or error text wrap.
			// Height 0 keeps the label collapsed until afterFillTableItems or showErrorInStatus
			// sets its height to SWT.DEFAULT.
			Label l = new Label(composite, SWT.WRAP);
			FormData formData = new FormData();
			Control control = topControl;
			if (topControl != null)
			{
				formData.top = new FormAttachment(control, largerSpacing);
			}
			formData.width = com.daltedor.common.JUIUtil.scale(420);
			formData.height = 0;
			l.setLayoutData(formData);
			return l;
		}

		private Text createExtraContentLink(Composite composite, Control topControl)
		{
			// Returns null when the view model has no extra link. disableUI and enableUI test the
			// same flag before touching the field, so they never dereference the null.
			if (_viewModel.supportsExtraContentLink())
			{
				Text link = com.daltedor.common.JUIUtil.createLink(composite, _viewModel.getExtraContentLinkText(), _viewModel
					.getExtraContentLinkTooltip(), new ExtraContentLinkOpener(this));
				FormData formData = new FormData();
				formData.top = new FormAttachment(topControl, spacing);
				link.setLayoutData(formData);
				return link;
			}
			return null;
		}

		private sealed class ExtraContentLinkOpener : Runnable
		{
			public ExtraContentLinkOpener(SharingDetailsDialog _enclosing)
			{
				this._enclosing = _enclosing;
			}

			public void run()
			{
				string url = this._enclosing._viewModel.getExtraContentLinkUrl();
				// Clicking opens the browser only for a non-empty URL; otherwise the click does
				// nothing.
				if (com.daltedor.common.JTextUtil.notEmpty(url))
				{
					UserProfileHelper.openInBrowser(url);
				}
			}

			private readonly SharingDetailsDialog _enclosing;
		}

		private Table createSharedWithTable(Composite composite, Control topControl)
		{
			// The second argument is true only when the remove button sits under the table rather
			// than in the button bar.
			Table table = this.createTable(composite, !_viewModel.useButtonsBar());
			FormData formData = new FormData(com.daltedor.common.JUIUtil.scale(400), com.daltedor.common.JUIUtil.scale(200
				));
			formData.top = new FormAttachment(topControl, spacing);
			table.setLayoutData(formData);
			return table;
		}

		protected internal override Button createRemoveButton(Composite composite, Table
			 table)
		{
			Button button = base.createRemoveButton(composite, table);
			FormData formData = new FormData();
			// The width is the larger of the standard JFace button width and the button's
			// preferred width, so a long localized label is not clipped. The button is anchored
			// below the table and right-aligned with it, so _table must already be assigned.
			formData.width = Math.max(convertHorizontalDLUsToPixels(IDialogConstants.BUTTON_WIDTH), button.computeSize(SWT.DEFAULT
				, SWT.DEFAULT, true).x);
			formData.top = new FormAttachment(_table, spacing);
			formData.right = new FormAttachment(_table, 0, SWT.RIGHT);
			button.setLayoutData(formData);
			return button;
		}

		private Button createAllowOthersToShareButton(Composite composite, Control topControl
			)
		{
			Button button = new Button(composite, SWT.CHECK);
			button.setText(ShareDialogMessages.SharingDetailsDialog_AllowsOthersToShare);
			FormData formData = new FormData();
			formData.top = new FormAttachment(topControl, convertVerticalDLUsToPixels(4));
			button.setLayoutData(formData);
			button.addSelectionListener(new AllowOthersToShareListener(this, button));
			return button;
		}

		private sealed class AllowOthersToShareListener : SelectionAdapter
		{
			public AllowOthersToShareListener(SharingDetailsDialog _enclosing, Button button)
			{
				this._enclosing = _enclosing;
				this.button = button;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// By the time this fires, SWT has already toggled the check box. The confirmation
				// text matches the new state, and declining restores the previous state without
				// calling the view model.
				bool selection = button.getSelection();
				string confirmMessage = ((!selection) ? ShareDialogMessages.SharingDetailsDialog_ConfirmPreventOthersToShare : ShareDialogMessages
					.SharingDetailsDialog_ConfirmAllowOthersToShare);
				if (SWT.YES == com.daltedor.common.JUIUtil.openQuestionMessageBox(this._enclosing
					.getShell().getText(), confirmMessage, this._enclosing.getShell()))
				{
					this._enclosing.setAllowOthersToShare(selection);
				}
				else
				{
					this._enclosing.allowOthersToShareButton.setSelection(!selection);
				}
			}

			private readonly SharingDetailsDialog _enclosing;

			private readonly Button button;
		}

		private Button createAllowSharingOutsideOrganizationButton(Composite composite, Control
			 topControl)
		{
			Button button = new Button(composite, SWT.CHECK);
			button.setText(_viewModel.allowSharingOutsideOrganizationText());
			FormData formData = new FormData();
			// Both check boxes are attached below the table. When the reshare box exists, this one
			// is offset 16 DLUs instead of 4 so it sits beneath the reshare box rather than on top
			// of it.
			formData.top = new FormAttachment(topControl, convertVerticalDLUsToPixels((allowOthersToShareButton !=
				 null) ? 16 : 4));
			button.setLayoutData(formData);
			button.addSelectionListener(new SharingOutsideOrganizationListener(this, button));
			return button;
		}

		private sealed class SharingOutsideOrganizationListener : SelectionAdapter
		{
			public SharingOutsideOrganizationListener(SharingDetailsDialog _enclosing, Button button)
			{
				this._enclosing = _enclosing;
				this.button = button;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// Starts a removal of external sharing for the dialog's single view item; the
				// false argument is passed through unchanged to the RemoveExternalShareOperation
				// constructor.
				new StopExternalSharingOperation(this, this._enclosing._sidebar, new ViewItem[] { this._enclosing
					.viewModel.getViewItem() }, false, button).start();
			}

			private sealed class StopExternalSharingOperation : RemoveExternalShareOperation
			{
				public StopExternalSharingOperation(SharingOutsideOrganizationListener _enclosing, SideBarViewPart
					 sidebar, ViewItem[] items, bool external, Button button) : base(sidebar, items, external)
				{
					this._enclosing = _enclosing;
					this.button = button;
				}

				protected internal override bool onUIStart()
				{
					// If the base operation declines to start, the box is set back to checked so
					// it still shows that outside sharing is allowed.
					bool start = base.onUIStart();
					if (start)
					{
						this._enclosing._enclosing.disableUI();
					}
					else
					{
						button.setSelection(true);
					}
					return start;
				}

				protected internal override Shell getDialogsShell()
				{
					return this._enclosing._enclosing.getShell();
				}

				protected internal override void onUIFinally()
				{
					base.onUIFinally();
					// After success the box stays disabled; after failure it can be used again.
					button.setEnabled(!this.isSuccess());
					this._enclosing._enclosing.enableUI();
				}

				protected internal override void onUISuccess()
				{
					base.onUISuccess();
					this._enclosing._enclosing._viewModel.onShareRemoved();
					// The flag is set before the refill so afterFillTableItems leaves the
					// now-unchecked box alone.
					this._enclosing._enclosing._hideSharingOutsideOrganization = true;
					this._enclosing._enclosing.fillTable(true);
				}

				private readonly SharingOutsideOrganizationListener _enclosing;

				private readonly Button button;
			}

			private readonly SharingDetailsDialog _enclosing;

			private readonly Button button;
		}

		protected internal override string getRemoveButtonText()
		{
			return ShareDialogMessages.SharingDetailsDialog_RemoveShare;
		}

		private bool hasManagePermissions(TableItem[] selection)
		{
			// A whole-item manage permission, asked for with a null entry, allows any selection.
			// Otherwise every selected row must be an ISharingAssignment the user can manage. For
			// example, with rows [A managed, B not managed] the loop stops at B and returns false.
			// An empty selection returns true.
			if (_viewModel.hasManagePermissions(null))
			{
				return true;
			}
			bool hasOccurrence = false;
			for (int i = 0; i < selection.Length; i++)
			{
				object data = selection[i].getData();
				if (!(data is ISharingAssignment))
				{
					hasOccurrence = true;
					break;
				}
				else
				{
					ISharingAssignment entry = (ISharingAssignment)data;
					if (!_viewModel.hasManagePermissions(entry))
					{
						hasOccurrence = true;
						break;
					}
				}
			}
			return !hasOccurrence;
		}

		private bool isStopSharingDisabled(TableItem[] selection)
		{
			// A null selection never blocks removal. Otherwise one selected row that is the
			// author, or whose PrincipalType is 5, blocks the whole selection.
			if (selection == null)
			{
				return false;
			}
			foreach (TableItem tableItem in selection)
			{
				object data = tableItem.getData();
				if (data is ISharingAssignment)
				{
					ISharingAssignment entry = (ISharingAssignment)data;
					if (_viewModel.isAuthor(entry) || entry.PrincipalType == 5)
					{
						return true;
					}
				}
			}
			return false;
		}

		protected internal override bool disableUI()
		{
			// When the base refuses to disable, false is returned at once and the dialog's own
			// controls are left as they are.
			if (!base.disableUI())
			{
				return false;
			}
			if (_viewModel.showAllowOthersToShareButton())
			{
				allowOthersToShareButton.setEnabled(false);
			}
			if (_viewModel.showAllowSharingOutsideOrganization())
			{
				allowSharingOutsideOrganizationButton.setEnabled(false);
			}
			if (_viewModel.supportsExtraContentLink())
			{
				extraContentLink.setEnabled(false);
			}
			Button okButton = getButton(IDialogConstants.OK_ID);
			if (okButton != null)
			{
				okButton.setEnabled(false);
			}
			return true;
		}

		private void enableOKButton()
		{
			Button okButton = getButton(IDialogConstants.OK_ID);
			if (okButton != null)
			{
				// OK stays enabled only while the view model holds unsaved changes.
				okButton.setEnabled(_viewModel.isDirty());
			}
		}

		private void showErrorInStatus(Exception e, string defaultMessage)
		{
			// This is the failure display for initial loading. The UI is disabled, the translated
			// message goes into the status label, and the label's height changes from 0 to
			// SWT.DEFAULT so it appears. The table is emptied and the shell is re-packed to fit.
			// The cursor is reset so no busy cursor remains.
			disableUI();
			string error = viewModel.getResourceProvider().getErrorMessage(e, defaultMessage);
			sharingStatusLabel.setText(error);
			if (errorColor == null)
			{
				errorColor = new Color(Display.getDefault(), 251, 211, 210);
				JUIUtil.ensureDisposed(sharingStatusLabel, errorColor);
			}
			sharingStatusLabel.setBackground(errorColor);
			com.daltedor.common.JUIUtil.setItalicFont(sharingStatusLabel);
			FormData formData = (FormData)sharingStatusLabel.getLayoutData();
			formData.height = SWT.DEFAULT;
			_table.removeAll();
			this.getShell().pack(true);
			this.getShell().setCursor(null);
		}

		protected internal virtual ISharingAssignment getUpdatedEntry(ISharingAssignment
			 entry, int option)
		{
			// Copies every field of the assignment except the fourth constructor argument, which
			// is replaced by option; the original entry is not changed.
			return new SharingAssignment(entry.Id, entry.IdType, entry.PrincipalType
				, option, entry.Title, entry.CustomAccessLevel, entry.Properties);
		}

		protected internal virtual ISharingAssignment[] getEntries(ISharingState data)
		{
			return data.getSharedWithList();
		}

		protected internal virtual void setTableItemValues(TableItem tableItem, ISharingAssignment
			 share)
		{
			tableItem.setText(_viewModel.getTableRowValues(share));
			tableItem.setImage(_viewModel.getSharingAssignmentIcon(share));
			tableItem.setData(share);
		}

		protected internal virtual void beforeFillTableItems(ISharingState data)
		{
			string ownerText = com.daltedor.common.JTextUtil.format(ShareDialogMessages.SharingDetailsDialog_Label_Owner
				, _viewModel.getCreatedBy());
			// The label text is replaced only when it changed, and only when the owner label was
			// created at all.
			if (ownerLabel != null && !string.Equals(ownerText, ownerLabel.getText()))
			{
				ownerLabel.setText(ownerText);
			}
		}

		protected internal virtual void afterFillTableItems(ISharingState data)
		{
			string statusText = data.getSharingStatusText(viewModel.getViewItem());
			sharingStatusLabel.setText(statusText);
			// The warning style is applied and the label is expanded only for non-empty status
			// text. Empty text leaves the height as it was, so a label that never showed text
			// stays collapsed. The shell is then packed to fit.
			if (com.daltedor.common.JTextUtil.notEmpty(statusText))
			{
				Constants.configureWarningStyle(sharingStatusLabel);
				FormData formData = (FormData)sharingStatusLabel.getLayoutData();
				formData.height = SWT.DEFAULT;
			}
			this.getShell().pack(true);
			// In buttons-bar mode the remove button is shown or hidden on each refill, because the
			// view model's answer can change after shares are removed.
			if (_viewModel.useButtonsBar() && _removeRow != null)
			{
				_removeRow.setVisible(_viewModel.allowsRemoveShare(true));
			}
			if (_viewModel.showAllowOthersToShareButton())
			{
				allowOthersToShareButton.setSelection(data.isAllowOthersToShare());
				allowOthersToShareButton.setEnabled(_viewModel.isAllowOthersToShareEnabled(data)
					);
			}
			if ((!_hideSharingOutsideOrganization) && _viewModel.showAllowSharingOutsideOrganization
				())
			{
				// The outside-organization box is always shown checked while the option is
				// offered; only its enabled state depends on the loaded data.
				allowSharingOutsideOrganizationButton.setSelection(true);
				allowSharingOutsideOrganizationButton.setEnabled(_viewModel.isAllowSharingOutsideOrganizationEnabled
					(data));
			}
		}

		private void setAllowOthersToShare(bool selection)
		{
			// The UI is disabled before the job is scheduled so the user cannot change anything
			// while the request is running.
			disableUI();
			new AllowOthersToShareJob(this, selection).schedule();
		}

		private sealed class AllowOthersToShareJob : SecondJob
		{
			public AllowOthersToShareJob(SharingDetailsDialog _enclosing, bool selection)
			{
				this._enclosing = _enclosing;
				this.selection = selection;
			}

			protected internal override void run()
			{
				try
				{
					this._enclosing._viewModel.setAllowOthersToShare(selection);
				}
				catch (Exception e)
				{
					this._enclosing.handleError(e, SideBarMessages.ErrorDuringRequestMessage);
				}
				finally
				{
					// The refill runs in finally through syncExec, on the UI thread, so the table,
					// and through enableUI the controls, are updated after both success and
					// failure.
					com.daltedor.common.JUIUtil.syncExec(new RefillTableRunnable(this));
				}
			}

			private sealed class RefillTableRunnable : Runnable
			{
				public RefillTableRunnable(AllowOthersToShareJob _enclosing)
				{
					this._enclosing = _enclosing;
				}

				public void run()
				{
					this._enclosing._enclosing.fillTable(true);
				}

				private readonly AllowOthersToShareJob _enclosing;
			}

			private readonly SharingDetailsDialog _enclosing;

			private readonly bool selection;
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			// Spacing values come first because each create helper below uses them. Each control
			// attaches to lastAdded, so skipped optional controls simply drop out of the vertical
			// chain.
			spacing = convertVerticalDLUsToPixels(1);
			largerSpacing = convertVerticalDLUsToPixels(3);
			Composite composite = (Composite)base.createDialogArea(parent);
			FormLayout compositeLayout = new FormLayout();
			compositeLayout.marginBottom = convertVerticalDLUsToPixels(4);
			compositeLayout.marginHeight = convertVerticalDLUsToPixels(7);
			compositeLayout.marginWidth = convertHorizontalDLUsToPixels(7);
			composite.setLayout(compositeLayout);
			Control lastAdded = null;
			if (_viewModel.showOwnerLabel())
			{
				lastAdded = createOwnerLabel(composite);
			}
			Label currentVersionLabel = createCurrentVersionLabel(composite, (Label)lastAdded
				);
			// Falls back to the previous anchor when no version label was created.
			lastAdded = (Control)com.daltedor.common.JTextUtil.valOrDefault(currentVersionLabel, (Label
				)lastAdded);
			sharingStatusLabel = createSharingStatusLabel(composite, lastAdded);
			lastAdded = sharingStatusLabel;
			extraContentLink = createExtraContentLink(composite, (Label)lastAdded);
			if (extraContentLink != null)
			{
				lastAdded = extraContentLink;
			}
			_table = createSharedWithTable(composite, lastAdded);
			Control tableOrAddLink = _table;
			// In buttons-bar mode the remove button goes into the button bar instead, created in
			// createButtonsForButtonBar.
			if (!_viewModel.useButtonsBar())
			{
				_removeRow = createRemoveButton(composite, _table);
			}
			if (_viewModel.showAllowOthersToShareButton())
			{
				allowOthersToShareButton = createAllowOthersToShareButton(composite, tableOrAddLink
					);
			}
			if (_viewModel.showAllowSharingOutsideOrganization())
			{
				allowSharingOutsideOrganizationButton = createAllowSharingOutsideOrganizationButton
					(composite, tableOrAddLink);
			}
			return composite;
		}

		protected internal override void buttonPressed(int buttonId)
		{
			// Only OK closes by default. In buttons-bar mode, Remove and Add close only when their
			// action returns true. Any other id that does not close is ignored, except Cancel,
			// which goes to the base handling.
			bool close = (buttonId == Window.OK);
			if (_viewModel.useButtonsBar())
			{
				if (buttonId == REMOVE_ID)
				{
					close = remove();
				}
				else
				{
					if (buttonId == ADD_ID)
					{
						close = _viewModel.addShare(this.getShell());
					}
				}
			}
			if (close)
			{
				okPressed();
			}
			else
			{
				if (buttonId == IDialogConstants.CANCEL_ID)
				{
					base.buttonPressed(buttonId);
				}
			}
		}

		protected internal override void createButtonsForButtonBar(Composite parent)
		{
			if (_viewModel.useButtonsBar())
			{
				// The bar's remove button is stored in the same _removeRow field used for the
				// inline button, so the later visibility and enable calls work in either mode.
				_removeRow = createButton(parent, REMOVE_ID, getRemoveButtonText(), false);
				_removeRow.setVisible(_viewModel.allowsRemoveShare(true));
			}
			// Read-only dialogs and buttons-bar dialogs get a single default Close button that
			// uses the Cancel id, so it runs through cancelPressed. Other dialogs get the base
			// OK/Cancel pair.
			if (_viewModel.isReadOnly() || _viewModel.useButtonsBar())
			{
				createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CLOSE_LABEL, true
					);
			}
			else
			{
				base.createButtonsForButtonBar(parent);
			}
		}

		protected internal override List getEntriesToRemove(TableItem[] selection)
		{
			if (_viewModel.useButtonsBar())
			{
				// In buttons-bar mode the table selection is ignored and one fixed assignment is
				// returned for removal, built from the literal values shown.
				return JColl.collect(new ISharingAssignment[] { new SharingAssignment("all-shared-users"
					, 1, 4, 0) });
			}
			return base.getEntriesToRemove(selection);
		}

		protected internal override bool enableRemoveButton(TableItem[] selection)
		{
			// The passed selection is ignored; the table's current selection is checked instead,
			// using the same two checks as the context-menu action.
			return hasManagePermissions(_table.getSelection()) && !isStopSharingDisabled(_table
				.getSelection());
		}

		protected internal override string getRemoveMessageCaption()
		{
			return ShareDialogMessages.SharingDetailsDialog_RemoveShareConfirmTitle;
		}

		protected internal override void doRemove(List entries)
		{
			List nonOwners = new ArrayList();
			ISharingAssignment currentUser = null;
			for (int i = 0; i < entries.size(); i++)
			{
				ISharingAssignment entry = (ISharingAssignment)entries.get(i);
				// Author entries are never removed; each one produces its own warning and is
				// skipped, while the other entries still go ahead.
				if (_viewModel.isAuthor(entry))
				{
					com.daltedor.common.JUIUtil.openWarningMessageBox(ShareDialogMessages.
						SharingDetailsDialog_RemoveShareConfirmTitle, ShareDialogMessages.SharingDetailsDialog_CannotRemoveOwner
						, this.getShell());
					continue;
				}
				if (_viewModel.isCurrentUser(entry))
				{
					currentUser = entry;
				}
				else
				{
					nonOwners.add(entry);
				}
			}
			// The current user is moved to the end of the list. For example, entries [author, me,
			// B] give one warning and the list [B, me], so the user's own access is removed last.
			if (currentUser != null)
			{
				nonOwners.add(currentUser);
			}
			// When not read-only, the removal goes to the view model and the table is refilled
			// with false, without a request from the dialog. When read-only, a
			// RemoveShareOperation is started at once.
			if (!_viewModel.isReadOnly())
			{
				_viewModel.removeShares((ISharingAssignment[])nonOwners.toArray(new ISharingAssignment
					[0]));
				fillTable(false);
			}
			else
			{
				new DialogRemoveShareOperation(_sidebar, this, viewModel.getViewItem(),
					 _viewModel.getListEntry(), (ISharingAssignment[])nonOwners.toArray(new ISharingAssignment
					[0])).start();
			}
		}

		private sealed class DialogRemoveShareOperation : RemoveShareOperation
		{
			public DialogRemoveShareOperation(SideBarViewPart sidebar, SharingDetailsDialog _enclosing
				, ViewItem item, IListEntry listEntry, ISharingAssignment[] shares) : base(sidebar
				, item, listEntry, shares)
			{
				this._enclosing = _enclosing;
			}

			protected internal override bool onUIStart()
			{
				bool start = base.onUIStart();
				if (start)
				{
					this._enclosing.disableUI();
				}
				return start;
			}

			protected internal override Shell getDialogsShell()
			{
				return this._enclosing.getShell();
			}

			protected internal override void onUIError(Exception e)
			{
				this._enclosing.handleError(e, SideBarMessages.ErrorDuringRequestMessage);
			}

			protected internal override void onUIFinally()
			{
				base.onUIFinally();
				// These steps run after success and after failure alike: the view model is told,
				// the table is reloaded, and cached folder contents are invalidated for items
				// flagged folder.IsFoldersOnly.
				this._enclosing._viewModel.onShareRemoved();
				this._enclosing.fillTable(true);
				foreach (ViewItem item in this._items)
				{
					if (item.isTrue("folder.IsFoldersOnly"))
					{
						// The cast to FolderItem assumes every item carrying that flag is a
						// folder.
						NavigationContent.getContentCache().setInvalidatedParent((FolderItem)item);
					}
				}
			}

			private readonly SharingDetailsDialog _enclosing;
		}

		protected internal override void handleError(Exception e, string defaultMessage)
		{
			// The message is first resolved through the view model's resource provider, so the
			// base shows the translated text, with defaultMessage as the fallback.
			base.handleError(e, viewModel.getResourceProvider().getErrorMessage(e, defaultMessage
				));
		}

		protected internal override void enableUI()
		{
			base.enableUI();
			if (_viewModel.useButtonsBar())
			{
				// _removeRow is used without a null check here; in buttons-bar mode it is always
				// created by createButtonsForButtonBar.
				_removeRow.setEnabled(true);
			}
			if (_viewModel.showAllowOthersToShareButton())
			{
				allowOthersToShareButton.setEnabled(true);
			}
			if (_viewModel.supportsExtraContentLink())
			{
				extraContentLink.setEnabled(true);
			}
			// OK is re-enabled only if there are unsaved changes, not simply because the UI is
			// enabled again.
			enableOKButton();
		}

		protected internal override void cancelPressed()
		{
			// Unsaved changes require confirmation. Answering No leaves the dialog open; with no
			// changes, cancel proceeds without asking.
			if (_viewModel.isDirty() && JUIUtil.openQuestionMessageBox(viewModel.getDialogTitle
				(), ShareDialogMessages.SharingDetailsDialog_YouHaveUnsavedChanges, this.getShell
				()) == SWT.NO)
			{
				return;
			}
			base.cancelPressed();
		}

		protected internal override bool enableEditorIfExist()
		{
			return true;
		}

		protected internal override bool closeDialogAfterInitError(Exception t)
		{
			// The load error is shown inside the dialog, and returning false keeps the dialog open
			// instead of closing it.
			showErrorInStatus(t, ShareDialogMessages.SharingDetailsDialog_ErrorWhileRetrievingSharingDetails
				);
			return false;
		}

		protected internal override void onSuccessfulUpdate()
		{
			enableOKButton();
		}

		protected internal override Action[] getMenuActions(TableItem[] selection)
		{
			// When the view model disallows removal, the context menu gets no actions at all.
			if (!_viewModel.allowsRemoveShare(false))
			{
				return new Action[0];
			}
			return new Action[] { new RemoveShareAction(this, ShareDialogMessages.SharingDetailsDialog_RemoveShare
				, selection) };
		}

		private sealed class RemoveShareAction : Action
		{
			public RemoveShareAction(SharingDetailsDialog _enclosing, string text, TableItem[] 
				selection)
				: base(text)
			{
				this._enclosing = _enclosing;
				this.selection = selection;
			}

			public override void run()
			{
				this._enclosing.remove();
			}

			public override bool isEnabled()
			{
				// The action is enabled by the same manage-permission and author checks as the
				// remove button, but for the selection captured when the menu was built.
				return this._enclosing.hasManagePermissions(selection) && !this._enclosing.isStopSharingDisabled
					(selection);
			}

			private readonly SharingDetailsDialog _enclosing;

			private readonly TableItem[] selection;
		}

		/// <summary>
		/// These object-typed overrides only cast and forward to the typed virtual overloads above;
		/// subclasses should override the typed versions. The attribute hides them from IDE
		/// completion.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never
			)]
		protected internal override object getUpdatedEntry(object obj, int i)
		{
			return getUpdatedEntry((ISharingAssignment)obj, i);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never
			)]
		protected internal override object[] getEntries(object obj)
		{
			return getEntries((ISharingState)obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never
			)]
		protected internal override void setTableItemValues(TableItem ti, object obj)
		{
			setTableItemValues(ti, (ISharingAssignment)obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never
			)]
		protected internal override void beforeFillTableItems(object obj)
		{
			beforeFillTableItems((ISharingState)obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never
			)]
		protected internal override void afterFillTableItems(object obj)
		{
			afterFillTableItems((ISharingState)obj);
		}

		private static Logger Log = Logger.getLogger(typeof(SharingDetailsDialog).FullName);
	}
}
